// Stands in for DevExpress's DevExpress.Utils.Behaviors.BehaviorManager and Behavior (DevExpress is not
// to be used): a component that attaches behaviours (pieces of functionality) to a control or view and
// keeps them until it is disposed.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DevExpress.Utils.Behaviors
{
    public class BehaviorManager : Component
    {
        private readonly List<Behavior> behaviors = new List<Behavior>();

        public BehaviorManager()
        {
        }

        public BehaviorManager(IContainer container)
        {
            container?.Add(this);
        }

        /// <summary>
        /// Makes a behaviour of the type, lets setup set it up, and attaches it to the target.
        /// </summary>
        public void Attach<TBehavior>(object target, Action<TBehavior> setup) where TBehavior : Behavior, new()
        {
            var behavior = new TBehavior();
            setup?.Invoke(behavior);
            behavior.Attach(target);
            behaviors.Add(behavior);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (Behavior behavior in behaviors)
                {
                    behavior.Detach();
                }
                behaviors.Clear();
            }
            base.Dispose(disposing);
        }
    }

    public abstract class Behavior
    {
        public object Target { get; private set; }

        internal void Attach(object target)
        {
            Target = target;
            OnAttach();
        }

        internal void Detach()
        {
            OnDetach();
            Target = null;
        }

        protected abstract void OnAttach();

        protected abstract void OnDetach();
    }
}

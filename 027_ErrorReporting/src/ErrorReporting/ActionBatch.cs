using System.Collections.Generic;
using Segment.Model;

namespace ErrorReporting
{
    /// <summary>
    /// Actions that are sent together as one unit.
    /// </summary>
    internal sealed class ActionBatch
    {
        public ActionBatch(List<BaseAction> actions)
        {
            Actions = actions;
        }

        public List<BaseAction> Actions { get; }
    }
}

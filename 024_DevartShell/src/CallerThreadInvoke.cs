using System;
using System.ComponentModel;

namespace Devart.Shell
{
    /// <summary>
    /// Runs the work at once on the caller's thread.
    /// </summary>
    internal class CallerThreadInvoke : IDispatcher
    {
        public bool InvokeRequired => false;

        public IAsyncResult BeginInvoke(Delegate method, object[] args)
        {
            Invoke(method, args);
            return null;
        }

        public object EndInvoke(IAsyncResult result) => null;

        public object Invoke(Delegate method, object[] args) => method.DynamicInvoke(args);
    }
}

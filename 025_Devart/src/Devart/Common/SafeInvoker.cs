using System;
using System.Threading;

namespace Devart.Common {
  public static class SafeInvoker {

    /// <summary>
    /// Runs the method later, through the current thread's synchronization context: on a UI
    /// thread it runs from the message loop once the current message has been handled. No window
    /// handle is needed, so it can be called from a control that is being created or destroyed.
    /// Without a context the method runs on a thread-pool thread.
    /// </summary>
    public static void BeginInvoke(Delegate method, object[] args) {
      SynchronizationContext context = SynchronizationContext.Current ?? new SynchronizationContext();
      context.Post(delegate { method.DynamicInvoke(args); }, null);
    }
  }
}

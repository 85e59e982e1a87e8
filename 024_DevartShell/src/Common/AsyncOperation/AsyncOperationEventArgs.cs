using System;

namespace Devart.Shell.Common.AsyncOperation
{
    /// <summary>
    /// How an AsyncOperation ended: its error (null when it succeeded) and whether it was cancelled.
    /// </summary>
    public class AsyncOperationEventArgs : EventArgs
    {
        public AsyncOperationEventArgs(Exception error, bool cancelled)
        {
            Error = error;
            Cancelled = cancelled;
        }

        public Exception Error { get; }

        public bool Cancelled { get; }
    }
}

using System;
using System.Threading;
using Devart.SytaTor;

namespace Devart.Shell.Common.AsyncOperation
{
    /// <summary>
    /// Work (DoWork) that Start runs on the caller's thread (wait) or on a worker thread, with a
    /// status text for the user; Cancel asks it to stop at its next check of CancelRequested.
    /// Completed is raised when it ends, with its error if it failed.
    /// </summary>
    public abstract class AsyncUIOperation : IAsyncOperation
    {
        private volatile bool cancelRequested;
        private string statusText;

        public bool CancelRequested => cancelRequested;

        public string StatusText
        {
            get => statusText;
            set
            {
                statusText = value;
                StatusTextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler StatusTextChanged;

        public event EventHandler<AsyncOperationCompletedEventArgs> Completed;

        public void Start(bool wait)
        {
            cancelRequested = false;
            if (wait)
            {
                Run();
            }
            else
            {
                ThreadPool.QueueUserWorkItem(state => Run());
            }
        }

        public void Cancel()
        {
            cancelRequested = true;
        }

        protected abstract void DoWork();

        private void Run()
        {
            Exception error = null;
            try
            {
                DoWork();
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception exception)
            {
                error = exception;
            }
            Completed?.Invoke(this, new AsyncOperationCompletedEventArgs(error, cancelRequested));
        }
    }

    public class AsyncOperationCompletedEventArgs : EventArgs
    {
        public AsyncOperationCompletedEventArgs(Exception error, bool cancelled)
        {
            Error = error;
            Cancelled = cancelled;
        }

        public Exception Error { get; }

        public bool Cancelled { get; }
    }
}

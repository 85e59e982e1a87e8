using System;
using System.ComponentModel;
using System.Threading;
using Devart.SytaTor;

namespace Devart.Shell.Common.AsyncOperation
{
    /// <summary>
    /// Work (DoWork) that Start runs on the caller's thread (wait) or on a worker thread; Done is
    /// raised when it ends, with its error if it failed, on the dispatcher's thread when the
    /// operation was made so. OnStart may cancel the start.
    /// </summary>
    public abstract class AsyncOperation : IAsyncOperation
    {
        private readonly IDispatcher dispatcher;
        private readonly bool doneOnDispatcher;
        private volatile bool cancelRequested;
        private volatile bool isDone = true;

        protected AsyncOperation(IDispatcher dispatcher, bool doneOnDispatcher)
        {
            this.dispatcher = dispatcher;
            this.doneOnDispatcher = doneOnDispatcher;
        }

        public bool CancelRequested => cancelRequested;

        /// <summary>
        /// False from Start until the work has ended.
        /// </summary>
        public bool IsDone => isDone;

        public event EventHandler<AsyncOperationEventArgs> Done;

        public void Start(bool wait)
        {
            var start = new CancelEventArgs();
            OnStart(start);
            if (start.Cancel)
            {
                return;
            }
            cancelRequested = false;
            isDone = false;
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

        protected virtual void OnStart(CancelEventArgs e)
        {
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
            var args = new AsyncOperationEventArgs(error, cancelRequested);
            Action done = () =>
            {
                isDone = true;
                Done?.Invoke(this, args);
            };
            if (doneOnDispatcher && dispatcher != null && dispatcher.InvokeRequired)
            {
                dispatcher.BeginInvoke(done, null);
            }
            else
            {
                done();
            }
        }
    }
}

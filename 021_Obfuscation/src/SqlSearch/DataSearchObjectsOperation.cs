/*
 * Searches object names one at a time in the background, asking a find provider for two lists per
 * name and passing each result to a caller's callback on the sync-invoke target. RunAsync stores
 * the inputs before starting the operation on a task, so DoWork sees them.
 */
namespace SqlSearch
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Threading.Tasks;
    using Devart.SytaTor;
    using Devart.Shell;
    using Devart.Shell.Common.AsyncOperation;
    using Devart.SytaTor.SqlSearch.Provider;

    internal class DataSearchObjectsOperation : AsyncUIOperation
    {
        #region Fields

        private IEnumerable<string> objectNames;
        private IDbObjectFindProvider findProvider;
        private ObjectsForDataSearchHandler callback;
        private ISynchronizeInvoke syncInvoke;

        #endregion // Fields.

        #region Init.

        public DataSearchObjectsOperation(ObjectsForDataSearchHandler c)
        {
            // The field has no initializer, so it is still null here and is always taken from
            // ServiceManager.
            if (syncInvoke == null)
                syncInvoke = ServiceManager.SyncInvoke;

            callback = c;
        }

        public Task RunAsync(IEnumerable<string> c, IDbObjectFindProvider e)
        {
            objectNames = c;
            findProvider = e;
            return Task.Factory.StartNew(StartOperation);
        }

        protected override void DoWork()
        {
            foreach (var obj in objectNames)
            {
                // Cancellation is checked only between names, so names already reported stay
                // delivered.
                if (CancelRequested)
                    throw new OperationCanceledException();

                // The callback runs only when the provider returns true; Invoke blocks this worker
                // until it finishes.
                if (findProvider.GetObjectsForDataSearch(obj, this, out IEnumerable<string> firstList, out IEnumerable<string> secondList))
                    syncInvoke.Invoke(callback, new object[] { obj, firstList, secondList });
            }
        }

        #endregion // Init.

        #region Implementation.

        private void StartOperation()
        {
            Start(true);
        }

        #endregion // Implementation.
    }
}

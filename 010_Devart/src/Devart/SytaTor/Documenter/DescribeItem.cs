/*
 * Pairs a data connection with the progress reporter used while describing it; DescriberController
 * creates a describer from the connection's support and reports that item's progress and
 * cancellation through the reporter.
 */
using Devart.SytaTor;
using Devart.SytaTor.Repository;

namespace Devart.SytaTor.Documenter
{
    internal class DescribeItem
    {
        private readonly IDataConnection connection;

        private readonly IProgress progress;

        public DescribeItem(IDataConnection connection, IProgress progress)
        {
            this.connection = connection;
            this.progress = progress;
        }

        public IDataConnection Connection
        {
            get
            {
                return connection;
            }
        }

        public IProgress Progress
        {
            get
            {
                return progress;
            }
        }
    }
}

using System;
using System.Data.Common;

namespace Devart.Shell
{
    public interface IErrorReportService
    {
        /// <summary>
        /// Whether the exception is a message for the user (a server's error, a refusal) rather
        /// than a fault to report.
        /// </summary>
        bool IsMessageException(object sender, Exception exception);
    }

    internal class ErrorReportService : IErrorReportService
    {
        public bool IsMessageException(object sender, Exception exception)
        {
            return exception is MessageException || exception is DbException;
        }
    }

    /// <summary>
    /// Where a listed object's operation stands.
    /// </summary>
    public enum OperationStatus
    {
        Ready,
        Pending,
        Progress,
        OK,
        Failed
    }
}

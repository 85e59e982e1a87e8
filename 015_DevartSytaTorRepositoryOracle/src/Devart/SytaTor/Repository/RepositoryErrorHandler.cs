using System;
using Devart.Shell;
using Devart.SytaTor.Readers;

namespace Devart.SytaTor.Repository
{
    /// <summary>
    /// Takes the errors met reading a server as its mode says.
    /// </summary>
    public interface IRepositoryErrorHandler : ICategorizedErrorHandler
    {
        ErrorHandlingMode ErrorHandlingMode { get; set; }
    }

    /// <summary>
    /// Ignore: the error is noted (the trace) and the work goes on; Break: the work stops
    /// (OperationCanceledException); otherwise false.
    /// </summary>
    public class RepositoryErrorHandler : IRepositoryErrorHandler
    {
        public ErrorHandlingMode ErrorHandlingMode { get; set; } = ErrorHandlingMode.Ignore;

        public virtual bool ProcessException(Exception e, ErrorCategory category)
        {
            switch (ErrorHandlingMode)
            {
                case ErrorHandlingMode.Ignore:
                    ServiceManager.TraceException(this, e);
                    return true;
                case ErrorHandlingMode.Break:
                    throw new OperationCanceledException(GetErrorMessage(e), e);
                default:
                    return false;
            }
        }

        /// <summary>
        /// The message, with the database's name when it is a database's error.
        /// </summary>
        protected string GetErrorMessage(Exception e)
        {
            return e is ReadServerModelsException read && !string.IsNullOrEmpty(read.DatabaseName) ? read.DatabaseName + ": " + e.Message : e.Message;
        }
    }
}

using System;
using Devart.Shell;

namespace Devart.SytaTor.Repository
{
    /// <summary>
    /// Takes the errors met while reading or describing a database; false ends the work.
    /// </summary>
    public interface ICategorizedErrorHandler
    {
        bool ProcessException(Exception e, ErrorCategory category);
    }
}

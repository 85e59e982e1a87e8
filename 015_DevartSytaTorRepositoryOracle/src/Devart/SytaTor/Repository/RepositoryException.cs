using System;

namespace Devart.SytaTor.Repository
{
    /// <summary>
    /// A failure to read a server's objects.
    /// </summary>
    public class RepositoryException : Exception
    {
        public RepositoryException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}

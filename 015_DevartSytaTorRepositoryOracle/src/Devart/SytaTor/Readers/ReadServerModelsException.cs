using System;

namespace Devart.SytaTor.Readers
{
    /// <summary>
    /// A database's objects could not be read.
    /// </summary>
    public class ReadServerModelsException : Exception
    {
        public ReadServerModelsException(string message, Exception innerException, string databaseName)
            : base(message, innerException)
        {
            DatabaseName = databaseName;
        }

        public string DatabaseName { get; }
    }
}

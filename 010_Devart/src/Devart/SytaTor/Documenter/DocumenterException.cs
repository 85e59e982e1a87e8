/*
 * Exception type the documenter uses to report failures, optionally tagged with the name of the
 * database being processed.
 */
using System;
using Devart.Shell;

namespace Devart.SytaTor.Documenter
{
    [Serializable]
    public class DocumenterException : MessageException
    {
        public DocumenterException()
        {
        }

        public DocumenterException(string message, Exception inner, string database) : base(message, inner)
        {
            DatabaseName = database;
        }

        public DocumenterException(string message) : base(message)
        {
        }

        /// <summary>
        /// Keeps only the message of e; the exception itself is not stored as the inner exception.
        /// </summary>
        public DocumenterException(Exception e) : base(e.Message)
        {
        }

        public DocumenterException(string message, Exception inner) : base(message, inner)
        {
        }


        /// <summary>
        /// Set only by the three-argument constructor and null otherwise.
        /// ErrorHandlingObserverWrapper reads it to name the failed database.
        /// </summary>
        public string DatabaseName { get; private set; }
    }
}

using System;

namespace Devart.Shell
{
    /// <summary>
    /// An error whose message is meant for the user.
    /// </summary>
    public class MessageException : Exception
    {
        public MessageException()
        {
        }

        public MessageException(string message)
            : base(message)
        {
        }

        public MessageException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}

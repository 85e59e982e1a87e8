using Devart.Shell;

namespace Devart.SytaTor.FindInvalidObjects.Models
{
    /// <summary>
    /// Why an object is invalid, and where in its text.
    /// </summary>
    public class InvalidObjectError
    {
        public InvalidObjectError(string message, TextSpan position)
        {
            Message = message;
            Position = position;
        }

        public string Message { get; }

        public TextSpan Position { get; }
    }
}

using System.Drawing;

namespace Devart.Shell
{
    public enum ErrorCategory
    {
        Message,
        Warning,
        Error,
        Fatal
    }

    public interface IError
    {
        ErrorCategory Category { get; }

        string Description { get; }
    }

    /// <summary>
    /// Takes the errors and messages of an operation (a script run) for the one who shows them.
    /// source is what the entry is about, e.g. the TextSpan of a script's statement.
    /// </summary>
    public interface IErrorProvider
    {
        IError AddError(ErrorCategory category, string description, string help, object source);

        /// <summary>
        /// Whether the error list can show where the error is (NavigateToError).
        /// </summary>
        bool CanNavigate(IError error);

        void NavigateToError(IError error);

        /// <summary>
        /// The error list removed the error.
        /// </summary>
        void OnRemoveError(IError error);
    }

    /// <summary>
    /// Lines of a text, from 1; Empty (0) is no place.
    /// </summary>
    public struct TextSpan
    {
        public static readonly TextSpan Empty = new TextSpan();

        public TextSpan(int startLine, int endLine)
        {
            StartLine = startLine;
            EndLine = endLine;
            Start = Point.Empty;
            End = Point.Empty;
        }

        /// <summary>
        /// From a place to a place of a text (X the column, Y the line, both from 0); the lines
        /// count from 1.
        /// </summary>
        public TextSpan(Point start, Point end)
        {
            StartLine = start.Y + 1;
            EndLine = end.Y + 1;
            Start = start;
            End = end;
        }

        public int StartLine { get; }

        public int EndLine { get; }

        public Point Start { get; }

        public Point End { get; }
    }
}

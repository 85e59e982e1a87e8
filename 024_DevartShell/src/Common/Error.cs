namespace Devart.Shell.Common
{
    /// <summary>
    /// An entry of an error list: what it says, the file (moniker) and lines it is about.
    /// </summary>
    public class Error : IError
    {
        public Error(IErrorProvider errorProvider, ErrorCategory category, string description, string fileName, TextSpan span)
        {
            ErrorProvider = errorProvider;
            Category = category;
            Description = description;
            FileName = fileName;
            Span = span;
        }

        public IErrorProvider ErrorProvider { get; }

        public ErrorCategory Category { get; }

        public string Description { get; }

        public string FileName { get; }

        public TextSpan Span { get; }
    }
}

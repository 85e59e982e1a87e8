using System;

namespace Devart.Shell
{
    /// <summary>
    /// An entry of the error list: made by its provider (a document's error at a span of its
    /// text), or of an exception, the document named by its moniker.
    /// </summary>
    public class Error : IError
    {
        public Error(IErrorProvider errorProvider, ErrorCategory category, string description, string moniker, TextSpan span)
        {
            ErrorProvider = errorProvider;
            Category = category;
            Description = description;
            Moniker = moniker;
            Span = span;
        }

        public Error(ErrorCategory category, Exception exception)
        {
            Category = category;
            Description = exception.Message;
        }

        public IErrorProvider ErrorProvider { get; set; }

        public ErrorCategory Category { get; }

        public string Description { get; }

        public string Moniker { get; set; }

        public TextSpan Span { get; }
    }
}

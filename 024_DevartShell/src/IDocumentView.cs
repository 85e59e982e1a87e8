namespace Devart.Shell
{
    public interface IDocumentView
    {
        string Name { get; }
    }

    /// <summary>
    /// The control of a document's view.
    /// </summary>
    public interface IDocumentViewControl
    {
        IDocumentView DocumentView { get; }
    }
}

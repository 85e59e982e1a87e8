namespace Devart.Shell
{
    /// <summary>
    /// What is being done to an editor's text when its state is asked for.
    /// </summary>
    public enum TextAction
    {
        Edit
    }
}

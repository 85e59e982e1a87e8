namespace Devart.Shell
{
    /// <summary>
    /// The icon of a message (IMessageService.ShowMessage).
    /// </summary>
    public enum MessageIcon
    {
        Information,
        Warning,
        Error
    }
}

namespace Devart.Shell
{
    /// <summary>
    /// Runs work on the thread of the main window.
    /// </summary>
    public interface IDispatcher : System.ComponentModel.ISynchronizeInvoke
    {
    }
}

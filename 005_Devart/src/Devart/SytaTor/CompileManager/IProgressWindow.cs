/*
 * Declares three request progress states and an interface that displays request status flags.
 */
namespace Devart.SytaTor.CompileManager
{
    enum RequestProgressState
    {
        Started,
        Completed,
        Failed
    }

    interface IProgressWindow
    {
        void ShowProgress(RequestStatusFlags status);
    }
}

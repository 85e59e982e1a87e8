using System;
using System.Threading;

namespace Devart.SytaTor.Repository
{
    /// <summary>
    /// The progress of a long work (reading a server, generating a document): started with a
    /// message, moved from StartValue to MaxValue, finished; cancelled through CancellationToken.
    /// </summary>
    public interface IProgress
    {
        CancellationToken CancellationToken { get; set; }

        int CurrentValue { get; set; }

        int MaxValue { get; set; }

        int StartValue { get; set; }

        void StartProgress(string message);

        void SetMessage(string message);

        void SetMessage(Exception e);

        void FinishProgress();
    }
}

/*
 * Reports console progress for loading and generation stages, and turns repository errors into
 * console messages. The usual call order on a ConsoleProgress is StartProgress, then messages and
 * value updates, then FinishProgress. Progress writes from all instances share one static lock.
 * ConsoleRepositoryErrorHandler writes each error with a severity chosen by its handling mode,
 * then either lets processing continue or cancels it by throwing.
 */
using System;
using System.Threading;
using Devart.ComponentModel;
using Devart.SytaTor;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Repository;
using Devart.SytaTor.Utils;
using Devart.Shell;
using Devart.Shell.Common;

namespace Devart.SytaTor.Documenter.ConsoleMode
{
    internal class ConsoleProgress : IProgress
    {
        /// <summary>
        /// Static, so it serializes progress writes across every instance, including loaders that
        /// report at the same time.
        /// </summary>
        private static readonly object SyncRoot = new object();

        private readonly CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
        private int currentValue;
        private bool started;
        private bool finished;
        private string currentMessage;
        private readonly string name;
        /// <summary>
        /// Set by SetMessage(Exception), and it suppresses the completion message and the jump to
        /// 100% in FinishProgress. It is reset only by the first StartProgress.
        /// </summary>
        private bool hasError;
        private readonly IOutput output;
        private CancellationToken cancellationToken;
        private int maxValue;
        private int startValue;

        public ConsoleProgress(string name, IOutput output)
        {
            Guard.ArgumentNotNullOrEmpty(name, "name");
            Argument.VerifyNotNull(output, "output");

            this.name = name;
            this.output = output;
            CancellationToken = cancellationTokenSource.Token;
        }

        public CancellationToken CancellationToken
        {
            get
            {
                return cancellationToken;
            }
            set
            {
                cancellationToken = value;
            }
        }

        public int CurrentValue
        {
            get { return currentValue; }
            // Every assignment writes a progress line immediately.
            set
            {
                currentValue = value;
                WriteProgress();
            }
        }

        public int MaxValue
        {
            get { return maxValue; }
            set
            {
                maxValue = value;
            }
        }

        public int StartValue
        {
            get { return startValue; }
            set { startValue = value; }
        }

        /// <summary>
        /// After this call, SetMessage writes plain lines instead of updating the progress line,
        /// until StartProgress runs again.
        /// </summary>
        public void FinishProgress()
        {
            if (!hasError)
            {
                SetMessage(DocumenterSR.CommandLineProgressCompleted);
                CurrentValue = MaxValue;
            }

            finished = true;
        }

        public void SetMessage(Exception e)
        {
            hasError = true;

            output.WriteError(e.Message);
        }

        public void SetMessage(string message)
        {
            if (finished)
            {
                output.WriteMessage(message);
                return;
            }

            currentMessage = message;

            // thread synchronizaion in order to not mess the console output.
            lock (SyncRoot)
            {
                output.WriteProgress(message, name);
            }
        }

        /// <summary>
        /// The name header is printed only on the first start. Later starts just clear the finished
        /// state and show the new message.
        /// </summary>
        public void StartProgress(string message)
        {
            if (!started)
            {
                hasError = false;
                started = true;
                output.WriteMessage(name);
            }

            finished = false;
            SetMessage(message);
        }

        private void WriteProgress()
        {
            // thread synchronizaion in order to not mess the console output.
            lock (SyncRoot)
            {
                // MaxValue 0 prints 100, which avoids dividing by zero. Example: current 25 of max
                // 200 prints "message 12.50%".
                output.WriteProgress(string.Format("{0} {1:F2}%", currentMessage, MaxValue == 0 || currentValue == MaxValue ? 100 : 100d * currentValue / MaxValue), name);
            }
        }
    }

    internal class ConsoleRepositoryErrorHandler : RepositoryErrorHandler
    {
        private readonly IOutput output;

        public ConsoleRepositoryErrorHandler(IOutput output)
        {
            this.output = output;
        }

        /// <summary>
        /// Ignore mode writes the error as a warning and returns true. Break mode writes it with
        /// its own category and throws OperationCanceledException, which SetTargetDatabases skips
        /// past. Any other mode returns false.
        /// </summary>
        public override bool ProcessException(Exception e, ErrorCategory category)
        {
            switch (ErrorHandlingMode)
            {
                case ErrorHandlingMode.Ignore:
                    WriteMessage(GetErrorMessage(e), ErrorCategory.Warning);
                    return true;
                case ErrorHandlingMode.Break:
                    WriteMessage(GetErrorMessage(e), category);
                    throw new OperationCanceledException();
                default:
                    return false;
            }
        }

        /// <summary>
        /// Error and Fatal go to the error stream, Warning to warnings, and every other category to
        /// plain messages.
        /// </summary>
        private void WriteMessage(string message, ErrorCategory category)
        {
            switch (category)
            {
                case ErrorCategory.Error:
                case ErrorCategory.Fatal:
                    output.WriteError(message);
                    break;
                case ErrorCategory.Warning:
                    output.WriteWarning(message);
                    break;
                default:
                    output.WriteMessage(message);
                    break;
            }
        }
    }
}

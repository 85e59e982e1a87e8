using System;

namespace Devart.Shell.Common.AsyncOperation
{
    /// <summary>
    /// An AsyncOperation with a status text for the user; Done is raised on the thread the work
    /// ended on.
    /// </summary>
    public abstract class AsyncUIOperation : AsyncOperation
    {
        private string statusText;

        protected AsyncUIOperation()
            : base(null, false)
        {
        }

        public string StatusText
        {
            get => statusText;
            set
            {
                statusText = value;
                StatusTextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler StatusTextChanged;
    }
}

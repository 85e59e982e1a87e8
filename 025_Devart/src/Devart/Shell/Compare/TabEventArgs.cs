using System;

namespace Devart.Shell.Compare
{
    /// <summary>
    /// Contains event data for events that occur when TAB is pressed.
    /// </summary>
	public class TabEventArgs : EventArgs
	{
        /// <summary>
        /// Set only in the constructor, so a handler cannot flip the direction seen by handlers
        /// called after it.
        /// </summary>
        private bool m_forward;

        /// <summary>
        /// Creates a new instance of the <see cref="TabEventArgs"/> class.
        /// </summary>
        /// <param name="forward">Value indicating forward or backward move.</param>
		public TabEventArgs(bool forward)
		{
            // True moves forward, false moves backward.
            this.Forward = forward;
		}

        /// <summary>
        /// Gets value indicating forward or backward move.
        /// </summary>
        public bool Forward
        {
            get { return this.m_forward; }
            private set { this.m_forward = value; }
        }
	}
}

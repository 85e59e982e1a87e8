using System;

namespace Devart.SytaTor
{
	/// <summary>
	/// An exception thrown by work done in the background.
	/// </summary>
	public class AsyncExceptionEventArgs : EventArgs
	{
		public AsyncExceptionEventArgs(Exception exception)
		{
			Exception = exception;
		}

		public Exception Exception { get; }
	}
}

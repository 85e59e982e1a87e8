using System;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// An error an export went on after (its ErrorHandling Ignore): what was left out, and why.
	/// </summary>
	public class SchemaExportWarningEventArgs : EventArgs
	{
		public SchemaExportWarningEventArgs(string message, Exception exception)
		{
			Message = message;
			Exception = exception;
		}

		public string Message { get; }

		public Exception Exception { get; }
	}
}

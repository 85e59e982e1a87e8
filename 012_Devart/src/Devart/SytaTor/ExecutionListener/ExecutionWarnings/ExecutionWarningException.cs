using System;

namespace Devart.SytaTor.ExecutionListener.ExecutionWarnings
{
	/// <summary>
	/// A rule's warning: it stops the run unless the user goes on.
	/// </summary>
	public class ExecutionWarningException : Exception
	{
		public ExecutionWarningException(string message, string warningCode, Guid categoryId)
			: base(message)
		{
			WarningCode = warningCode;
			CategoryId = categoryId;
		}

		/// <summary>
		/// The name of the rule that warns.
		/// </summary>
		public string WarningCode { get; }

		public Guid CategoryId { get; }
	}
}

using System;

namespace Devart.SytaTor.CompileManager.Oracle
{
	internal enum OperationType
	{
		CheckExcecuteAlows,
		Compile,
		GenerateScript,
		ExecuteStatements
	}

	internal enum OperationState
	{
		Started,
		Completed,
		Failed
	}

	/// <summary>
	/// One operation's state as the compile object manager reports it.
	/// </summary>
	internal class OperationProgress
	{
		public OperationType Operation { get; set; }

		public OperationState State { get; set; }

		public Exception Error { get; set; }
	}
}

using System;

namespace Devart.SytaTor.CompileManager.Oracle
{
	/// <summary>
	/// Hands each reported operation state to its listeners.
	/// </summary>
	internal class ProgressReporter
	{
		public event Action<OperationProgress> ProgressChanged;

		public void Report(OperationProgress progress)
		{
			ProgressChanged?.Invoke(progress);
		}
	}
}

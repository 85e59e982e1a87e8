/*
 * Holds one object's compile stage, status, error and whether that error is a message, for state
 * handlers.
 */
using System;

namespace Devart.SytaTor.CompileManager.Oracle
{
	internal class CompileManagerState
	{
		public CompileStage Stage { get; set; }

		public CompileStatus Status { get; set; }

		public Exception Error { get; set; }

		public bool IsMessage { get; set; }

		public CompileObject CompileObject { get; set; }
	}
}

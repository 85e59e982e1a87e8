/*
 * State bag the manager hands to its operations: connection details, the object collection, a
 * progress reporter and an error provider.
 */
using System.Collections.Concurrent;
using Devart.Shell;
using Devart.Shell.Integration;

namespace Devart.SytaTor.CompileManager.Oracle
{
	internal class CompileContext
	{
		public IConnectionInfo ConnectionInfo { get; set; }

		public CompileObjectCollection Objects { get; set; }

		public ProgressReporter ProgressReporter { get; set; }

		public IErrorProvider ErrorProvider { get; set; }
	}
}

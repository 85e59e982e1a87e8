/*
 * Is an error-list entry that carries the CompileObject it refers to, with an empty text span
 * instead of a position in text.
 */
using Devart.Shell;
using Devart.SytaTor.CompileManager;
using Devart.SytaTor.CompileManager.Oracle;
using Devart.Shell.Common;

namespace Devart.SytaTor.CompileManager.Oracle
{
	internal class CompileManagerError : Error
	{
		internal CompileManagerError(IErrorProvider errorProvider, ErrorCategory category, string description, string fileName, CompileObject obj)
			: base(errorProvider, category, description, fileName, TextSpan.Empty)
		{
			CompileObject = obj;
		}

		public CompileObject CompileObject { get; private set; }
	}
}

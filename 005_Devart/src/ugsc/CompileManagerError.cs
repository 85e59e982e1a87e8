using Devart.Shell;
using Devart.Shell.Common;

namespace ugsc
{
	/// <summary>
	/// Error list entry that keeps the compile object it is about, so navigation can select the
	/// matching row.
	/// </summary>
	internal class CompileManagerError : Error
	{
		internal CompileManagerError(IErrorProvider errorProvider, ErrorCategory category, string description, string fileName, qgGu obj)
			: base(errorProvider, category, description, fileName, TextSpan.Empty)
		{
			CompileObject = obj;
		}

		public qgGu CompileObject { get; private set; }
	}
}

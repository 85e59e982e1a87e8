using Devart.Shell.Common;
using Devart.SytaTor;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
	/// <summary>
	/// A directory object (BFILENAME, external tables).
	/// </summary>
	public class OracleDirectoryContext : CodeContext
	{
		/// <summary>Directories are no declaration type of their own; they are listed under this one.</summary>
		private static readonly BitSet DirectoryType = DbObjectType.Create("Directory");

		public OracleDirectoryContext(CodeContexts name)
			: base(name, DirectoryType)
		{
		}
	}
}

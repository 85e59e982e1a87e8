using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Features.Common;

namespace Devart.SytaTor.SqlComplete.Core.Contexts
{
	/// <summary>
	/// A column of a table named in the statement (a column list of an index or a key).
	/// </summary>
	public class TableColumnContext : ColumnContext
	{
		public TableColumnContext(CodeContexts id)
			: base(id)
		{
		}
	}
}

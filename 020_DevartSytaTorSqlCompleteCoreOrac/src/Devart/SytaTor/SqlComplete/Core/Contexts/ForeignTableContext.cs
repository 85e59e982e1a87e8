using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Features.Common;

namespace Devart.SytaTor.SqlComplete.Core.Contexts
{
	/// <summary>
	/// The table a foreign key references.
	/// </summary>
	public class ForeignTableContext : CodeContext
	{
		public ForeignTableContext(CodeContexts id)
			: base(id, DeclarationType.Table, DeclarationType.Database)
		{
		}
	}
}

using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Features.Common;

namespace Devart.SytaTor.SqlComplete.Core.Contexts
{
	/// <summary>
	/// A table source of FROM or JOIN: tables, views, materialized views, synonyms, the WITH
	/// clause's queries, and schemas to qualify them.
	/// </summary>
	public class TableSourceContext : CodeContext
	{
		public TableSourceContext(CodeContexts id)
			: base(id, DeclarationType.Table | DeclarationType.View | DeclarationType.MaterializedView | DeclarationType.Synonym |
				DeclarationType.CteTable | DeclarationType.Database, DeclarationType.Database)
		{
		}
	}
}

using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Features.Common;

namespace Devart.SytaTor.SqlComplete.Core.Contexts
{
	/// <summary>
	/// The target of UPDATE, DELETE or MERGE: tables, views, synonyms, and the extra types given.
	/// </summary>
	public class DmlTargetContext : CodeContext
	{
		public DmlTargetContext(CodeContexts id, BitSet extraTypes)
			: base(id, DeclarationType.Table | DeclarationType.View | DeclarationType.Synonym | DeclarationType.Database, DeclarationType.Database)
		{
			AddType(extraTypes);
		}
	}
}

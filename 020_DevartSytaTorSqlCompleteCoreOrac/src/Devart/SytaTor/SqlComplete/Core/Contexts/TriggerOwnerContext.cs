using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Features.Common;

namespace Devart.SytaTor.SqlComplete.Core.Contexts
{
	/// <summary>
	/// The table or view a trigger is on.
	/// </summary>
	public class TriggerOwnerContext : CodeContext
	{
		public TriggerOwnerContext(CodeContexts id)
			: base(id, DeclarationType.Table | DeclarationType.View | DeclarationType.Database, DeclarationType.Database)
		{
		}
	}
}

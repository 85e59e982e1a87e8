using Devart.Shell;
using Devart.SytaTor.Copilot.Metadata;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete;

namespace CopilotWiring
{
	/// <summary>
	/// The foreign keys of the table the objectName argument names.
	/// </summary>
	internal sealed class ForeignKeyMetadataProvider : DeclarationMetadataProvider
	{
		public ForeignKeyMetadataProvider(IIocContainer container)
			: base(container, CodeContexts.TableFieldsUsage, DeclarationType.Database | DeclarationType.Table, DeclarationType.ForeignKey)
		{
		}
	}
}

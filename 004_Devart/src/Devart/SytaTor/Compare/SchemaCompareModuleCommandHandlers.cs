using Devart.Shell;
using Devart.Shell.Core.Interfaces.Services.Command;
using Devart.SytaTor.Compare.UI;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Runs the schema comparison commands of a provider: New Schema Comparison opens a new schema
	/// comparison document (the provider's exported ComparisonDocumentFactory), New Schema Snapshot
	/// the provider's snapshot dialog (IDataSourceExportForm).
	/// </summary>
	public class SchemaCompareModuleCommandHandlers
	{
		public SchemaCompareModuleCommandHandlers(CommandTarget target, CompareUIConsts consts)
		{
			target.RegisterCommandHandlers(CompareUI.NewSchemaComparisonCommand, consts.CommandGroup,
				(ICommand command, ref CommandStatus status, object instance) => ComparisonDocumentFactory<SchemaComparisonObject>.Find(consts.ProviderId).CreateDocument(null));
			target.RegisterCommandHandlers(CompareUI.NewSchemaSnapshotCommand, consts.CommandGroup,
				(ICommand command, ref CommandStatus status, object instance) => ServiceManager.GetContainer(consts.ProviderId).Resolve<IDataSourceExportForm>().ShowDialog(ServiceManager.MainWindow));
		}
	}
}

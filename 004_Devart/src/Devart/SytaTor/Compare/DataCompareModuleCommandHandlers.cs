using Devart.Shell;
using Devart.Shell.Core.Interfaces.Services.Command;
using Devart.SytaTor.Compare.UI;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Runs the data comparison commands of a provider: New Data Comparison opens a new data
	/// comparison document (the provider's exported ComparisonDocumentFactory).
	/// </summary>
	public class DataCompareModuleCommandHandlers
	{
		public DataCompareModuleCommandHandlers(CommandTarget target, CompareUIConsts consts)
		{
			target.RegisterCommandHandlers(CompareUI.NewDataComparisonCommand, consts.CommandGroup,
				(ICommand command, ref CommandStatus status, object instance) => ComparisonDocumentFactory<DataComparisonObject>.Find(consts.ProviderId).CreateDocument(null));
		}
	}
}

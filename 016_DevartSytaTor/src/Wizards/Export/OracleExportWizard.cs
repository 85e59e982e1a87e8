using Devart.Shell;

namespace Devart.SytaTor.Wizards.Export
{
	/// <summary>
	/// The Oracle exp utility wizard (Database › Export Utility).
	/// </summary>
	internal class OracleExportWizard : ExportWizard
	{
		public OracleExportWizard(IIocContainer container) : base(container)
		{
		}
	}
}

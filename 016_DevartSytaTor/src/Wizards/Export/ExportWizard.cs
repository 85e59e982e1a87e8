using Devart.Shell;
using Devart.SytaTor.Oracle.Wizards.Utility;

namespace Devart.SytaTor.Wizards.Export
{
	/// <summary>
	/// The exp utility wizard under the name its pages know it by.
	/// </summary>
	internal abstract class ExportWizard : ExportUtilityWizard, IExportWizard
	{
		protected ExportWizard(IIocContainer container) : base(container)
		{
		}
	}
}

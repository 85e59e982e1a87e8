using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Wizards;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// The DDL options of the export: its template's copy of the option group.
	/// </summary>
	internal class DdlOptionsPage : WizardPage
	{
		private readonly DdlOptionsEditor options = new DdlOptionsEditor { Name = "options", Dock = DockStyle.Fill };

		public DdlOptionsPage(IWizard wizard)
			: base(wizard)
		{
			Controls.Add(options);
		}

		protected override void LoadStateInternal(bool reload)
		{
			options.LoadFrom(((SchemaExportWizard)Wizard).Template.Options);
		}

		public override void SaveState()
		{
			options.SaveTo();
		}
	}
}

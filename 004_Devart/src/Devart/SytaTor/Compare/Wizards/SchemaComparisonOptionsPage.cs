using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Wizards;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The schema comparison's options: the comparison's option group (a copy of the group OptionsId
	/// names when it has none), through the provider's schema comparison option controller.
	/// </summary>
	public class SchemaComparisonOptionsPage : WizardPage
	{
		private readonly OptionsEditControl optionsEditControl = new OptionsEditControl { Name = "optionsEditControl", Dock = DockStyle.Fill };
		private readonly Button btSaveCommandLine = new Button { Name = "btSaveCommandLine", Text = CompareSR.SaveCommandLine, AutoSize = true, Dock = DockStyle.Bottom };

		public SchemaComparisonOptionsPage(IWizard wizard)
			: base(wizard)
		{
			Controls.Add(optionsEditControl);
			Controls.Add(btSaveCommandLine);
			btSaveCommandLine.Click += (s, e) => ((SchemaComparisonWizard)Wizard).SaveAsCommandLine();
			optionsEditControl.OptionChanged += (s, e) => ((SchemaComparisonWizard)Wizard).NeedDescribe = true;
		}

		protected OptionsEditControl OptionsEditControl => optionsEditControl;

		protected virtual bool ShowDescriptions => false;

		/// <summary>
		/// The name of the option group whose values a comparison without options starts with.
		/// </summary>
		protected virtual string OptionsId => null;

		protected override void LoadStateInternal(bool reload)
		{
			var wizard = (SchemaComparisonWizard)Wizard;
			ISchemaComparison comparison = wizard.SchemaComparison;
			if (comparison.Options == null && OptionsId != null)
			{
				comparison.Options = ServiceManager.Options.StartEditGroup(OptionsId);
				ServiceManager.Options.FinishEditGroup(OptionsId, false);
			}
			optionsEditControl.ShowDescriptions = ShowDescriptions;
			optionsEditControl.LoadOptions(comparison.Options, OptionsEditControl.ResolveController(wizard.Container, "SchemaComparisonOptionGroupController"), comparison);
		}
	}
}

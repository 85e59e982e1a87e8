/*
 * Writes a plain-text summary of the schema synchronization about to run: the target schemas it
 * changes, how many objects are included, and what happens to the script. The script line is
 * chosen in order: executing wins, then opening in the editor, and otherwise saving to the file
 * named in the options. The page reads all of this from its wizard each time it loads.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Wizards;
using Devart.SytaTor.Compare.UI.Wizards.DatabaseSynchronization;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// What the synchronization is about to do: the side it changes, how many objects, and what
	/// becomes of its script.
	/// </summary>
	public class SchemaSynchronizationSummaryPage : WizardPage
	{
		private readonly TextBox edSummary = new TextBox { Name = "edSummary", Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };

		public SchemaSynchronizationSummaryPage(IWizard wizard)
			: base(wizard)
		{
			Controls.Add(edSummary);
		}

		protected override void LoadStateInternal(bool reload)
		{
			// Any DatabaseSynchronizationWizard over schema comparison objects can host this page.
			var wizard = (DatabaseSynchronizationWizard<SchemaComparisonObject>)Wizard;
			var summary = new StringBuilder();
			summary.AppendLine(string.Format(CompareSR.SynchronizationSummary_Target, wizard.TargetSchemasToChange));
			summary.AppendLine(string.Format(CompareSR.SynchronizationSummary_Objects, wizard.DatabaseSynchronization.GetIncludedObjects().Count));
			if (wizard.Options.GetValue<SynchronizeType>("SynchronizeType") == SynchronizeType.Execute)
			{
				summary.AppendLine(CompareSR.SynchronizationSummary_Execute);
			}
			else if (wizard.OpenScriptInEditor)
			{
				summary.AppendLine(CompareSR.SynchronizationSummary_OpenInEditor);
			}
			else
			{
				// The file name is shown as stored under "SynchronizationFileName" in the options.
				summary.AppendLine(string.Format(CompareSR.SynchronizationSummary_SaveToFile, wizard.Options.GetValue<string>("SynchronizationFileName")));
			}
			edSummary.Text = summary.ToString();
		}
	}
}

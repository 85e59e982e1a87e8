/*
 * Shows a schema comparison's objects in the base grid. For the object given to ShowDetails, it
 * shows the source and target DDL in two read-only text boxes, each under a caption naming its
 * side. The base class drives creation of the comparison, the setup wizard and the synchronization
 * wizard through the overrides here; this class itself only fills the detail panes.
 */
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Compare;
using Devart.SytaTor.Compare.UI.Wizards.DatabaseSynchronization;
using Devart.SytaTor.Compare.Wizards;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The result of a schema comparison: the compared objects, and the focused one's two definitions
	/// (its DDL on the source and on the target) side by side in 025's MultiSplitContainer. The
	/// comparison is the provider's ISchemaComparison, set up by its ISchemaComparisonWizard; the
	/// synchronization wizard is its SchemaSynchronizationWizard.
	/// </summary>
	public class SchemaComparisonControl : ComparisonControl<SchemaComparisonObject>
	{
		private readonly Label sourceCaption = new Label { Name = "sourceCaption", Dock = DockStyle.Top, AutoEllipsis = true };
		private readonly Label targetCaption = new Label { Name = "targetCaption", Dock = DockStyle.Top, AutoEllipsis = true };
		private readonly TextBox sourceDefinition = CreateDefinitionBox("sourceDefinition");
		private readonly TextBox targetDefinition = CreateDefinitionBox("targetDefinition");

		public SchemaComparisonControl(IIocContainer container) : base(container)
		{
			var definitions = new MultiSplitContainer { Name = "definitions", Dock = DockStyle.Fill };
			// Each fill box is added before its top caption. WinForms docks later-added controls
			// first, so the caption takes its strip and the box fills the rest.
			definitions.LeftPanel.BodyPanel.Controls.Add(sourceDefinition);
			definitions.LeftPanel.BodyPanel.Controls.Add(sourceCaption);
			definitions.RightPanel.BodyPanel.Controls.Add(targetDefinition);
			definitions.RightPanel.BodyPanel.Controls.Add(targetCaption);
			DetailsPanel.Controls.Add(definitions);
		}

		/// <summary>
		/// Whether the owner columns are shown.
		/// </summary>
		protected virtual bool ViewOwnerColumnVisible => true;

		protected override bool OwnerColumnsVisible => ViewOwnerColumnVisible;

		protected override IStorageComparison CreateComparison()
		{
			return Container.Resolve<ISchemaComparison>(Container);
		}

		protected override bool ShowComparisonWizard(IStorageComparison comparison)
		{
			using (ISchemaComparisonWizard wizard = Container.Resolve<ISchemaComparisonWizard>(Container))
			{
				wizard.SchemaComparison = (ISchemaComparison)comparison;
				// NeedDescribe is set before Execute, because Execute runs the wizard with the
				// settings it holds at that moment.
				wizard.NeedDescribe = true;
				wizard.Execute();
				// Only OK counts as set up, and the using block disposes the wizard on every path.
				return wizard.DialogResult == DialogResult.OK;
			}
		}

		protected override DatabaseSynchronizationWizard<SchemaComparisonObject> CreateSynchronizationWizard()
		{
			return Container.Resolve<SchemaSynchronizationWizard>(Container);
		}

		protected override void ShowDetails(SchemaComparisonObject comparisonObject)
		{
			// Each caption is the provider's display name, plus ": " and the object's full name
			// when that side has the object. With no provider the caption is empty, and a null
			// object clears both boxes.
			sourceCaption.Text = Comparison?.SourceProvider == null ? string.Empty : Comparison.SourceProvider.DisplayName + (comparisonObject?.Source == null ? string.Empty : ": " + comparisonObject.Source.FullName);
			targetCaption.Text = Comparison?.TargetProvider == null ? string.Empty : Comparison.TargetProvider.DisplayName + (comparisonObject?.Target == null ? string.Empty : ": " + comparisonObject.Target.FullName);
			sourceDefinition.Text = comparisonObject?.SourceDdl ?? string.Empty;
			targetDefinition.Text = comparisonObject?.TargetDdl ?? string.Empty;
		}

		/// <summary>
		/// Uses a monospace font with no wrapping and both scroll bars, so DDL keeps its alignment
		/// and long lines scroll instead of wrapping.
		/// </summary>
		private static TextBox CreateDefinitionBox(string name)
		{
			return new TextBox
			{
				Name = name, Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, WordWrap = false,
				ScrollBars = ScrollBars.Both, Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9f)
			};
		}
	}
}

using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Wizards;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// The objects exported, picked from the connection's schemas (the wizard's one expanded), and
	/// whether the tables' data goes too; the wizard's template takes them as they are picked.
	/// </summary>
	public class SchemaExportObjectsPage : WizardPage
	{
		protected readonly ObjectSelectControl objectSelectControl = new ObjectSelectControl { Name = "objectSelectControl", Dock = DockStyle.Fill };

		private readonly Label lbSelectObjects = new Label { Name = "lbSelectObjects", Dock = DockStyle.Top, AutoSize = true };
		private readonly CheckBox chkIncludeData = new CheckBox { Name = "chkIncludeData", Text = SchemaToolsSR.IncludeData, Dock = DockStyle.Bottom, AutoSize = true };
		private DataConnectionHierarchy hierarchy;
		private string shownDatabase;

		public SchemaExportObjectsPage(IWizard wizard)
			: base(wizard)
		{
			objectSelectControl.LeftText = SchemaToolsSR.AvailableObjects;
			objectSelectControl.RightText = SchemaToolsSR.SelectedObjects;
			Controls.Add(objectSelectControl);
			Controls.Add(chkIncludeData);
			Controls.Add(lbSelectObjects);
			objectSelectControl.SelectedObjectsChanged += (sender, e) => SaveState();
			chkIncludeData.CheckedChanged += (sender, e) =>
			{
				if (!IsLoading)
				{
					SaveState();
				}
			};
		}

		private SchemaExportWizard ExportWizard => (SchemaExportWizard)Wizard;

		/// <summary>
		/// The tree is read again for another connection or database; the template's objects (a
		/// project's, as Open Project... gives them) are the ones picked.
		/// </summary>
		protected override void LoadStateInternal(bool reload)
		{
			lbSelectObjects.Text = ExportWizard.SelectObjectsText;
			chkIncludeData.Checked = ExportWizard.Template.IncludeData;
			IList<IDbObject> objects = ExportWizard.Template.Objects;
			if (hierarchy != null && hierarchy.ConnectionSupport == ExportWizard.ConnectionSupport && shownDatabase == ExportWizard.Database)
			{
				objectSelectControl.SelectObjects(objects);
				return;
			}
			hierarchy?.Dispose();
			hierarchy = new DataConnectionHierarchy(ExportWizard.ConnectionSupport) { SchemaType = SchemaType.System };
			shownDatabase = ExportWizard.Database;
			objectSelectControl.InitializeTree(hierarchy);
			objectSelectControl.ExpandNodeByPath(shownDatabase);
			objectSelectControl.SelectObjects(objects);
		}

		public override void SaveState()
		{
			ExportWizard.Template.IncludeData = chkIncludeData.Checked;
			ExportWizard.Template.Objects = objectSelectControl.SelectedObjects.Values.Cast<SortedList>()
				.SelectMany(list => list.Values.Cast<Node>())
				.Select(node => node.NodeObject)
				.OfType<IDbObject>()
				.ToList();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				hierarchy?.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}

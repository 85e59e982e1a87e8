/*
 * Shows a data comparison's objects in the base grid with four extra count columns, and shows the
 * rows of the object handed to ShowDetails in a results control. The base class drives the flow
 * through the overrides here: it creates the comparison, runs the setup wizard, adds a grid row
 * per object through AddRow, and reads and writes the include check through GetIncluded and
 * SetIncluded.
 */
using System.Data;
using System.Windows.Forms;
using Devart.Shell;
using Devart.SytaTor.Compare.Data;
using Devart.SytaTor.Compare.UI.DataComparison;
using Devart.SytaTor.Compare.UI.Wizards.DatabaseSynchronization;
using Devart.SytaTor.Compare.Wizards;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The result of a data comparison: the compared tables and views with their rows counted by
	/// state, and the focused one's rows (DataComparisonResultsControl). The comparison is the
	/// provider's DataComparison, set up by its IDataComparisonWizard; the synchronization wizard is
	/// its DatabaseSynchronizationWizard of data comparison objects.
	/// </summary>
	public class DataComparisonControl : ComparisonControl<DataComparisonObject>
	{
		/// <summary>
		/// These keys are shared by the constructor, which adds the columns, and AddRow, which
		/// fills them. A key used in one place but not the other makes the row write throw.
		/// </summary>
		private const string OnlyInSourceColumn = "OnlyInSourceCount";
		private const string OnlyInTargetColumn = "OnlyInTargetCount";
		private const string DifferentColumn = "DifferentCount";
		private const string EqualColumn = "EqualCount";

		private readonly DataComparisonResultsControl results;

		public DataComparisonControl(IIocContainer container) : base(container)
		{
			// Each count column is typed int and captioned with its comparison state's text, so
			// the grid shows state names while the keys stay fixed.
			Objects.Columns.Add(OnlyInSourceColumn, typeof(int)).Caption = CompareSR.ComparisonState_OnlyInSource;
			Objects.Columns.Add(OnlyInTargetColumn, typeof(int)).Caption = CompareSR.ComparisonState_OnlyInTarget;
			Objects.Columns.Add(DifferentColumn, typeof(int)).Caption = CompareSR.ComparisonState_Different;
			Objects.Columns.Add(EqualColumn, typeof(int)).Caption = CompareSR.ComparisonState_Equal;
			// One results control is made here and reused for every object ShowDetails receives.
			// Fill makes it take all of DetailsPanel.
			results = new DataComparisonResultsControl(container) { Name = "results", Dock = DockStyle.Fill };
			DetailsPanel.Controls.Add(results);
		}

		/// <summary>
		/// Whether the owner columns are shown.
		/// </summary>
		protected virtual bool ShowOwnerColumn => true;

		protected override bool OwnerColumnsVisible => ShowOwnerColumn;

		protected override IStorageComparison CreateComparison()
		{
			return Container.Resolve<DataComparison>(Container);
		}

		protected override bool ShowComparisonWizard(IStorageComparison comparison)
		{
			using (IDataComparisonWizard wizard = Container.Resolve<IDataComparisonWizard>(Container))
			{
				// The cast expects the DataComparison that CreateComparison resolves; any other
				// IStorageComparison would throw InvalidCastException.
				wizard.DataComparison = (DataComparison)comparison;
				wizard.Execute();
				// Only OK counts as set up, so cancel or close returns false. The using block
				// disposes the wizard on every path.
				return wizard.DialogResult == DialogResult.OK;
			}
		}

		protected override DatabaseSynchronizationWizard<DataComparisonObject> CreateSynchronizationWizard()
		{
			return Container.Resolve<DatabaseSynchronizationWizard<DataComparisonObject>>(Container);
		}

		protected override DataRow AddRow(DataComparisonObject comparisonObject)
		{
			DataRow row = base.AddRow(comparisonObject);
			// Copies the four counts onto the row the base made. For example, a table with 3 rows
			// only in source, none only in target, 2 different and 10 equal shows 3, 0, 2, 10.
			row[OnlyInSourceColumn] = comparisonObject.OnlyInSourceCount;
			row[OnlyInTargetColumn] = comparisonObject.OnlyInTargetCount;
			row[DifferentColumn] = comparisonObject.DifferentCount;
			row[EqualColumn] = comparisonObject.EqualCount;
			return row;
		}

		protected override bool GetIncluded(DataComparisonObject comparisonObject)
		{
			// The grid's include check reads and writes the object's IncludeInScript flag
			// directly, and the control keeps no copy of it.
			return comparisonObject.IncludeInScript;
		}

		protected override void SetIncluded(DataComparisonObject comparisonObject, bool value)
		{
			comparisonObject.IncludeInScript = value;
		}

		protected override void ShowDetails(DataComparisonObject comparisonObject)
		{
			results.ShowObject(comparisonObject);
		}
	}
}

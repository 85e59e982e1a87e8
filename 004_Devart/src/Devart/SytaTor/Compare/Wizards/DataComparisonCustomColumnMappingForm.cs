/*
 * Shows, in a dialog, how the columns of one compared pair line up and how each pair's properties
 * differ. Initialize pairs each source column with the first target column of the same name,
 * appends target columns left unpaired, and keeps the pairs in a list whose index follows the
 * grid's row index. Each selection change in the columns grid calls ShowDetails, which fills the
 * details grid with one row per entry of DetailProperties for the current pair. GetDetail reads a
 * property off a column, giving null for a missing side, and a subclass can reshape each details
 * row.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Controls;
using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// How the columns of a compared pair of objects map: each source column with the target
	/// column of its name (the key columns marked), and, for the column chosen, its details on
	/// both sides (type, length, precision, scale, nullable) side by side.
	/// </summary>
	public class DataComparisonCustomColumnMappingForm : SizeableDialog
	{
		/// <summary>
		/// The order of the details rows; each name must match a case in GetDetail, which treats
		/// any unknown name as Nullable.
		/// </summary>
		private static readonly string[] DetailProperties = { "DataType", "Length", "Precision", "Scale", "Nullable" };

		private readonly DataGridView gridColumns = CreateGrid("gridColumns");
		private readonly DataGridView gridDetails = CreateGrid("gridDetails");
		private readonly Button btClose = new Button { Name = "btClose", DialogResult = DialogResult.Cancel, AutoSize = true };
		/// <summary>
		/// Index i is grid row i. Key is the source column and Value the target; either may be null
		/// when the other side has no column of that name.
		/// </summary>
		private readonly List<KeyValuePair<DbColumn, DbColumn>> pairs = new List<KeyValuePair<DbColumn, DbColumn>>();

		public DataComparisonCustomColumnMappingForm(IIocContainer container)
		{
			Container = container;
			Text = CompareSR.DataComparisonCustomColumnMappingForm_Text;
			Size = new Size(560, 460);
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			ShowInTaskbar = false;
			gridColumns.Columns.Add("Source", CompareSR.DataComparisonMappingPage_Source);
			gridColumns.Columns.Add("Target", CompareSR.DataComparisonMappingPage_Target);
			gridColumns.Columns.Add("Key", CompareSR.DataComparisonMappingPage_KeyColumns);
			gridDetails.Columns.Add("Property", CompareSR.DataComparisonCustomColumnMappingForm_Property);
			gridDetails.Columns.Add("SourceValue", CompareSR.DataComparisonMappingPage_Source);
			gridDetails.Columns.Add("TargetValue", CompareSR.DataComparisonMappingPage_Target);
			gridColumns.SelectionChanged += (s, e) => ShowDetails();
			btClose.Text = GlossaryRes.CloseButton;
			var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
			split.Panel1.Controls.Add(gridColumns);
			split.Panel2.Controls.Add(gridDetails);
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
			buttons.Controls.Add(btClose);
			Controls.Add(split);
			Controls.Add(buttons);
			CancelButton = btClose;
		}

		public IIocContainer Container { get; }

		/// <summary>
		/// Shows the columns of the pair.
		/// </summary>
		public void Initialize(DataComparisonObject comparisonObject)
		{
			pairs.Clear();
			gridColumns.Rows.Clear();
			// A side that is null counts as having no columns, so its columns' cells stay empty.
			IList<DbColumn> targetColumns = comparisonObject.Target?.Columns ?? new List<DbColumn>();
			foreach (DbColumn source in comparisonObject.Source?.Columns ?? new List<DbColumn>())
			{
				// Names are matched with ordinal, case-sensitive string equality, and only the
				// first target of a name is taken.
				DbColumn target = targetColumns.FirstOrDefault(c => c.Name == source.Name);
				pairs.Add(new KeyValuePair<DbColumn, DbColumn>(source, target));
				// The pair is stored before its row is added, so a selection change raised by
				// Rows.Add finds its pair.
				gridColumns.Rows.Add(source.Name, target?.Name, comparisonObject.KeyColumns.Contains(source.Name) ? CompareSR.DataComparisonCustomColumnMappingForm_Key : string.Empty);
			}
			// Target columns that no source took are appended with an empty source cell. Example:
			// source (Id, Name) and target (Id, Code) give rows Id–Id, Name–empty, empty–Code.
			foreach (DbColumn target in targetColumns.Where(t => pairs.All(p => p.Value != t)))
			{
				pairs.Add(new KeyValuePair<DbColumn, DbColumn>(null, target));
				gridColumns.Rows.Add(null, target.Name, string.Empty);
			}
			// Details follow the current row once the grid is filled, or are cleared when it is
			// empty.
			ShowDetails();
		}

		/// <summary>
		/// The details' row of a property: its name, the source's value, the target's.
		/// </summary>
		protected virtual object[] GetPropertyRowForColumnDetails(DbColumn sourceColumn, DbColumn targetColumn, string propName, object sourceValue, object targetValue)
		{
			return new[] { propName, sourceValue, targetValue };
		}

		private void ShowDetails()
		{
			// SelectionChanged can fire while the form is being disposed; the grids are not
			// touched then.
			if (Disposing || IsDisposed)
			{
				return;
			}
			gridDetails.Rows.Clear();
			// No current row, or a row without a pair, leaves the details grid empty.
			if (gridColumns.CurrentRow == null || gridColumns.CurrentRow.Index >= pairs.Count)
			{
				return;
			}
			KeyValuePair<DbColumn, DbColumn> pair = pairs[gridColumns.CurrentRow.Index];
			foreach (string property in DetailProperties)
			{
				// For a source column with no target, every target cell is null, so it shows
				// empty.
				gridDetails.Rows.Add(GetPropertyRowForColumnDetails(pair.Key, pair.Value, property, GetDetail(pair.Key, property), GetDetail(pair.Value, property)));
			}
		}

		private static object GetDetail(DbColumn column, string property)
		{
			if (column == null)
			{
				return null;
			}
			switch (property)
			{
				case "DataType":
					// The type text is preferred; DataType's string is the fallback, and null when
					// both are missing.
					return column.TypeText ?? column.DataType?.ToString();
				case "Length":
					return column.Length;
				case "Precision":
					return column.Precision;
				case "Scale":
					return column.Scale;
				// Nullable and any name without a case of its own land here.
				default:
					return column.Nullable;
			}
		}

		private static DataGridView CreateGrid(string name)
		{
			return new DataGridView
			{
				Name = name,
				Dock = DockStyle.Fill,
				ReadOnly = true,
				AllowUserToAddRows = false,
				AllowUserToDeleteRows = false,
				RowHeadersVisible = false,
				SelectionMode = DataGridViewSelectionMode.FullRowSelect,
				MultiSelect = false,
				AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
				BackgroundColor = SystemColors.Window
			};
		}
	}
}

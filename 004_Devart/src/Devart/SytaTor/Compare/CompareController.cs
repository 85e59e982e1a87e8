using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using Devart.Shell;
using Devart.SytaTor.Compare.Data;
using Devart.SytaTor.Compare.UI.DataComparison;
using Devart.SytaTor.Compare.UI.DataComparison.Controllers;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Fills a grid of a DataComparisonResultsControl with the rows of one state of a compared table
	/// or view: the source's values of the rows only in the source and of the equal rows, the
	/// target's of the rows only in the target, and for the different rows each column's source and
	/// target values side by side, those that differ highlighted. A binary value is shown through a
	/// LOB value (CustomCreateLob), the others through the provider's CompareGridValueFormatter.
	/// </summary>
	public class CompareController : IDisposable
	{
		private const string SourceSuffix = "\u0001S";
		private const string TargetSuffix = "\u0001T";

		private readonly CompareGridControl gridControl;
		private readonly CompareGridView gridView;
		private readonly CompareGridValueFormatter formatter;
		private readonly List<ILobData> lobs = new List<ILobData>();

		public CompareController(IIocContainer container, ComparisonState state, DataComparisonResultsControl resultsControl, CompareGridControl gridControl, CompareGridView gridView, bool readOnly = false)
		{
			Container = container;
			State = state;
			ResultsControl = resultsControl;
			this.gridControl = gridControl;
			this.gridView = gridView;
			formatter = container.IsRegistered<CompareGridValueFormatter>() ? container.Resolve<CompareGridValueFormatter>() : new CompareGridValueFormatter();
			formatter.Attach(ServiceManager.Options);
			gridView.OptionsBehavior.Editable = !readOnly;
			gridView.CustomColumnDisplayText += (sender, e) => e.DisplayText = FormatValue(e.Value);
			gridView.CellDiffers = CellDiffers;
		}

		public IIocContainer Container { get; }

		public ComparisonState State { get; }

		public DataComparisonResultsControl ResultsControl { get; }

		/// <summary>
		/// The rows shown: a column a compared column (for the different rows two, the source's and
		/// the target's).
		/// </summary>
		public DataTable Rows { get; private set; }

		/// <summary>
		/// Shows the object's rows of the state (none for null); their count.
		/// </summary>
		public int Show(DataComparisonObject comparisonObject)
		{
			DisposeLobs();
			gridControl.DataSource = null;
			Rows = new DataTable();
			if (comparisonObject == null)
			{
				return 0;
			}
			bool both = State == ComparisonState.Different;
			foreach (string column in comparisonObject.Columns)
			{
				if (both)
				{
					Rows.Columns.Add(column + SourceSuffix, typeof(object)).Caption = string.Format(CompareSR.CompareController_SourceColumn, column);
					Rows.Columns.Add(column + TargetSuffix, typeof(object)).Caption = string.Format(CompareSR.CompareController_TargetColumn, column);
				}
				else
				{
					Rows.Columns.Add(column, typeof(object)).Caption = column;
				}
			}
			List<RowDifference> rows = comparisonObject.Rows.Where(r => r.State == State).ToList();
			foreach (RowDifference row in rows)
			{
				object[] values = both ? row.SourceValues.Zip(row.TargetValues, (s, t) => new[] { s, t }).SelectMany(p => p).ToArray()
					: State == ComparisonState.OnlyInTarget ? row.TargetValues : row.SourceValues;
				Rows.Rows.Add(values.Select(v => v ?? DBNull.Value).ToArray());
			}
			gridControl.DataSource = Rows;
			gridView.PopulateColumns();
			foreach (GridColumn column in gridView.Columns)
			{
				column.Caption = Rows.Columns[column.FieldName].Caption;
			}
			// Binary values are shown through LOB values, made for their grid columns.
			foreach (DataRow dataRow in Rows.Rows)
			{
				foreach (DataColumn dataColumn in Rows.Columns)
				{
					if (dataRow[dataColumn] is byte[] content)
					{
						bool isSource = State != ComparisonState.OnlyInTarget && !dataColumn.ColumnName.EndsWith(TargetSuffix);
						ILobData lob = CustomCreateLob(isSource, gridView.Columns[dataColumn.ColumnName]);
						lob.Content = content;
						lobs.Add(lob);
						dataRow[dataColumn] = lob;
					}
				}
			}
			gridView.RefreshData();
			return rows.Count;
		}

		public void Dispose()
		{
			DisposeLobs();
			formatter.Dispose();
		}

		/// <summary>
		/// The LOB value of a cell of the column.
		/// </summary>
		protected virtual ILobData CustomCreateLob(bool isSource, GridColumn column)
		{
			return new Lob(isSource);
		}

		private string FormatValue(object value)
		{
			if (value is ILobData lob)
			{
				return Convert.ToString(lob.GetFormattedValue(LobFormatDetector.Detect(lob.Content)));
			}
			return formatter.FormatCellValue(value);
		}

		/// <summary>
		/// For a different row, whether the column's source and target values differ.
		/// </summary>
		private bool CellDiffers(int rowHandle, GridColumn column)
		{
			if (State != ComparisonState.Different || Rows == null)
			{
				return false;
			}
			DataRow row = gridView.GetDataRow(rowHandle);
			string name = column.FieldName;
			if (row == null || name.Length < SourceSuffix.Length)
			{
				return false;
			}
			string compared = name.Substring(0, name.Length - SourceSuffix.Length);
			return !ValuesEqual(row[compared + SourceSuffix], row[compared + TargetSuffix]);
		}

		private static bool ValuesEqual(object source, object target)
		{
			object a = source is ILobData sourceLob ? sourceLob.Content : source;
			object b = target is ILobData targetLob ? targetLob.Content : target;
			if (a is byte[] x && b is byte[] y)
			{
				return x.SequenceEqual(y);
			}
			return Equals(a, b);
		}

		private void DisposeLobs()
		{
			foreach (ILobData lob in lobs)
			{
				lob.Dispose();
			}
			lobs.Clear();
		}
	}
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Devart.Shell;

namespace Devart.SytaTor.QueryProfiler
{
  /// <summary>
  /// Shows a result's table under its caption: its columns but the hidden ones, and a
  /// DescriptionField of each row's description, which the line under the grid shows for the
  /// focused row with its image (the hidden ImageField). A comparison shows the runs' values side by side. A result that failed shows its
  /// message instead.
  /// </summary>
  public class SqlProfilerStatusControl : UserControl, IProfilerElementView, IClipboardUser
  {
    private readonly GridControl _grid = new GridControl { Dock = DockStyle.Fill };
    private readonly Label _caption = new Label { Dock = DockStyle.Top, Height = 22, TextAlign = ContentAlignment.MiddleLeft, Font = new Font(Control.DefaultFont, FontStyle.Bold) };
    private readonly Label _description = new Label { Name = "description", Dock = DockStyle.Bottom, Height = 36, ImageAlign = ContentAlignment.MiddleLeft, Padding = new Padding(20, 0, 0, 0) };
    private readonly Label _error = new Label { Name = "error", Dock = DockStyle.Fill, ForeColor = Color.Red, Visible = false };
    private Func<DataRowView, string> _describe;
    private Func<DataRowView, int> _imageIndex;

    public SqlProfilerStatusControl()
    {
      VariablesView = new GridView { GridControl = _grid };
      VariablesView.FocusedRowChanged += (sender, e) => ShowFocusedRow();
      Controls.Add(_grid);
      Controls.Add(_error);
      Controls.Add(_description);
      Controls.Add(_caption);
    }

    protected GridView VariablesView { get; }

    /// <summary>
    /// Whether a comparison is shown.
    /// </summary>
    protected bool IsCompare { get; private set; }

    public bool CanCopy => !_error.Visible && VariablesView.RowCount > 0;

    public void ShowResultsTable(DataTable table, string caption, Func<DataRowView, string> describe, Func<DataRowView, int> imageIndex)
    {
      _describe = describe;
      _imageIndex = imageIndex;
      IsCompare = false;
      ShowResultsTableInternal(table, caption);
    }

    /// <summary>
    /// The table holds a Name, a DescriptionField, the runs' values (value1 the first run's, value2
    /// the next, …, captioned) and IsDifferent, each run's difference from the first by its number.
    /// </summary>
    public virtual void ShowCompareResultsTable(DataTable table, IList<IQueryProfilerElement> elements, string caption)
    {
      IsCompare = true;
      Bind(table, caption);
      VariablesView.Columns["IsDifferent"].Visible = false;
    }

    protected virtual void ShowResultsTableInternal(DataTable table, string caption)
    {
      DataTable view = new DataTable(table.TableName);
      DataColumn[] columns = table.Columns.Cast<DataColumn>().Where(c => c.ColumnMapping != MappingType.Hidden).ToArray();
      foreach (DataColumn column in columns)
        view.Columns.Add(column.ColumnName, column.DataType).Caption = column.Caption;
      view.Columns.Add("DescriptionField", typeof (string));
      view.Columns.Add("ImageField", typeof (int));
      foreach (DataRowView row in table.DefaultView)
        view.Rows.Add(columns.Select(c => row[c.ColumnName]).Concat(new object[] { _describe(row), _imageIndex(row) }).ToArray());
      Bind(view, caption);
      VariablesView.Columns["ImageField"].Visible = false;
    }

    protected void ShowErrorMessage(string message)
    {
      _caption.Text = string.Empty;
      _error.Text = message;
      _error.Visible = true;
      _grid.Visible = false;
      _description.Text = string.Empty;
    }

    /// <summary>
    /// Copies the shown rows as tab-separated text, with the header.
    /// </summary>
    public void Copy()
    {
      GridColumn[] columns = VariablesView.Columns.Where(c => c.Visible).ToArray();
      StringBuilder text = new StringBuilder(string.Join("\t", columns.Select(c => c.Caption.Length > 0 ? c.Caption : c.FieldName))).AppendLine();
      for (int row = 0; row < VariablesView.RowCount; row++)
        text.AppendLine(string.Join("\t", columns.Select(c => Convert.ToString(VariablesView.GetRowCellValue(row, c)))));
      Clipboard.SetText(text.ToString());
    }

    private void ShowFocusedRow()
    {
      _description.Text = Convert.ToString(VariablesView.GetRowCellValue(VariablesView.FocusedRowHandle, "DescriptionField"));
      object image = VariablesView.GetRowCellValue(VariablesView.FocusedRowHandle, "ImageField");
      _description.Image = image is int index && index >= 0 ? ServiceManager.Images.ImageList.Images[index] : null;
    }

    private void Bind(DataTable table, string caption)
    {
      _caption.Text = caption;
      _error.Visible = false;
      _grid.Visible = true;
      VariablesView.BeginUpdate();
      try
      {
        _grid.DataSource = table;
        VariablesView.PopulateColumns();
        foreach (DataColumn column in table.Columns)
          VariablesView.Columns[column.ColumnName].Caption = column.Caption;
      }
      finally
      {
        VariablesView.EndUpdate();
      }
      ShowFocusedRow();
    }
  }
}

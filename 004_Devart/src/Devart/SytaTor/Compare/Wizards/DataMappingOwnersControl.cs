using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The schema mapping as a grid: each source schema with a check box that takes it in and the
	/// target schema it maps to (chosen among the target's). Edits stay pending until
	/// AcceptChanges writes them to the mapping; RestoreDefaults drops them. The schemas of the
	/// exclude list are hidden while HideSystemSchemas is set; FindFilterText hides those whose
	/// names don't hold it.
	/// </summary>
	public class DataMappingOwnersControl : UserControl
	{
		private readonly Label lbCaption = new Label { Name = "lbCaption", Dock = DockStyle.Top, AutoSize = false, Height = 18 };
		private readonly Label lbMessage = new Label { Name = "lbMessage", Dock = DockStyle.Top, AutoSize = false, Height = 36, Visible = false };
		private readonly DataGridView grid = new DataGridView
		{
			Name = "gridOwners",
			Dock = DockStyle.Fill,
			AllowUserToAddRows = false,
			AllowUserToDeleteRows = false,
			AllowUserToResizeRows = false,
			RowHeadersVisible = false,
			SelectionMode = DataGridViewSelectionMode.FullRowSelect,
			AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
			BackgroundColor = SystemColors.Window
		};
		private readonly DataGridViewCheckBoxColumn includeColumn = new DataGridViewCheckBoxColumn { Name = "Include", HeaderText = string.Empty, FillWeight = 15 };
		private readonly DataGridViewTextBoxColumn sourceColumn = new DataGridViewTextBoxColumn { Name = "Source", ReadOnly = true };
		private readonly DataGridViewComboBoxColumn targetColumn = new DataGridViewComboBoxColumn { Name = "Target", FlatStyle = FlatStyle.Flat };
		private readonly List<OwnerRow> rows = new List<OwnerRow>();
		private IList<string> excludeList;
		private string findFilterText;
		private string displayEmptyGridMessage;
		private bool hideSystemSchemas;
		private bool refreshing;
		private bool loading;

		public DataMappingOwnersControl()
		{
			grid.Columns.AddRange(includeColumn, sourceColumn, targetColumn);
			grid.CurrentCellDirtyStateChanged += (s, e) => grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
			grid.CellValueChanged += OnCellValueChanged;
			grid.CellContentClick += OnCellContentClick;
			grid.DataError += (s, e) => e.ThrowException = false;
			lbCaption.Text = CompareSR.DataMappingOwnersControl_Caption;
			Controls.Add(grid);
			Controls.Add(lbMessage);
			Controls.Add(lbCaption);
			sourceColumn.HeaderText = CompareSR.DataComparisonMappingPage_Source;
			targetColumn.HeaderText = CompareSR.DataComparisonMappingPage_Target;
		}

		/// <summary>
		/// A pending edit was made.
		/// </summary>
		public event EventHandler ItemChanged;

		/// <summary>
		/// Whether a refresh shows its message while the schemas are read.
		/// </summary>
		public bool AllowRefreshCircle { get; set; }

		/// <summary>
		/// The mapping shown when no SchemaMapping is set.
		/// </summary>
		public ISchemaMappingData DataMapping { get; set; }

		public ISchemaMapping SchemaMapping { get; set; }

		/// <summary>
		/// The message shown while the grid is empty (none when null or empty).
		/// </summary>
		public string DisplayEmptyGridMessage
		{
			get => displayEmptyGridMessage;
			set
			{
				displayEmptyGridMessage = value;
				UpdateMessage();
			}
		}

		public IList<string> ExcludeList
		{
			get => excludeList;
			set
			{
				excludeList = value;
				ApplyFilter();
			}
		}

		public string FindFilterText
		{
			get => findFilterText;
			set
			{
				findFilterText = value;
				ApplyFilter();
			}
		}

		public bool HideSystemSchemas
		{
			get => hideSystemSchemas;
			set
			{
				hideSystemSchemas = value;
				ApplyFilter();
			}
		}

		/// <summary>
		/// Whether the comparison goes from the source to the target (else the other way round).
		/// </summary>
		public bool SourceToTarget { get; set; } = true;

		public int TotalOwnersCount => rows.Count;

		public int DisplayedOwnersCount => rows.Count(r => r.Visible);

		/// <summary>
		/// Whether a schema maps to a target one.
		/// </summary>
		public bool HasMappedOwners => rows.Any(r => !string.IsNullOrEmpty(r.Target));

		public void HideCaption()
		{
			lbCaption.Visible = false;
		}

		/// <summary>
		/// Empties the grid while the schemas are read again.
		/// </summary>
		public void BeginRefresh()
		{
			refreshing = AllowRefreshCircle;
			Clear();
		}

		public void Clear()
		{
			rows.Clear();
			grid.Rows.Clear();
			UpdateMessage();
		}

		public void SetTargetToSourceDirection()
		{
			SourceToTarget = false;
		}

		/// <summary>
		/// Writes the pending edits to the mapping.
		/// </summary>
		public void AcceptChanges()
		{
			foreach (OwnerRow row in rows)
			{
				row.Item.Included = row.Included;
				row.Item.TargetSchema = row.Target;
			}
		}

		/// <summary>
		/// Drops the pending edits: the mapping is shown as it is.
		/// </summary>
		public void RestoreDefaults()
		{
			LoadToControls();
		}

		/// <summary>
		/// Shows the mapping.
		/// </summary>
		public void LoadToControls()
		{
			refreshing = false;
			loading = true;
			try
			{
				rows.Clear();
				grid.Rows.Clear();
				ISchemaMappingData data = SchemaMapping != null ? SchemaMapping.MappingData : DataMapping;
				if (data != null)
				{
					targetColumn.Items.Clear();
					targetColumn.Items.Add(string.Empty);
					targetColumn.Items.AddRange(data.TargetSchemas.Keys.OrderBy(s => s).Cast<object>().ToArray());
					foreach (KeyValuePair<string, IList<SchemaMappingObject>> pair in data.SchemasMap.OrderBy(p => p.Key))
					{
						foreach (SchemaMappingObject item in pair.Value)
						{
							var row = new OwnerRow(item);
							if (!string.IsNullOrEmpty(row.Target) && !targetColumn.Items.Contains(row.Target))
							{
								targetColumn.Items.Add(row.Target);
							}
							rows.Add(row);
							grid.Rows.Add(row.Included, row.Item.SourceSchema, row.Target ?? string.Empty);
						}
					}
				}
			}
			finally
			{
				loading = false;
			}
			ApplyFilter();
		}

		/// <summary>
		/// A check box takes the click at once (the grid keeps its value as being edited until the
		/// cell is left).
		/// </summary>
		private void OnCellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			if (loading || e.RowIndex < 0 || e.RowIndex >= rows.Count || e.ColumnIndex != includeColumn.Index)
			{
				return;
			}
			bool included = grid.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue is bool value && value;
			if (rows[e.RowIndex].Included != included)
			{
				rows[e.RowIndex].Included = included;
				ItemChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (loading || e.RowIndex < 0 || e.RowIndex >= rows.Count)
			{
				return;
			}
			OwnerRow row = rows[e.RowIndex];
			object value = grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
			if (e.ColumnIndex == includeColumn.Index)
			{
				if (row.Included == (value is bool included && included))
				{
					return;
				}
				row.Included = !row.Included;
			}
			else if (e.ColumnIndex == targetColumn.Index)
			{
				row.Target = string.IsNullOrEmpty(value as string) ? null : (string)value;
			}
			ItemChanged?.Invoke(this, EventArgs.Empty);
		}

		private void ApplyFilter()
		{
			grid.CurrentCell = null;
			for (int i = 0; i < rows.Count; i++)
			{
				OwnerRow row = rows[i];
				row.Visible = !(hideSystemSchemas && excludeList != null && excludeList.Contains(row.Item.SourceSchema))
					&& (string.IsNullOrEmpty(findFilterText) || Holds(row.Item.SourceSchema, findFilterText) || Holds(row.Target, findFilterText));
				grid.Rows[i].Visible = row.Visible;
			}
			UpdateMessage();
		}

		private void UpdateMessage()
		{
			string message = refreshing ? CompareSR.DataMappingOwnersControl_Refreshing : rows.Count == 0 ? displayEmptyGridMessage : null;
			lbMessage.Text = message;
			lbMessage.Visible = !string.IsNullOrEmpty(message);
		}

		private static bool Holds(string text, string part)
		{
			return text != null && text.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
		}

		private class OwnerRow
		{
			public OwnerRow(SchemaMappingObject item)
			{
				Item = item;
				Included = item.Included;
				Target = item.TargetSchema;
			}

			public SchemaMappingObject Item { get; }

			public bool Included { get; set; }

			public string Target { get; set; }

			public bool Visible { get; set; } = true;
		}
	}
}

/*
 * Lets the user pick a snapshot file for one side of a comparison and publishes the outcome as
 * bindable properties. Both the path box and the Browse button end in OnPathChanged. OnPathChanged
 * normalizes the text, reads the file's snapshot info when it can, shows its description and
 * raises BindablePropertyChanged. SetProperty takes the same route, so a binding and the user are
 * handled alike, and GetProperty only reads the state that OnPathChanged leaves.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Devart.ComponentModel.Runtime;
using Devart.Shell;
using Devart.SytaTor.Snapshot;
using Devart.Windows.Forms.Data;

namespace Devart.SytaTor.Controls
{
	/// <summary>
	/// A snapshot file as a comparison's side: its path (typed or browsed) and, once the file reads
	/// as a snapshot, what it was made of (lbDatabase). SnapshotPath and SnapshotInfo are its
	/// bindable properties.
	/// </summary>
	public class SnapshotDestinationControl : UserControl, IBindablePropertyProvider<DestinationProperty>
	{
		protected Label lbDatabase = new Label { Name = "lbDatabase", AutoSize = true, Anchor = AnchorStyles.Left };
		protected Label lbDatabaseValue = new Label { Name = "lbDatabaseValue", AutoSize = true, Anchor = AnchorStyles.Left };
		protected TextBox edPath = new TextBox { Name = "edPath", Dock = DockStyle.Fill };
		protected Button btBrowse = new Button { Name = "btBrowse", Text = CompareSR.BrowseButton, AutoSize = true };
		/// <summary>
		/// Null until OnPathChanged reads a file that exists and parses, and reset to null on every
		/// real path change, so it never describes a previous path.
		/// </summary>
		protected ISnapshotInfo snapshotInfo;

		public SnapshotDestinationControl(IIocContainer container)
		{
			Container = container;
			lbDatabase.Text = CompareSR.SnapshotDestinationControl_lbDatabase_Text;
			// Three columns: the caption, the path box filling the free width, then Browse; in the
			// second row the value spans under both the box and the button.
			var layout = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 3 };
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			layout.Controls.Add(new Label { Text = CompareSR.SnapshotDestinationControl_lbFile_Text, AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
			layout.Controls.Add(edPath, 1, 0);
			layout.Controls.Add(btBrowse, 2, 0);
			layout.Controls.Add(lbDatabase, 0, 1);
			layout.Controls.Add(lbDatabaseValue, 1, 1);
			layout.SetColumnSpan(lbDatabaseValue, 2);
			Controls.Add(layout);
			// Validated fires only after the box loses focus and passes validation, so typing
			// alone changes nothing.
			edPath.Validated += (s, e) => OnPathChanged();
			btBrowse.Click += (s, e) => Browse();
		}

		public event EventHandler<PropertyChangedEventArgs<DestinationProperty>> BindablePropertyChanged;

		public IIocContainer Container { get; }

		public string SnapshotPath { get; private set; }

		public virtual object GetProperty(DestinationProperty property)
		{
			switch (property)
			{
				case DestinationProperty.SnapshotPath:
					return SnapshotPath;
				case DestinationProperty.SnapshotInfo:
					return snapshotInfo;
				case DestinationProperty.Database:
					// Derived from snapshotInfo on each call; no event is raised for it, only for
					// SnapshotPath and SnapshotInfo.
					return GetDatabaseFieldContent(snapshotInfo);
				default:
					return null;
			}
		}

		public virtual void SetProperty(DestinationProperty property, object value)
		{
			// Other properties are ignored; the value is cast, so it must be a string or null.
			if (property == DestinationProperty.SnapshotPath)
			{
				edPath.Text = (string)value;
				OnPathChanged();
			}
		}

		/// <summary>
		/// What the snapshot was made of, as the control shows it.
		/// </summary>
		protected virtual string GetDatabaseFieldContent(ISnapshotInfo si)
		{
			return si?.SourceDescription ?? string.Empty;
		}

		private void OnPathChanged()
		{
			string path = edPath.Text.Trim();
			// Stored paths are trimmed and an empty path is stored as null, so comparing the
			// trimmed text with the old path (null taken as "") skips the read and the events when
			// nothing changed, e.g. " a.snap " after "a.snap".
			if (path == (SnapshotPath ?? string.Empty))
			{
				return;
			}
			SnapshotPath = path.Length == 0 ? null : path;
			snapshotInfo = null;
			if (SnapshotPath != null && File.Exists(SnapshotPath))
			{
				// A file that does not read as a snapshot leaves snapshotInfo null and the
				// description empty instead of failing.
				try
				{
					snapshotInfo = OracleSnapshotInfo.Read(SnapshotPath);
				}
				catch (InvalidSnapshotException)
				{
				}
			}
			lbDatabaseValue.Text = GetDatabaseFieldContent(snapshotInfo);
			BindablePropertyChanged?.Invoke(this, new PropertyChangedEventArgs<DestinationProperty>(DestinationProperty.SnapshotPath));
			BindablePropertyChanged?.Invoke(this, new PropertyChangedEventArgs<DestinationProperty>(DestinationProperty.SnapshotInfo));
		}

		private void Browse()
		{
			// The dialog opens on the current text; Cancel leaves the path and the state
			// untouched.
			using (var dialog = new OpenFileDialog { Filter = CompareSR.SnapshotFileFilter, FileName = edPath.Text })
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					edPath.Text = dialog.FileName;
					OnPathChanged();
				}
			}
		}
	}
}

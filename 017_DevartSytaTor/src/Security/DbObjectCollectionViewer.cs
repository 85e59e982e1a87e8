using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor.Security
{
	/// <summary>
	/// A grid of a folder's objects: a row each (GetDbObjectRow; null leaves the object out) whose
	/// first two values are the name and the object, then the derived viewer's columns.
	/// </summary>
	public class DbObjectCollectionViewer : UserControl, IDbObjectCollectionViewer
	{
		protected DataTable dtDbObjects = new DataTable();
		protected GridControl dgDbObjects = new GridControl { Dock = DockStyle.Fill };
		protected GridView dgDbObjectsView = new GridView();
		protected string columnDbObject = "DbObject";
		protected string helpKeyword;

		public DbObjectCollectionViewer()
		{
			dtDbObjects.Columns.Add(new DataColumn("Name", typeof(string)) { Caption = DbStringsRes.SecurityName });
			dtDbObjects.Columns.Add(new DataColumn(columnDbObject, typeof(object)));
			dgDbObjects.MainView = dgDbObjectsView;
			dgDbObjectsView.OptionsBehavior.Editable = false;
			Controls.Add(dgDbObjects);
		}

		public string HelpKeyword => helpKeyword;

		/// <summary>
		/// Reads the folder's objects (the list gives the properties the rows show) and shows a row for
		/// each.
		/// </summary>
		public virtual void Reload(IDbObjectCollection collection)
		{
			var objects = (DbObjectCollection)collection;
			objects.CreateChildren();
			dtDbObjects.Rows.Clear();
			foreach (DbObject dbObject in objects)
			{
				object[] row = GetDbObjectRow(dbObject);
				if (row != null)
				{
					dtDbObjects.Rows.Add(row);
				}
			}
			dtDbObjects.AcceptChanges();
			if (dgDbObjects.DataSource == null)
			{
				dgDbObjects.DataSource = dtDbObjects;
				foreach (DataColumn column in dtDbObjects.Columns)
				{
					dgDbObjectsView.Columns[column.ColumnName].Caption = column.Caption;
				}
			}
			dgDbObjectsView.Columns[columnDbObject].Visible = false;
			dgDbObjects.RefreshDataSource();
		}

		protected virtual object[] GetDbObjectRow(DbObject dbObject)
		{
			return new object[] { dbObject.Name, dbObject };
		}
	}
}

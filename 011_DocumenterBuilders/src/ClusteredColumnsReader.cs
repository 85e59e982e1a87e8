/*
 * Collects, for each table stored in a cluster, the names of its cluster key columns, one column
 * per row. A row is kept only when its owner and cluster name match the owner and name of the
 * table's Cluster reference.
 */
namespace DocumenterBuilders
{
    using System.Data;
    using Devart.Shell.Data;
    using Devart.SytaTor;
    using Devart.SytaTor.DbObjectModels.Oracle;
    using DT = Devart.SytaTor.DbObjectType;

    internal class ClusteredColumnsReader : RepositoryObjectBase
    {
        public ClusteredColumnsReader(DT type)
            : base(type, "Table Clustered Columns")
        { }

        public override string GetQuery(string filter)
        {
            return this.BuildQuery(Name, filter);
        }

        public override void Read(IDataReader reader)
        {
            string tableName = reader.GetString(reader.GetOrdinal("TABLE_NAME"));
            // Rows for tables that are missing, or that are not OracleBaseTableModel, are skipped.
            var table = this.FindOwnerModel(tableName) as OracleBaseTableModel;

            if (table != null)
            {
                string owner = null;
                // The owner comes from the row when the query returns an owner column; otherwise
                // it is the context parent's name.
                if (reader.HasColumn("owner"))
                {
                    owner = reader.GetString(reader.GetOrdinal("owner"));
                }
                else
                {
                    owner = Context.Parent.Name;
                }

                // Both comparisons are ordinal and case-sensitive, and they read table.Cluster, so
                // the table must already carry its cluster reference.
                if (owner != table.Cluster.Parent.Name || reader.GetString(reader.GetOrdinal("cluster_name")) != table.Cluster.Name)
                {
                    return;
                }

                var clusteredColumn = reader.GetString(reader.GetOrdinal("tab_column_name"));

                table.ClusteredColumnsOfTable.Add(clusteredColumn);
            }
        }
    }
}

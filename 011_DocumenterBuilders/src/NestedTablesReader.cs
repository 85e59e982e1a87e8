/*
 * Records, for each parent table found in the model, the name of its nested storage table. Rows
 * whose parent is missing or is not an OracleTableModel are ignored, and a table with several rows
 * keeps the last name read.
 */
namespace DocumenterBuilders
{
    using System.Data;
    using Devart.SytaTor.DbObjectModels.Oracle;
    using DT = Devart.SytaTor.DbObjectType;

    internal class NestedTablesReader : RepositoryObjectBase
    {
        public NestedTablesReader()
            : base(DT.Table, "Nested Tables")
        { }

        public override string GetQuery(string filter)
        {
            return this.BuildQuery("NestedTables", filter);
        }

        public override void Read(IDataReader reader)
        {
            string parentTableName = reader.GetString(reader.GetOrdinal("PARENT_TABLE_NAME"));

            var table = this.FindOwnerModel(parentTableName) as OracleTableModel;
            if (table != null)
            {
                table.NestedTableName = reader.GetString(reader.GetOrdinal("TABLE_NAME"));
            }
        }
    }
}

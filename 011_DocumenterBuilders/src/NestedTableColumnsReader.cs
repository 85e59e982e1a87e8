/*
 * Marks columns of a parent table that are stored as nested tables, and records the storage table
 * name and its storage and return options. Each row locates the column by its name within the
 * table named by PARENT_TABLE_NAME.
 */
namespace DocumenterBuilders
{
    using System.Data;
    using Devart.SytaTor.DbObjectModels.Oracle;
    using DT = Devart.SytaTor.DbObjectType;

    internal class NestedTableColumnsReader : RepositoryObjectBase
    {
        public NestedTableColumnsReader()
            : base(DT.Table | DT.Column, "Nested Table Columns")
        { }

        public override string GetQuery(string filter)
        {
            return this.BuildQuery(Name, filter);
        }

        public override void Read(IDataReader reader)
        {
            string parentTableName = reader.GetString(reader.GetOrdinal("PARENT_TABLE_NAME"));
            string columnName = reader.GetString(reader.GetOrdinal("PARENT_TABLE_COLUMN"));

            var column = (OracleColumnModel)this.FindObjectModel(columnName, parentTableName);

            // The name is stored even when empty, but the flag and options are set only when a
            // name is present, so an empty name leaves IsNestedTable unchanged.
            column.NestedTableName = reader.GetString(reader.GetOrdinal("TABLE_NAME"));

            if (!string.IsNullOrEmpty(column.NestedTableName))
            {
                column.IsNestedTable = true;
                // Both option values are trimmed of surrounding whitespace before they are stored.
                column.NestedTableStorageSpec = reader.GetString(reader.GetOrdinal("STORAGE_SPEC")).Trim();
                column.NestedTableReturnAs = reader.GetString(reader.GetOrdinal("RETURN_TYPE")).Trim();
            }
        }
    }
}

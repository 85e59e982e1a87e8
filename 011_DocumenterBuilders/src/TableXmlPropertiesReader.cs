/*
 * Marks existing table models as XML-type tables and copies their XML schema, schema owner,
 * element name and storage type from each row. The table is found by the row's table_name among
 * models that an earlier reader has already created.
 */
using System.Data;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Repository;
using Devart.SytaTor;

namespace DocumenterBuilders
{
    internal class TableXmlPropertiesReader : RepositoryObjectBase
    {
        public TableXmlPropertiesReader()
            : base(DbObjectType.Table, "Table Xml Properties")
        {
        }

        public override string GetQuery(string schemaName)
        {
            return BuildQuery(Name, schemaName);
        }

        public override void Read(IDataReader reader)
        {
            string tableName = reader.GetString(reader.GetOrdinal("table_name"));
            // The table model must already exist, since this reader only updates it and never
            // creates one.
            OracleTableModel tableModel = (OracleTableModel)FindOwnerModel(tableName);
            
            tableModel.IsXmlTypeTable = true;
            
            // The XML schema name goes into ObjectName, and its owner goes into ObjectOwnerName.
            tableModel.ObjectName = reader.GetString(reader.GetOrdinal("xmlschema"));
            
            tableModel.ObjectOwnerName = reader.GetString(reader.GetOrdinal("schema_owner"));
            tableModel.ElementName = reader.GetString(reader.GetOrdinal("element_name"));
            tableModel.StorageType = reader.GetString(reader.GetOrdinal("storage_type"));
        }
    }
}

/*
 * Resolves the object each synonym points to and stores it as a Use reference in the synonym
 * model's BaseObject. Rows for synonyms that are not in the model are skipped.
 */
namespace DocumenterBuilders
{
    using System.Data;
    using Devart.SytaTor;
    using Devart.SytaTor.DbObjectModels.Oracle;
    using DT = Devart.SytaTor.DbObjectType;

    internal class SynonymBaseObjectReader : RepositoryObjectBase
    {
        public SynonymBaseObjectReader()
            : base(DT.Synonym, "Synonym Base Object Properties")
        { }

        public override string GetQuery(string filter)
        {
            return this.BuildQuery(Name, filter);
        }

        public override void Read(IDataReader reader)
        {
            var synonym = reader.GetString(reader.GetOrdinal("SYNONYM_NAME"));
            // A name that is not found gives null, which passes the cast and skips the row.
            var model = (OracleSynonymModel)this.FindOwnerModel(synonym);
            if (model != null)
            {
                // The type is lowercased and then gets a capital first letter before
                // DT.FromString; for example "TABLE" becomes "Table" and "PACKAGE BODY" becomes
                // "Package body".
                string type = reader.GetString(reader.GetOrdinal("OBJECT_TYPE")).ToLowerInvariant();

                if (!string.IsNullOrEmpty(type))
                {
                    type = char.ToUpper(type[0]) + type.Substring(1);
                }

                var schema = reader.GetString(reader.GetOrdinal("TABLE_OWNER"));
                var table = reader.GetString(reader.GetOrdinal("TABLE_NAME"));

                // A reference is created only when TABLE_NAME is non-empty; otherwise BaseObject
                // keeps its current value.
                if (!string.IsNullOrEmpty(table))
                {
                    model.BaseObject = this.CreateReference(schema, table, DT.FromString(type), DbObjectReferenceType.Use);
                }
            }
        }
    }
}

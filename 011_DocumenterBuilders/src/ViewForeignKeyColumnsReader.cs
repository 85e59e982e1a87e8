/*
 * Adds column pairs to foreign-key models that belong to views. Each key is found in the
 * View|ForeignKey collection taken in BeforeFetch. For each row, the key gets two references: one
 * for its own column and one for the column it points to. TargetTable comes from the reader that
 * creates the keys.
 */
using System.Data;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Repository;
using Devart.SytaTor;

namespace DocumenterBuilders
{
    internal class ViewForeignKeyColumnsReader : RepositoryObjectBase
    {
        private IDescribeModelCollection keyCollection;
        /// <summary>
        /// This is kept as a field, so the position FindModel writes back through ref is reused on
        /// the next row.
        /// </summary>
        private int lastIndex;

        public ViewForeignKeyColumnsReader()
            : base(DbObjectType.View, "View Foreign Key Columns")
        {
        }

        public override void BeforeFetch()
        {
            base.BeforeFetch();
            keyCollection = Context.GetCollection(
                this,
                (DbObjectType.View | DbObjectType.ForeignKey));
        }

        public override string GetQuery(string schemaName)
        {
            return BuildQuery("View Foreign Key Columns", schemaName);
        }

        public override void Read(IDataReader reader)
        {
            string viewName = reader.GetString(
                reader.GetOrdinal("view_name"));
            string keyName = reader.GetString(
                reader.GetOrdinal("constraint_name"));

            OracleForeignKeyModel key = ReaderExtensions.FindModel(keyCollection, viewName, keyName, ref lastIndex) as OracleForeignKeyModel;
            // A row whose view and constraint pair matches no foreign key adds nothing.
            if (key != null)
            {
                string columnName = reader.GetString(reader.GetOrdinal("column_name"));
                string referenceName = reader.GetString(
                    reader.GetOrdinal("ref_column"));

                // For example, a row with column_name DEPT_ID and ref_column ID adds DEPT_ID as
                // References, with its parent set to the key's parent. It then adds ID as
                // ReferencedBy, with its parent set to the key's TargetTable.
                IDbObjectReference reference =
                    CreateObjectReference(
                        columnName, DbObjectType.Column, DbObjectReferenceType.References);

                reference.Parent = key.Parent;
                key.AddReference(reference);
                reference = CreateObjectReference(referenceName, DbObjectType.Column, DbObjectReferenceType.ReferencedBy);
                reference.Parent = key.TargetTable;
                key.AddReference(reference);
            }
        }
    }
}

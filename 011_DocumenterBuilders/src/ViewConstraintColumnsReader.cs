/*
 * Adds column membership to unique-key models that belong to views. Each row names a view, a
 * constraint and a column, and the column is added as a Member reference to the matching key. Keys
 * are looked up in the View|UniqueKey collection taken in BeforeFetch, so they must already exist
 * there.
 */
using System.Data;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Repository;
using Devart.SytaTor;

namespace DocumenterBuilders
{
    internal class ViewConstraintColumnsReader : RepositoryObjectBase
    {
        private IDescribeModelCollection keyCollection;
        /// <summary>
        /// This is a field, so the value that FindModel writes back through ref carries over to the
        /// next row's lookup.
        /// </summary>
        private int lastIndex;

        public ViewConstraintColumnsReader()
            : base(DbObjectType.View, "View Constraint Columns")
        {
        }

        public override void BeforeFetch()
        {
            base.BeforeFetch();
            keyCollection = Context.GetCollection(this, DbObjectType.View | DbObjectType.UniqueKey);
        }

        public override string GetQuery(string schemaName)
        {
            return BuildQuery("View Constraint Columns", schemaName);
        }

        public override void Read(IDataReader reader)
        {
            string viewName = reader.GetString(reader.GetOrdinal("view_name"));
            string keyName = reader.GetString(reader.GetOrdinal("constraint_name"));

            OracleUniqueKeyModel key = ReaderExtensions.FindModel(keyCollection, viewName, keyName, ref lastIndex) as OracleUniqueKeyModel;
            // Rows whose view and constraint pair matches no unique key are skipped.
            if (key != null)
            {
                string columnName = reader.GetString(
                    reader.GetOrdinal("column_name"));
                AddObjectReference(key, columnName, DbObjectType.Column, DbObjectReferenceType.Member);
            }
        }
    }
}

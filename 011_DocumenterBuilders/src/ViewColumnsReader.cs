/*
 * Builds a column model from each row of view columns and attaches it by name to the view that
 * owns it. The row supplies the column name, the comment and a simplified data type.
 */
using System.Data;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Repository;
using Devart.SytaTor;

namespace DocumenterBuilders
{
    internal class ViewColumnsReader : RepositoryObjectBase
    {
        public ViewColumnsReader()
            : base(DbObjectType.View, "Columns of View")
        {
        }

        public override string GetQuery(string schemaName)
        {
            return BuildQuery("Columns of View", schemaName);
        }

        public override void Read(IDataReader reader)
        {
            // The model name starts empty, and the column name is set afterwards through
            // model.Name.
            Devart.SytaTor.DbObjectModels.ObjectModelName objectModelName =
                new Devart.SytaTor.DbObjectModels.ObjectModelName(Context.NameConverter, null);
            OracleColumnModel model = new OracleColumnModel(objectModelName, GetLocation());

            string viewName = reader.GetString(
                reader.GetOrdinal("TABLE_NAME"));
            model.Name = reader.GetString(
                reader.GetOrdinal("COLUMN_NAME"));

            model.Description = reader.GetString(
                reader.GetOrdinal("COMMENTS"));

            // DATA_TYPE is passed through RemoveParenthesizedText before it becomes the name of a
            // Dependency reference to a Type.
            string dataType =
                RepositoryObjectBase.RemoveParenthesizedText(
                    reader.GetString(
                        reader.GetOrdinal("DATA_TYPE")));
            model.DataType = new Devart.SytaTor.DbObjectModels.DbObjectReference { Name = dataType, ObjectType = DbObjectType.Type, ReferenceType = DbObjectReferenceType.Dependency };

            // The view is matched by TABLE_NAME, which holds the view's name in this result set.
            AttachToOwner(model, viewName);
        }
    }
}

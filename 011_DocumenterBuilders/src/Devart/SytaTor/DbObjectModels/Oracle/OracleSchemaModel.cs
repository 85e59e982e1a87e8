/*
 * An Oracle schema, modeled as a database object of type DbObjectType.Database with no extra
 * properties.
 */
namespace Devart.SytaTor.DbObjectModels.Oracle
{
    public class OracleSchemaModel : DbObjectModel
    {
        public OracleSchemaModel(ObjectModelName name, ILocation location)
            : base(name, location, DbObjectType.Database)
        {
        }
    }
}

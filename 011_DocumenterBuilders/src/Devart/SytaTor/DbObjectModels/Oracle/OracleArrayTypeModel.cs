/*
 * An Oracle type model registered with the CollectionType object type.
 */
namespace Devart.SytaTor.DbObjectModels.Oracle
{
	public class OracleArrayTypeModel : OracleTypeModel
	{
		public OracleArrayTypeModel(ObjectModelName name, ILocation location)
			: base(name, location, DbObjectType.CollectionType)
		{
		}
	}
}

/*
 * Models a collection type tagged DbObjectType.UserTableType; its element type and settings come
 * from OracleTypeModel.
 */
namespace Devart.SytaTor.DbObjectModels.Oracle
{
	public class OracleTableTypeModel : OracleTypeModel
	{
		public OracleTableTypeModel(ObjectModelName name, ILocation location)
			: base(name, location, DbObjectType.UserTableType)
		{
		}
	}
}

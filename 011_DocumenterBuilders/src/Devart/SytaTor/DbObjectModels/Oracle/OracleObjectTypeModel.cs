/*
 * An Oracle object type specification; its body, if there is one, is held separately as an
 * OracleTypeBodyModel in Body.
 */
namespace Devart.SytaTor.DbObjectModels.Oracle
{
	public class OracleObjectTypeModel : OracleSourceObjectModel
	{
		public OracleObjectTypeModel(ObjectModelName name, ILocation location)
			: base(name, location, DbObjectType.ObjectType)
		{
		}

		public OracleTypeBodyModel Body { get; set; }
	}
}

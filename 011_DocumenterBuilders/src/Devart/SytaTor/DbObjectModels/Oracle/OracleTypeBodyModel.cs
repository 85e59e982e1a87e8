/*
 * A source-bearing Oracle object tagged with DbObjectType.ObjectTypeBody; an object type holds it
 * in Body.
 */
namespace Devart.SytaTor.DbObjectModels.Oracle
{
	public class OracleTypeBodyModel : OracleSourceObjectModel
	{
		public OracleTypeBodyModel(ObjectModelName name, ILocation location)
			: base(name, location, DbObjectType.ObjectTypeBody)
		{
		}
	}
}

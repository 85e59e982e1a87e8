/*
 * A source-bearing Oracle object tagged with DbObjectType.Function.
 */
namespace Devart.SytaTor.DbObjectModels.Oracle
{
	public class OracleFunctionModel : OracleSourceObjectModel
	{
		public OracleFunctionModel(ObjectModelName name, ILocation location)
			: base(name, location, DbObjectType.Function)
		{
		}
	}
}

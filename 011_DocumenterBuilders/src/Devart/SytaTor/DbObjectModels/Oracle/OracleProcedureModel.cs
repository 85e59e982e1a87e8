/*
 * A source-bearing Oracle object tagged with DbObjectType.Procedure.
 */
namespace Devart.SytaTor.DbObjectModels.Oracle
{
	public class OracleProcedureModel : OracleSourceObjectModel
	{
		public OracleProcedureModel(ObjectModelName name, ILocation location)
			: base(name, location, DbObjectType.Procedure)
		{
		}
	}
}

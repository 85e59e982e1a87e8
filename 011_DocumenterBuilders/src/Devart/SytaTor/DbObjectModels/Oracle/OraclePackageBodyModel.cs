/*
 * A source-bearing Oracle object tagged with DbObjectType.PackageBody.
 */
namespace Devart.SytaTor.DbObjectModels.Oracle
{
	public class OraclePackageBodyModel : OracleSourceObjectModel
	{
		public OraclePackageBodyModel(ObjectModelName name, ILocation location)
			: base(name, location, DbObjectType.PackageBody)
		{
		}
	}
}

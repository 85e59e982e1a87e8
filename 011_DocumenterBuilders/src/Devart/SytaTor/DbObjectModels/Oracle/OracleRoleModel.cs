/*
 * An Oracle principal tagged as DbObjectType.DatabaseRole, adding only whether a password is
 * needed, kept as text.
 */
namespace Devart.SytaTor.DbObjectModels.Oracle
{
	public class OracleRoleModel : OraclePrincipalModel
	{
		public OracleRoleModel(ObjectModelName name, ILocation location)
			: base(name, location, DbObjectType.DatabaseRole)
		{
		}

		public string PasswordRequired { get; set; }
	}
}

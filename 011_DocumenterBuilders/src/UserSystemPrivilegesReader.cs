/*
 * Turns each row of system privileges into a GRANT permission and attaches it to the principal
 * model named by USERNAME. The permission is built first, then the owner is looked up, and it is
 * added only when the lookup yields an OraclePrincipalModel.
 */
using System;
using System.Data;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Repository;

namespace DocumenterBuilders
{
    internal class UserSystemPrivilegesReader : RepositoryObjectBase
    {
        public UserSystemPrivilegesReader()
            : base(Devart.SytaTor.DbObjectType.User, "Users System Privileges")
        {
        }

        public override string GetQuery(string schemaName)
        {
            // Uses the same literal as the base name given in the constructor, so the query key
            // and the reader name match.
            return BuildQuery("Users System Privileges",
                schemaName);
        }

        public override void Read(IDataReader reader)
        {
            OraclePermissionModel perm =
                new OraclePermissionModel(
                    new ObjectModelName(
                        Context.NameConverter,
                        null),
                    GetLocation())
                {
                    PermissionType = "GRANT",
                    Action = reader.GetString(reader.GetOrdinal("PRIVILEGE")),
                    AdminOption =
                        reader.GetString(reader.GetOrdinal("ADMIN_OPTION")).Equals(
                            "YES",
                            StringComparison.OrdinalIgnoreCase)
                };

            // The as-cast gives null both when no owner is found and when the owner is some other
            // model type, and in either case the permission is dropped.
            OraclePrincipalModel parent =
                FindOwnerModel(
                    reader.GetString(reader.GetOrdinal("USERNAME"))) as
                    OraclePrincipalModel;
            if (parent != null)
            {
                parent.AddSystemPermission(perm);
            }
        }
    }
}

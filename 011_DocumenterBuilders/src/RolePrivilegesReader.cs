/*
 * Turns each row of a role-grant result set into a GRANT permission and a role reference on the
 * grantee's principal model. The constructor picks the reader's name from the object type, and
 * GetQuery passes that name to BuildQuery, so users and roles each get their own query. Read finds
 * the grantee's model first, and skips any row whose grantee has no model.
 */
using System;
using System.Data;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.Repository;

namespace DocumenterBuilders
{
    internal class RolePrivilegesReader : RepositoryObjectBase
    {
        /// <summary>
        /// A User type gives the name "User Role Privileges", and every other type gives "Role
        /// Roles Privileges"; the query key follows from this choice.
        /// </summary>
        public RolePrivilegesReader(DbObjectType type)
            : base(type, type == DbObjectType.User ? "User Role Privileges" : "Role Roles Privileges")
        {
        }

        public override string GetQuery(string schemaName)
        {
            return BuildQuery(Name, schemaName);
        }

        public override void Read(IDataReader reader)
        {
            string parentName = reader.GetString(reader.GetOrdinal("GRANTEE"));
            OraclePrincipalModel parent = (OraclePrincipalModel)FindOwnerModel(parentName);
            // When no owner model matches the grantee, the row is dropped, and neither the
            // reference nor the permission is added.
            if (parent == null)
            {
                return;
            }

            string roleName = reader.GetString(reader.GetOrdinal("GRANTED_ROLE"));
            // Records the granted role as a Read reference to a DatabaseRole, so the grantee's
            // model points at the role as well as holding the permission below.
            AddObjectReference(parent, roleName, DbObjectType.DatabaseRole, DbObjectReferenceType.Read);

            // The permission gets an empty name; it is identified by its PermissionType and Action
            // alone.
            OraclePermissionModel perm =
                new OraclePermissionModel(
                    new ObjectModelName(
                        Context.NameConverter,
                        null),
                    GetLocation());
            perm.PermissionType = "GRANT";
            perm.Action = roleName;
            // Both flags compare with "YES" and ignore case, so "yes" and "YES" give true, and
            // "NO" or any other text gives false.
            perm.AdminOption =
                reader.GetString(reader.GetOrdinal("ADMIN_OPTION")).Equals(
                    "YES",
                    StringComparison.
                        OrdinalIgnoreCase);
            perm.DefaultOption =
                reader.
                    GetString(reader.GetOrdinal("DEFAULT_ROLE")).Equals("YES",
                        StringComparison.OrdinalIgnoreCase);
            parent.AddRolesPermission(perm);
        }
    }
}

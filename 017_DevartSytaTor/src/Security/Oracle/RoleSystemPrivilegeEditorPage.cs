/*
 * Supplies the system-privilege grid page. It copies every system privilege name from the Oracle
 * security object into allPrivileges before the base load. When the edited object is an
 * OracleRole, it reports SYSDBA, SYSOPER and UNLIMITED TABLESPACE as not existing; for any other
 * object every name exists.
 */
using System.Collections.Generic;
using Devart.SytaTor.Data;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.DbObjects.Oracle;
using Devart.SytaTor.Oracle;
using Devart.Shell;

namespace Devart.SytaTor.Security.Oracle
{
    internal class RoleSystemPrivilegeEditorPage : DbPrivilegeEditorPage
    {
        public RoleSystemPrivilegeEditorPage()
        {
        }

        public override string Id
        {
            get { return "SystemPrivileges"; }
        }

        protected override void LoadToControlsInternal(DbObject dbObject)
        {
            OracleSecurity security = (OracleSecurity)ServiceManager.GetContainer(Constants.OracleProviderId)
                .Resolve<ISecurityManager>().GetSecurityObject(dbObject.ConnectionSupport);
            allPrivileges = new List<string>(security.SystemPrivileges);
            base.LoadToControlsInternal(dbObject);
        }

        protected override bool PrivilegeExists(string name)
        {
            // Example: for an OracleRole, "SYSDBA" gives false and "CREATE SESSION" gives true;
            // for a non-role object both give true.
            return !(LocalObject is OracleRole) ||
                   (name != "SYSDBA" && name != "SYSOPER" && name != "UNLIMITED TABLESPACE");
        }
    }
}

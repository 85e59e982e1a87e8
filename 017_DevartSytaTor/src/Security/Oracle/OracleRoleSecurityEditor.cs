/*
 * Configures the Oracle role editor. It points the "General" page at `OracleRoleEditor` and adds
 * pages for roles, system privileges and object privileges, but no tablespace quota page as the
 * principal editor has. It also sets the role-specific created and altered messages. DDL and ALTER
 * text come from the same base helper and local object as in the other Oracle editors.
 */
using Devart.SytaTor;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.Security;
using Devart.Shell;

using Devart.SytaTor.SecurityManager.Oracle;

namespace Devart.SytaTor.Security.Oracle
{
	internal class OracleRoleSecurityEditor : DbSecurityEditor
	{
		public OracleRoleSecurityEditor(IIocContainer container)
			: base(container)
		{
			EditorPageInfo _page = EditorPages["General"];
			_page.EditorPageType = typeof(OracleRoleEditor);
			_page.ImageId = 1403;
			_page.HelpKeyword = OracleSecurityHelpKeywords.RoleGeneralPage;

			_page = new EditorPageInfo("PageRoles", OracleSR.SecurityEditorRoleTitle,
				1404, typeof(RolePrivilegeEditorPage));
			_page.HelpKeyword = OracleSecurityHelpKeywords.ProfileGeneralPage;
			EditorPages.Add("PageRoles", _page);

			_page = new EditorPageInfo("SystemPrivileges", OracleSR.SecurityEditorSystemPrivilegesTitle,
				1401, typeof(RoleSystemPrivilegeEditorPage));
			_page.HelpKeyword = OracleSecurityHelpKeywords.RoleSystemPrivilegesPage;
			EditorPages.Add("SystemPrivileges", _page);

			// This is the same page users get. Its `InitGrid` shows the grant-option column only
			// when the edited object is an `OracleUser`.
			_page = new EditorPageInfo("ObjectPrivileges", OracleSR.SecurityEditorObjectPrivilegesTitle,
				1406, typeof(OracleObjectPrivilegeEditorPage));
			_page.HelpKeyword = OracleSecurityHelpKeywords.RoleObjectPrivilegesPage;
			EditorPages.Add("ObjectPrivileges", _page);
			// These replace the base messages so that a role reports its own created and altered
			// text.
			objectCreated = OracleSR.RoleCreated;
			objectAltered = OracleSR.RoleAltered;
		}

		public override string GetCurrentDdlText(bool option)
		{
			return GetDbObjectCurrentDdlText(option);
		}

		public override string GetCurrentAlterText(bool option)
		{
			return localObject.GetAlterText(GetDbObject() as IDbObject);
		}
	}
}

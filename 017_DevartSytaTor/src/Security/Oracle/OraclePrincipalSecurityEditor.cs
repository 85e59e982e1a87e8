/*
 * Configures the security editor for Oracle principals. It points the base "General" page at
 * `OracleUserEditorPage` and adds pages for roles, system privileges, object privileges and
 * tablespace quotas. The string keys used here are the same ones `OracleUserSecurityEditorControl`
 * uses to register its tab pages. `ConfirmApplyChanges` adds a password check for new
 * password-authenticated groups on top of the base checks. DDL text comes from a base helper, and
 * ALTER text comes from the local object compared with the database object.
 */
using Devart.SytaTor;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.DbObjects.Oracle;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.Security;
using Devart.Shell;

using Devart.SytaTor.SecurityManager.Oracle;

namespace Devart.SytaTor.Security.Oracle
{
	internal class OraclePrincipalSecurityEditor : DbSecurityEditor
	{
		public OraclePrincipalSecurityEditor(IIocContainer container)
			: base(container)
		{
			// The "General" entry must already exist in `EditorPages` when this runs, because here
			// it is only looked up and altered.
			EditorPageInfo _page = EditorPages["General"];
			_page.EditorPageType = typeof(OracleUserEditorPage);
			_page.ImageId = 1400;
			_page.HelpKeyword = OracleSecurityHelpKeywords.UserGeneralPage;

			_page = new EditorPageInfo("PageRoles", OracleSR.SecurityEditorRoleTitle,
				1404, typeof(RolePrivilegeEditorPage));
			_page.HelpKeyword = OracleSecurityHelpKeywords.UserSystemPrivilegesPage;
			EditorPages.Add("PageRoles", _page);

			_page = new EditorPageInfo("SystemPrivileges", OracleSR.SecurityEditorSystemPrivilegesTitle,
				1401, typeof(RoleSystemPrivilegeEditorPage));
			_page.HelpKeyword = OracleSecurityHelpKeywords.UserSystemPrivilegesPage;
			EditorPages.Add("SystemPrivileges", _page);

			_page = new EditorPageInfo("ObjectPrivileges", OracleSR.SecurityEditorObjectPrivilegesTitle,
				1406, typeof(OracleObjectPrivilegeEditorPage));
			_page.HelpKeyword = OracleSecurityHelpKeywords.UserObjectPrivilegesPage;
			EditorPages.Add("ObjectPrivileges", _page);

			_page = new EditorPageInfo("PageTablespaceQuota", OracleSR.SecurityEditorQuotaTitle,
				1402, typeof(Devart.SytaTor.SecurityManager.Oracle.OracleUserQuotaEditor));
			_page.HelpKeyword = OracleSecurityHelpKeywords.TablespaceQuotasPage;
			EditorPages.Add("PageTablespaceQuota", _page);
		}

		public override bool ConfirmApplyChanges()
		{
			// Base validation runs first, and if it fails the password check is skipped.
			if (!base.ConfirmApplyChanges())
			{
				return false;
			}
			// The check applies only to objects not yet created. It also passes when `LocalObject`
			// is not an `OraclePrivilegeGroup`, because the cast then yields null.
			if (LocalObject.IsNotCreated)
			{
				OraclePrivilegeGroup privGroup = LocalObject as OraclePrivilegeGroup;
				if (privGroup != null && privGroup.Authentication == Authentications.Password &&
				    string.IsNullOrEmpty(privGroup.Password))
				{
					ServiceManager.Messages.ShowWarning(null, DbErrorsRes.ErrorNoUserPassword);
					return false;
				}
			}
			return true;
		}

		public override string GetCurrentDdlText(bool option)
		{
			return GetDbObjectCurrentDdlText(option);
		}

		public override string GetCurrentAlterText(bool option)
		{
			// The ALTER statement comes from the local object's `GetAlterText`, given the object
			// from `GetDbObject` cast to `IDbObject`.
			return localObject.GetAlterText(GetDbObject() as IDbObject);
		}
	}
}

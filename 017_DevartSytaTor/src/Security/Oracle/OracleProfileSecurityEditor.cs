/*
 * Configures the Oracle profile editor. It points the "General" page at `OracleProfileEditorPage`,
 * adds a password-limits page under the key "PageOptions", and sets the profile-specific created
 * and altered messages. DDL text comes from the base helper, and ALTER text comes from the local
 * object compared with the database object.
 */
using Devart.SytaTor;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.Security;
using Devart.Shell;

using Devart.SytaTor.SecurityManager.Oracle;

namespace Devart.SytaTor.Security.Oracle
{
	internal class OracleProfileSecurityEditor : DbSecurityEditor
	{
		public OracleProfileSecurityEditor(IIocContainer container)
			: base(container)
		{
			EditorPageInfo _page = EditorPages["General"];
			_page.EditorPageType = typeof(OracleProfileEditorPage);
			_page.ImageId = 1408;
			_page.HelpKeyword = OracleSecurityHelpKeywords.ProfileGeneralPage;

			_page = new EditorPageInfo("PageOptions", OracleSR.SecurityEditorPasswordTitle,
				1407, typeof(OracleProfilePasswordEditor));

			_page.HelpKeyword = OracleSecurityHelpKeywords.ProfilePasswordLimitsPage;
			EditorPages.Add("PageOptions", _page);
			// These replace the base messages so that a profile reports its own created and
			// altered text.
			objectCreated = OracleSR.ProfileCreated;
			objectAltered = OracleSR.ProfileAltered;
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

using Devart.SytaTor;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.Security;
using Devart.Shell;

using FBfx;

namespace Devart.SytaTor.Security.Oracle
{
	/// <summary>
	/// Profile editor: a General page plus a password options page.
	/// </summary>
	internal class OracleProfileSecurityEditor : DbSecurityEditor
	{
		public OracleProfileSecurityEditor(IIocContainer container)
			: base(container)
		{
			EditorPageInfo _page = EditorPages["General"];
			_page.EditorPageType = typeof(CBS7);
			_page.ImageId = 1408;
			_page.HelpKeyword = YBfU.aBW2;

			_page = new EditorPageInfo("PageOptions", OracleSR.SecurityEditorPasswordTitle,
				1407, typeof(bBoa));

			_page.HelpKeyword = YBfU.gBW3;
			EditorPages.Add("PageOptions", _page);
			// Messages reported after a profile is created or altered.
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

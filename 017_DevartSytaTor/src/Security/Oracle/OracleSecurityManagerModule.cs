/*
 * Registers the Oracle security manager module under the "SecurityManager" feature and supplies
 * its tool window id. In a VSTA shell the context prefix is "Oracle"; in any other shell it falls
 * back to the base prefix.
 */
using System;
using System.Runtime.InteropServices;

using Devart.SytaTor;
using Devart.SytaTor.Security;

using Devart.Shell;
namespace Devart.SytaTor.Security.Oracle
{
	[Module("94B8ACB3-D68B-4FE2-9958-0062C310D2DB", false, Feature = "SecurityManager")]
	[Guid("94B8ACB3-D68B-4FE2-9958-0062C310D2DB")]
	internal class OracleSecurityManagerModule : SecurityManagerModule
	{
		protected override Guid ToolWindowId { get { return Constants.OracleSecurityManagerToolWindowGuid; } }

		protected override string ContextPrefix
		{
			get
			{
				return ServiceManager.Shell.IdeType == IdeType.VSTA ? "Oracle" : base.ContextPrefix;
			}
		}
	}
}

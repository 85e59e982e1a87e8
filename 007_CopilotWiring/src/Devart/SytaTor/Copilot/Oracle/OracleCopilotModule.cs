/*
 * Host module that hands the container for Constants.OracleProviderId to the CopilotModule base.
 * The Guid and Module attributes carry the same identifier.
 */
using Devart.SytaTor.Copilot.Data;
using Devart.Shell;
using Devart.Shell.Common;
using System;
using System.Runtime.InteropServices;

namespace Devart.SytaTor.Copilot.Oracle
{
	[Guid("695ECED1-DA1D-4D27-8616-A4710B3E36D0")]
	[Module("695ECED1-DA1D-4D27-8616-A4710B3E36D0", false)]
	public class OracleCopilotModule : CopilotModule
	{
		public OracleCopilotModule()
			: base(ServiceManager.GetContainer(Constants.OracleProviderId))
		{
		}
	}
}

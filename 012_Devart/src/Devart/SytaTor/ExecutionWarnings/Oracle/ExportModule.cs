/*
 * Lists the types this module contributes. The two Oracle rules, the listener and the IoC
 * registration are always listed; the option page is listed only when the shell's IdeType is not
 * Cmd.
 */
using System;
using System.Collections.Generic;
using Devart.Shell;
using Devart.Shell.Integration.Interfaces;

namespace Devart.SytaTor.ExecutionWarnings.Oracle
{
	public class ExportModule : IExportModule
	{
		public IEnumerable<Type> GetExports()
		{
			yield return typeof(OracleMissingDeleteWhereRule);
			yield return typeof(OracleTruncateTransactionalRule);
			yield return typeof(OracleExecutionWarningsListener);
			yield return typeof(IocModuleRegistration);
			if (ServiceManager.Shell.IdeType != IdeType.Cmd)
			{
				yield return typeof(OracleExecutionWarningsOptionPage);
			}
		}
	}
}

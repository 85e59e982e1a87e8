/*
 * Hands the shell this module's exported types: the IoC registration class and the Oracle option
 * group, as a new array on each call.
 */
using System.Collections.Generic;

using Devart.SytaTor.SqlComplete.Core.Oracle.Features.Common;

using Devart.Shell.Integration.Interfaces;

namespace Devart.SytaTor.SqlComplete.Core.Oracle
{
	public class ExportModule : IExportModule
	{
		public IEnumerable<System.Type> GetExports()
		{
			return new[]
			{
				typeof(IocModuleRegistration),
				typeof(OracleSqlCompleteOptionGroup)
			};
		}
	}
}

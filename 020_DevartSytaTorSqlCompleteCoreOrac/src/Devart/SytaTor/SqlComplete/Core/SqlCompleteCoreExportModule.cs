/*
 * Names SqlCompleteCoreRegistration as the single type this export module exports.
 */
using System;
using System.Collections.Generic;
using Devart.Shell.Integration.Interfaces;

namespace Devart.SytaTor.SqlComplete.Core
{
	internal class SqlCompleteCoreExportModule : IExportModule
	{
		public IEnumerable<Type> GetExports() => new[] { typeof(SqlCompleteCoreRegistration) };
	}
}

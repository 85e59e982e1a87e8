using System;
using System.Collections.Generic;
using Devart.Shell.Integration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Oracle
{
	/// <summary>
	/// The data generator's types the host loads: its services, its document factory and its module.
	/// </summary>
	internal class OracleDataGenerationExportModule : IExportModule
	{
		public IEnumerable<Type> GetExports()
		{
			yield return typeof(OracleDataGenerationRegistration);
			yield return typeof(OracleDataGenerationDocumentFactory);
			yield return typeof(OracleDataGenerationModule);
		}
	}
}

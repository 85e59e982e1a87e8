/*
 * Lists the types this assembly hands to the host: the command-line provider, document verifier,
 * document factory, IoC registration and module, yielded lazily in that order.
 */
using System;
using System.Collections.Generic;
using Devart.Shell.Integration.Interfaces;
using Devart.SytaTor.Documenter.ConsoleMode;
using DocumenterBuilders;

namespace Devart.SytaTor.Documenter.Oracle
{

	public class ExportModule : IExportModule
	{
		public IEnumerable<Type> GetExports()
        {
            yield return typeof(OracleCommandLineProvider);
			yield return typeof(DocumentVerifier);
			yield return typeof(OracleDocumentFactory);
			yield return typeof(IocModuleRegistration);
			yield return typeof(Module);
        }
	}
}

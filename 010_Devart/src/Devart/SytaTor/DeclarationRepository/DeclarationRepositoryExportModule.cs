/*
 * Gives the shell DeclarationRepositoryRegistration as this part's export.
 */
using System;
using System.Collections.Generic;
using Devart.Shell.Integration.Interfaces;

namespace Devart.SytaTor.DeclarationRepository
{
	internal class DeclarationRepositoryExportModule : IExportModule
	{
		public IEnumerable<Type> GetExports() => new[] { typeof(DeclarationRepositoryRegistration) };
	}
}

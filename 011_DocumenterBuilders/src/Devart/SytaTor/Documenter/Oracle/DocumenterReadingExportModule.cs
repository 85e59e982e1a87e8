using System;
using System.Collections.Generic;
using Devart.Shell;
using Devart.Shell.Integration.Interfaces;
using Devart.SytaTor.Repository;
using Devart.SytaTor.Documenter.ConsoleMode;
using Devart.SytaTor.StringTemplate;

namespace Devart.SytaTor.Documenter.Oracle
{
	/// <summary>
	/// What the documenter needs beside Module.cs's registrations: the templates of the readers'
	/// catalog queries, the text cache of the documents' readers and describers, and the console's
	/// error handler, which writes to its output (/document resolves it from the provider's
	/// container with the output; the GUI's documents ask the user through their own).
	/// </summary>
	internal class DocumenterReadingExportModule : IExportModule
	{
		public IEnumerable<Type> GetExports() => new[] { typeof(DocumenterReadingRegistration) };
	}

	[IocRegistration]
	internal class DocumenterReadingRegistration : IIocModuleRegistration
	{
		public void Register(IIocContainerBuilder builder)
		{
			builder.Register<Devart.SytaTor.StringTemplate.StringTemplate, IStringTemplate>();
			builder.RegisterSingletone<TextCache, ITextCache>();
			builder.CreateContainer(Constants.OracleProviderId).Register<ConsoleRepositoryErrorHandler, IRepositoryErrorHandler>();
		}
	}
}

using System;
using System.Collections.Generic;
using Devart.Shell;
using Devart.Shell.Integration.Interfaces;
using Devart.SytaTor.Repository;
using Devart.SytaTor.Documenter.ConsoleMode;
using Devart.SytaTor.StringTemplate;
using DocumenterBuilders;

namespace Devart.SytaTor.Documenter.Oracle
{
	/// <summary>
	/// The documenter's reading of an Oracle server and its document: its readers, the templates
	/// of their catalog queries, the builders of the documentation model, /document.
	/// </summary>
	internal class DocumenterReadingExportModule : IExportModule
	{
		public IEnumerable<Type> GetExports() => new[] { typeof(DocumenterReadingRegistration), typeof(OracleCommandLineProvider) };
	}

	[IocRegistration]
	internal class DocumenterReadingRegistration : IIocModuleRegistration
	{
		public void Register(IIocContainerBuilder builder)
		{
			builder.Register<Devart.SytaTor.StringTemplate.StringTemplate, IStringTemplate>();
			builder.Register<OracleServerReaderProvider, IServerReaderProvider>("DocumenterReaderProvider");
			builder.Register<OracleDocModelDirector, DocModelDirector>();
			builder.Register<ConsoleRepositoryErrorHandler, IRepositoryErrorHandler>();
			builder.RegisterSingletone<OracleDependenciesBuilder, IDependenciesBuilder>();
			builder.RegisterSingletone<OracleHtmlImageProvider, IImageProvider>();
			builder.RegisterSingletone<OracleDocModelUtils, DocModelUtils>();
		}
	}
}

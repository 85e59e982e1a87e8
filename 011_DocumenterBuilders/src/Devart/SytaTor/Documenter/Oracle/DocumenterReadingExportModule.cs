using System;
using System.Collections.Generic;
using Devart.Shell;
using Devart.Shell.Integration.Interfaces;
using Devart.SytaTor.Repository;
using Devart.SytaTor.StringTemplate;
using DocumenterBuilders;

namespace Devart.SytaTor.Documenter.Oracle
{
	/// <summary>
	/// The documenter's reading of an Oracle server: its readers and the templates of their
	/// catalog queries.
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
			builder.Register<OracleServerReaderProvider, IServerReaderProvider>("DocumenterReaderProvider");
		}
	}
}

/*
 * Registers the Oracle documenter with the host. It provides a document factory for .ddoc files, a
 * module bound to the Oracle provider id, and an IoC registration that maps documenter service
 * types to implementations in this assembly. The factory and the module only pass the provider id
 * to their base classes; all other wiring happens in Register.
 */
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.Utils;
using Devart.SytaTor.Repository;
using System;
using System.Runtime.InteropServices;
using Devart.Shell.Integration.Interfaces;
using Devart.SytaTor.Documenter.CommandLineSettingsEditor;
using Devart.SytaTor.Documenter.ConsoleMode;
using Devart.SytaTor.Documenter.Interfaces;
using Devart.SytaTor.Documenter.ViewModel;
using DocumenterBuilders;

namespace DocumenterBuilders
{
	#region Factories
	/// <summary>
	/// These attributes tie the factory to the ddoc extension, to a file-dialog filter text from
	/// DocumenterSR and to the Documenter feature. The DocumentFactory identifier and the Guid use
	/// the same value.
	/// </summary>
	[DocumentFactoryExtension(Extension = "ddoc", Order = 256)]
	[DocumentFactoryFilter(Resource = typeof(DocumenterSR), Name = "DocumenterDocumentFileFilter", Order = 8192, Usage = OracleDocumentFactory.SaveFilterUsage)]
	[DocumentFactory("D710C7F8-D88F-48F7-A8F5-E6442AD14B22", Feature = "Documenter")]
	[Guid("D710C7F8-D88F-48F7-A8F5-E6442AD14B22")]
	internal class OracleDocumentFactory : Devart.SytaTor.Documenter.DocumentFactory
	{
		/// <summary>
		/// Usage value for the filter attribute, cast from 1.
		/// </summary>
		private const FilterUsages SaveFilterUsage = (FilterUsages)1;

		public OracleDocumentFactory() : base(Devart.SytaTor.Constants.OracleProviderId)
		{ }
	}
	#endregion
}

namespace Devart.SytaTor.Documenter.Oracle
{
    /// <summary>
    /// The module identifier is repeated in Guid; the false argument and Feature are passed to the
    /// Module attribute as they are.
    /// </summary>
    [Module("5AD2EC45-9118-49FC-9875-FF30E4EF8004", false, Feature = "Documenter")]
    [Guid("5AD2EC45-9118-49FC-9875-FF30E4EF8004")]
	public class Module : DocumenterModule
	{
		public Module() 
            : base(Devart.SytaTor.Constants.OracleProviderId)
		{ }
	}

	#region IOC
	[IocRegistration]
	internal class IocModuleRegistration : IIocModuleRegistration
	{
		/// <summary>
		/// Each call maps an implementation, the first type argument, to a service type, the
		/// second. The tree builders, description saver and the other helpers listed with
		/// RegisterSingletone go through that method, and the rest through Register.
		/// </summary>
		public void Register(IIocContainerBuilder builder)
		{
			builder.Register<OracleDocModelDirector, DocModelDirector>();

			builder.Register<ViewModelFactory, IViewModelFactory>();
			// This mapping is the only one registered under a name, DocumenterReaderProvider.
			builder.Register<OracleServerReaderProvider, IServerReaderProvider>("DocumenterReaderProvider");

			builder.Register<RepositoryErrorHandler, IRepositoryErrorHandler>();
			builder.RegisterSingletone<OracleDependenciesBuilder, IDependenciesBuilder>();
			builder.RegisterSingletone<DescriptionSaver, IDescriptionSaveController>();
			builder.RegisterSingletone<ConnectionController, IConnectionController>();
			builder.RegisterSingletone<OracleHtmlImageProvider, IImageProvider>();
			builder.RegisterSingletone<DocumentTreeBuilder, IDocumentTreeBuilder>();
			builder.RegisterSingletone<DatabaseTreeBuilder, IDatabaseTreeBuilder>();
			builder.RegisterSingletone<OracleDocModelUtils, DocModelUtils>();

			builder.Register<OracleDocumenterCmdEditorBuilder, DocumenterCmdEditorBuilder>();
			builder.Register<DocumenterCommandLineParameters, DocumenterCommandLineParameters>();
			builder.RegisterSingletone<ModelScriptBuilder, IModelDdlScriptBuilder>();
		}
	}
	#endregion
}

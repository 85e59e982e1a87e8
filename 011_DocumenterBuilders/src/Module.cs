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
	/// The factory GUID must match the Guid attribute so the document factory is found by the same
	/// id.
	/// </summary>
	[DocumentFactoryExtension(Extension = "ddoc", Order = 256)]
	[DocumentFactoryFilter(Resource = typeof(DocumenterSR), Name = "DocumenterDocumentFileFilter", Order = 8192, Usage = OracleDocumentFactory.SaveFilterUsage)]
	[DocumentFactory("D710C7F8-D88F-48F7-A8F5-E6442AD14B22", Feature = "Documenter")]
	[Guid("D710C7F8-D88F-48F7-A8F5-E6442AD14B22")]
	internal class OracleDocumentFactory : Devart.SytaTor.Documenter.DocumentFactory
	{
		private const FilterUsages SaveFilterUsage = (FilterUsages)1;

		public OracleDocumentFactory() : base(Devart.SytaTor.Constants.OracleProviderId)
		{ }
	}
	#endregion
}

namespace Devart.SytaTor.Documenter.Oracle
{
    /// <summary>
    /// The module id appears in both attributes and they must be kept equal.
    /// </summary>
    [Module("5AD2EC45-9118-49FC-9875-FF30E4EF8004", false, Feature = "Documenter")]
    [Guid("5AD2EC45-9118-49FC-9875-FF30E4EF8004")]
	public class Module : DocumenterModule
	{
		public Module() 
            : base(Devart.SytaTor.Constants.OracleProviderId)
		{ }
	}

	/// <summary>
	/// Maps each object kind to the builder that produces its document model; Trigger is served by
	/// ProcedureModelBuilder2.
	/// </summary>
	public class OracleDocModelDirector : DocModelDirector
	{
		public OracleDocModelDirector(IIocContainer container, ITextCache cache)
			: base(container, cache)
		{
			// Unknown kinds go to the generation builder, which takes neither director nor cache.
			Register(DbObjectType.Unknown, new GenerationModelBuilder());
			Register(DbObjectType.Server, new ServerDocumentBuilder(this, cache));
			Register(DbObjectType.Database, new DatabaseModelBuilder(this, cache));
			Register(DbObjectType.User, new UserModelBuilder(cache));
			Register(DbObjectType.DatabaseRole, new DatabaseRoleModelBuilder(cache));
			Register(DbObjectType.Profile, new ProfileModelBuilder(cache));
			Register(DbObjectType.Table, new TableModelBuilder(cache));
			Register(DbObjectType.View, new ViewModelBuilder(cache));
			Register(DbObjectType.Package, new PackageModelBuilder(cache));
			Register(DbObjectType.Procedure, new ProcedureModelBuilder(cache));
			Register(DbObjectType.Function, new FunctionModelBuilder(cache));
			Register(DbObjectType.Trigger, new ProcedureModelBuilder2(cache));
			Register(DbObjectType.CollectionType, new TypeModelBuilder(cache, DbObjectType.CollectionType));
			Register(DbObjectType.ObjectType, new ObjectTypeModelBuilder(cache));
			Register(DbObjectType.UserTableType, new TypeModelBuilder(cache, DbObjectType.UserTableType));
			Register(DbObjectType.Sequence, new SequenceModelBuilder(cache));
			Register(DbObjectType.MaterializedView, new MaterializedViewModelBuilder(cache));
			Register(DbObjectType.MaterializedViewLog, new MaterializedViewModelBuilder2(cache));
			Register(DbObjectType.Synonym, new SynonymModelBuilder(cache));
			Register(DbObjectType.Cluster, new ClusterModelBuilder(cache));
			Register(DbObjectType.DatabaseLink, new DatabaseLinkModelBuilder(cache));
			Register(DbObjectType.XmlSchema, new XmlSchemaModelBuilder(cache));
		}
	}

	#region IOC
	/// <summary>
	/// Singleton services share one instance per container, so they must not keep per-document
	/// state.
	/// </summary>
	[IocRegistration]
	internal class IocModuleRegistration : IIocModuleRegistration
	{
		public void Register(IIocContainerBuilder builder)
		{
			builder.Register<OracleDocModelDirector, DocModelDirector>();

			builder.Register<ViewModelFactory, IViewModelFactory>();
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

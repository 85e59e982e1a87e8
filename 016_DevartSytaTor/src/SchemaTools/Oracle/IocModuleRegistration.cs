/*
 * Binds the Oracle implementations used by schema export, restore, the execute-script wizard and
 * the command-line generators and editor builders to the shared abstractions in the IoC container.
 * Register makes one call per mapping. The first type argument is the concrete class and the
 * second is the service it is resolved as. Two mappings also carry a name key.
 */
using Devart.SytaTor.SchemaTools.Wizards.ViewModels;
using Devart.SytaTor.Wizards;
using Devart.Shell;
using Devart.SytaTor.Interfaces.SchemaTools;
using Devart.SytaTor;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.SchemaTools.Oracle
{
	/// <summary>Represents the IoC module registration class.</summary>
	[IocRegistration]
	internal class IocModuleRegistration : IIocModuleRegistration
	{
		/// <summary>Registers all types in the container.</summary>
		/// <param name="builder">The builder.</param>
		public void Register(IIocContainerBuilder builder)
		{
			// Whatever asks the container for ISchemaExport gets the Oracle export with its
			// foreign-key, permission and session handling.
			builder.Register<OracleSchemaExport, ISchemaExport>();
			// The generic template and generic parameter types are registered here too, not Oracle
			// subclasses.
			builder.Register<SchemaExportTemplate, ISchemaExportTemplate>();
			builder.Register<OracleRestore, IRestore>();
			builder.Register<OracleExecuteScriptWizard, ExecuteScriptWizard>();
			builder.Register<OracleExecuteScriptConnectionViewModel, ExecuteScriptConnectionViewModelBase>();
			// Only this mapping and the next are keyed by name, so resolving them depends on these
			// exact strings.
			builder.Register<OracleExecuteCommandLineGenerator, BaseCommandLineGenerator>("ExecuteCommandLineGenerator");
			builder.Register<ExecuteCommandLineParameters, BaseCommandLineParameters>("ExecuteCommandLineParameters");
			builder.Register<OracleSchemaImportCommandLineGenerator, SchemaImportCommandLineGenerator>();
			builder.Register<OracleSchemaImportCmdEditorBuilder, SchemaImportCmdEditorBuilder>();
			builder.Register<OracleExecuteCmdEditorBuilder, ExecuteCmdEditorBuilder>();
			builder.Register<OracleSchemaImportCmdEditorModel, SchemaImportCmdEditorModel>();
			builder.Register<OracleSchemaExportCmdEditorBuilder, SchemaExportCmdEditorBuilder>();
			builder.Register<OracleSchemaExportCommandLineGenerator, SchemaExportCommandLineGenerator>();
		}
	}
}

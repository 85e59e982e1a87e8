/*
 * Registers the Oracle module's services in a child container keyed by the OracleComparisonService
 * type GUID. Each Register call pairs an implementation, given first, with the service it answers
 * for. Many calls map an Oracle class to a shared base class or interface, and others register a
 * type as itself. Where several implementations share one service, a string name tells them apart,
 * as with the four IOptionGroupController entries and the two ComparisonCmdEditorBuilder entries.
 */
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.CommandLineSettingsEditor;
using Devart.SytaTor.Compare.CommandLineSettingsEditor.Oracle;
using Devart.SytaTor.Compare.Oracle;
using Devart.SytaTor.Compare.UI.DataComparison.Controllers;
using Devart.SytaTor.Compare.UI.Wizards.DatabaseSynchronization;
using Devart.SytaTor.Compare.Wizards;
using Devart.SytaTor.Controls;
using Devart.SytaTor.Resources;
using Devart.SytaTor.Snapshot;
using Devart.SytaTor.UI.Presenters;
using Devart.SytaTor.Utils;
using Devart.SytaTor.VersionControl;
using Devart.SytaTor.VersionControl.Forms;
using Devart.Shell;

namespace Devart.SytaTor.Oracle
{
	[IocRegistration]
	class IocModuleRegistration : IIocModuleRegistration
	{
		public void Register(IIocContainerBuilder parent)
		{
			// Every registration below goes to this child container rather than to parent, so it
			// applies only where this container is used.
			var container = parent.CreateContainer(typeof(OracleComparisonService).GUID);

			container.Register<OracleSnapshotCmdEditorBuilder, SnapshotCmdEditorBuilder>();
			container.Register<SnapshotCmdEditorModel, SnapshotCmdEditorModel>();

			container.Register<OracleDataComparisonWizard, IDataComparisonWizard>();
			container.Register<OracleDataSynchronizationWizard, DatabaseSynchronizationWizard<DataComparisonObject>>();

			container.Register<OracleDataComparisonWizardController, DataComparisonWizardController>();
			container.Register<OracleMappingPageController, DataComparisonMappingPageController>();

			container.Register<OracleDataCompareController, CompareController>();

			// A self-registration makes a concrete type resolvable by its own type.
			container.Register<ConflictCompareController, ConflictCompareController>();

			// The same Oracle control is registered under both the generic comparison-control base
			// and the data-specific base, so either can be requested; schema comparison does the
			// same below.
			container.Register<OracleDataComparisonControl, ComparisonControl<DataComparisonObject>>();
			container.Register<OracleDataComparisonControl, DataComparisonControl>();

			container.Register<DataObjectsViewControl, DataObjectsViewControl>();

			container.Register<OracleCustomColumnMappingForm, DataComparisonCustomColumnMappingForm>();
			container.Register<CustomQueriesMappingForm, CustomQueriesMappingForm>();
			container.Register<MappingOwnersForm, MappingOwnersForm>();
			container.Register<FilterForm, FilterForm>();
			container.Register<CustomQueryEditControl, CustomQueryEditControl>();

			// The names tell apart the four option-group controllers that share
			// IOptionGroupController; a lookup must use the matching name.
			container.Register<OracleDataComparisonOptionGroupController, IOptionGroupController>("DataComparisonOptionGroupController");
			container.Register<OracleDataSynchronizationOptionGroupController, IOptionGroupController>("DataSynchronizationOptionGroupController");

			container.Register<OracleSchemaComparisonOptionGroupController, IOptionGroupController>("SchemaComparisonOptionGroupController");
			container.Register<OracleSchemaSynchronizationOptionGroupController, IOptionGroupController>("SchemaSynchronizationOptionGroupController");

			container.Register<OracleSchemaComparisonWizard, ISchemaComparisonWizard>();
			container.Register<OracleSchemaSynchronizationWizard, SchemaSynchronizationWizard>();

			container.Register<OracleSchemaComparisonControl, ComparisonControl<SchemaComparisonObject>>();
			container.Register<OracleSchemaComparisonControl, SchemaComparisonControl>();

			container.Register<VersionedSnapshotDestinationControl, VersionedSnapshotDestinationControl>();

			container.Register<SchemaComparisonTableMappingPageController, SchemaComparisonTableMappingPageController>();
			container.Register<SchemaComparisonWizardController, SchemaComparisonWizardController>();
			container.Register<SchemaComparisonSettingsStorage, SchemaComparisonSettingsStorage>();

			// Export UI
			container.Register<DataSourceExportForm, IDataSourceExportForm>();
			container.Register<OracleDataSourceExport, DataSourceExport>();
			container.Register<OracleDataSourceExportViewModel, DataSourceExportViewModel>();
			
			//destination form
			container.Register<DatabaseComparisonDestinationForm, DatabaseComparisonDestinationForm>();

			//cmd editor builders
			container.Register<OracleDataComparisonCmdEditorBuilder, ComparisonCmdEditorBuilder>("DataCompare");
			container.Register<OracleSchemaComparisonCmdEditorBuilder, ComparisonCmdEditorBuilder>("SchemaCompare");
			// The Oracle date-time formatter is the value formatter for comparison grids resolved
			// from this container.
			container.Register<OracleDateTimeGridFormatter, CompareGridValueFormatter>();
		}
	}
}

using Devart.Shell;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.Cache;
using Devart.SytaTor.Compare.ConsoleMode;
using Devart.SytaTor.Compare.Data.Synchronization;
using Devart.SytaTor.Compare.MetadataProviders;
using Devart.SytaTor.Compare.Oracle;
using Devart.SytaTor.Compare.Oracle.Data;
using Devart.SytaTor.Compare.Oracle.Data.Synchronization;

namespace Devart.SytaTor.Oracle
{
	/// <summary>
	/// The comparison's engine in the Oracle comparison's container (the one IocModuleRegistration
	/// fills with the screens): the comparisons, the metadata providers of a database and of a
	/// snapshot, the synchronizations and their DML, the option group, the report and command line
	/// services.
	/// </summary>
	[IocRegistration]
	internal class OracleCompareRegistration : IIocModuleRegistration
	{
		public void Register(IIocContainerBuilder parent)
		{
			var container = parent.CreateContainer(typeof(OracleComparisonService).GUID);
			container.Register<OracleComparisonService, IComparisonService>();
			container.Register<OracleSchemaComparison, ISchemaComparison>();
			container.Register<OracleDataComparison, DataComparison>();
			container.Register<CompareProviderSpecifics, CompareProviderSpecifics>();
			container.Register<OracleDatabaseMetadataProvider, DatabaseMetadataProvider>();
			container.Register<OracleSnapshotMetadataProvider, SnapshotMetadataProvider>();
			container.Register<DataSerializer, IDataSerializer>();
			container.Register<OracleSchemaSynchronization, DatabaseSynchronization<SchemaComparisonObject>>();
			container.Register<OracleDataSynchronization, DatabaseSynchronization<DataComparisonObject>>();
			container.Register<OracleDmlGenerator, IDmlGenerator>();
			container.Register<OracleSchemaComparisonOptionGroup, ISchemaComparisonOptionGroup>();
			container.Register<ComparisonReportFormatHelper, ComparisonReportFormatHelper>();
			container.Register<CompareCommandLineGenerator, CompareCommandLineGenerator>();
		}
	}
}

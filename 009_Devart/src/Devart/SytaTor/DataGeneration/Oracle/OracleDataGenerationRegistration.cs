using Devart.Shell;
using Devart.Shell.Controls;
using Devart.SytaTor.DataGeneration.GeneralGenerator;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Oracle.Generators.Common;
using Devart.SytaTor.DataGeneration.Oracle.Options;
using Devart.SytaTor.DataGeneration.Oracle.UI;
using Devart.SytaTor.DataGeneration.UI;
using Devart.SytaTor.UI.Interfaces;
using Devart.SytaTor.UI.Presenters;

namespace Devart.SytaTor.DataGeneration.Oracle
{
	/// <summary>
	/// The data generator's services in the Oracle container: the engine's Oracle parts (which
	/// generator serves which column, the column types, the values' conversion, the documents'
	/// conversion, the unique values' cache), the tables' reader, the wizards and their helpers.
	/// </summary>
	[IocRegistration(Feature = "DataGenerator")]
	internal class OracleDataGenerationRegistration : IIocModuleRegistration
	{
		public void Register(IIocContainerBuilder builder)
		{
			IIocContainerBuilder oracle = builder.CreateContainer(Constants.OracleProviderId);
			oracle.Register<OracleDgRegistrator, DgRegistrator>();
			oracle.Register<OracleDgColumnTypeHelper, IDgColumnTypeHelper>();
			oracle.Register<DatabaseValueConverter, IDgDatabaseValueConverter>();
			oracle.Register<OracleDocumentConverter, DgDocumentConverter>();
			oracle.Register<OracleCacheDataSource, CacheDataSource>();
			oracle.Register<OracleDatabaseCacheRepository, DatabaseCacheRepository>();
			oracle.Register<OracleDataSynchronizationOptions, DgDataSynchronizationOptions>();
			oracle.Register<OracleDgMetadataProvider, IDgMetadataProvider>();
			oracle.Register<OraclePropertiesWizard, PropertiesWizard>();
			oracle.Register<OracleDataPopulationWizard, DataPopulationWizard>();
			oracle.Register<DatabaseDestinationPresenter, IDatabaseDestinationPresenter>("DataGenerationDatabaseDestinationPresenter");
			oracle.Register<DgUiHelper, IDgUiHelper>();
			oracle.Register<OracleFileSystemBrowserProvider, IFileSystemBrowserProvider>();
		}
	}
}

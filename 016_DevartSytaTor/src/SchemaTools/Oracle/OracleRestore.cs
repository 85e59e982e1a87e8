using Devart.Shell;
using Devart.SytaTor.Interfaces.SchemaTools;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.SchemaTools.Oracle
{
	/// <summary>
	/// Runs the script in the schema through the provider's script executor; the wizard has already
	/// warned of what it runs in, so the execution listeners' warnings are not asked again.
	/// </summary>
	internal class OracleRestore : IRestore
	{
		private ISqlExecutor executor;

		public void Restore(IDataConnectionSupport connectionSupport, string database, string script, IErrorProvider errorProvider)
		{
			using (executor = ServiceManager.GetContainer(Constants.OracleProviderId).Resolve<ISqlExecutor>())
			{
				executor.Name = executor.Moniker = OracleSR.CommandLineRestoreMoniker;
				executor.ConnectionSupport = connectionSupport;
				executor.Database = database;
				executor.Sql = script;
				executor.ErrorProvider = errorProvider;
				executor.IgnoreExecutionWarnings = true;
				executor.Start(true);
			}
		}

		public void Cancel()
		{
			executor?.Cancel();
		}
	}
}

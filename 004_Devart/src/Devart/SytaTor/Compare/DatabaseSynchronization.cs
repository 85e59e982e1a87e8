using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Devart.Shell;
using Devart.SytaTor.Compare.MetadataProviders;
using Devart.SytaTor.Data;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Makes the other side of a comparison like the one it is synchronized from: BuildScript writes
	/// the script of the included objects that are not equal; Execute runs its statements on the
	/// side that changes (the target, or the source when SourceToTargetDirection is off), through
	/// that side's connection, stopping at the first error.
	/// </summary>
	public abstract class DatabaseSynchronization<T> where T : IComparisonObject
	{
		protected DatabaseSynchronization(IStorageComparison comparison, IIocContainer container)
		{
			Comparison = comparison;
			Container = container;
		}

		public IIocContainer Container { get; }

		public IStorageComparison Comparison { get; }

		/// <summary>
		/// The synchronization's options; the comparison's options are its ComparisonOptions.
		/// </summary>
		public DatabaseSynchronizationOptionGroup Options { get; set; }

		public IMetadataProvider SourceProvider => Comparison.SourceProvider;

		public IMetadataProvider TargetProvider => Comparison.TargetProvider;

		public bool SourceToTargetDirection { get; set; } = true;

		/// <summary>
		/// The side the script changes.
		/// </summary>
		public IMetadataProvider DestinationProvider => SourceToTargetDirection ? TargetProvider : SourceProvider;

		/// <summary>
		/// The script file used when the options name none.
		/// </summary>
		public string DefaultSynchronizationFilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), CompareSR.DefaultSynchronizationFileName);

		/// <summary>
		/// The included objects that differ, in the comparison's order.
		/// </summary>
		public virtual IList<T> GetIncludedObjects()
		{
			if (Comparison.Result == null)
			{
				return new List<T>();
			}
			return Comparison.Result.ComparisonObjects.OfType<T>().Where(o => o.Include && o.State != ComparisonState.Equal).ToList();
		}

		public string BuildScript()
		{
			var script = new StringBuilder();
			WriteScript(script);
			return script.ToString();
		}

		public void Execute()
		{
			var provider = DestinationProvider as DatabaseMetadataProvider;
			if (provider == null)
			{
				throw new InvalidOperationException(CompareSR.Synchronization_DestinationNotDatabase);
			}
			IDataConnectionSupport connectionSupport = provider.ConnectionSupport;
			if (!connectionSupport.IsOpen)
			{
				connectionSupport.Open();
			}
			IDbConnectionExtension connection = connectionSupport.LockConnection(new LockConnectionContext().SetDatabase(connectionSupport));
			try
			{
				ExecuteCommands(connectionSupport, connection);
			}
			finally
			{
				connectionSupport.UnlockConnection(connection);
			}
		}

		/// <summary>
		/// Runs the commands one by one; the base runs the script's statements.
		/// </summary>
		protected virtual void ExecuteCommands(IDataConnectionSupport connectionSupport, IDbConnectionExtension connection)
		{
			foreach (SqlStatement statement in SqlScriptSplitter.Split(BuildScript()))
			{
				ExecuteCommand(connectionSupport, connection, null, statement.Text, null);
			}
		}

		protected void ExecuteCommand(IDataConnectionSupport connectionSupport, IDbConnectionExtension connection, IDbTransaction transaction, string sql, IList<object> parameters)
		{
			using (IDbCommandExtension command = connectionSupport.CreateCommand(sql))
			{
				command.Connection = connection;
				command.Transaction = transaction;
				for (int i = 0; parameters != null && i < parameters.Count; i++)
				{
					IDbDataParameter parameter = command.CreateParameter();
					parameter.ParameterName = "p" + i;
					parameter.Value = parameters[i] ?? DBNull.Value;
					command.Parameters.Add(parameter);
				}
				try
				{
					command.ExecuteNonQuery();
				}
				catch (Exception e)
				{
					if (!IsWarning(e))
					{
						throw;
					}
				}
			}
		}

		/// <summary>
		/// Whether a statement's error lets the run go on.
		/// </summary>
		protected virtual bool IsWarning(Exception exception)
		{
			return false;
		}

		protected abstract void WriteScript(StringBuilder script);

		/// <summary>
		/// The option's value, or its type's default when there are no options or no such option.
		/// </summary>
		protected TValue GetOption<TValue>(string name)
		{
			return Options != null && Options.IsOptionSupported(name) && Options.GetValue(name) is TValue value ? value : default(TValue);
		}
	}
}

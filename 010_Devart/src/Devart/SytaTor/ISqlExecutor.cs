using System;
using System.Data;
using System.Threading;
using Devart.Shell;
using Devart.SytaTor.Data;

namespace Devart.SytaTor
{
	/// <summary>
	/// Work that Start runs on the caller's thread (wait) or on a worker thread; Cancel stops it.
	/// </summary>
	public interface IAsyncOperation
	{
		void Start(bool wait);

		void Cancel();

		/// <summary>
		/// Set once Cancel was called; the work checks it between its steps.
		/// </summary>
		bool CancelRequested { get; }
	}

	public interface IAsyncSqlOperation : IAsyncOperation
	{
		/// <summary>
		/// The document (file) the SQL comes from, as its errors name it.
		/// </summary>
		string Moniker { get; set; }

		/// <summary>
		/// Takes each statement's result message and error (the error's source is the statement's
		/// TextSpan); without one, an error is thrown out of Start.
		/// </summary>
		IErrorProvider ErrorProvider { get; set; }
	}

	/// <summary>
	/// Runs Sql, a script, on ConnectionSupport (resolved from the provider's container).
	/// </summary>
	public interface ISqlExecutor : IAsyncSqlOperation, IDisposable
	{
		string Name { get; set; }

		string Sql { get; set; }

		IDataConnectionSupport ConnectionSupport { get; set; }

		/// <summary>
		/// A server connection the caller has locked: the script runs on it, in its database, and
		/// it is left locked. Null: the executor locks one of ConnectionSupport's for the run.
		/// </summary>
		IDbConnectionExtension ExternalConnection { get; set; }

		/// <summary>
		/// Whether the commands bind the parameters their text names and they lack (as NULL).
		/// </summary>
		bool ParameterCheck { get; set; }

		/// <summary>
		/// The database (schema) the script runs in; the connection's when null.
		/// </summary>
		string Database { get; set; }


		/// <summary>
		/// Unless set, Start first has the provider's execution listeners check the script: a
		/// warning (ExecutionWarningException) is thrown out of Start and nothing runs.
		/// </summary>
		bool IgnoreExecutionWarnings { get; set; }

		/// <summary>
		/// Whether the errors are shown to the user besides the error provider's list.
		/// </summary>
		bool ShowErrorMessages { get; set; }

		/// <summary>
		/// Which of the statements' results the error provider gets.
		/// </summary>
		OutputLevel OutputLevel { get; set; }

		bool IsRunning { get; }

		/// <summary>
		/// The last statement's times.
		/// </summary>
		ISqlExecutionTiming ExecutionTiming { get; }

		/// <summary>
		/// A statement returned rows: the handler may fetch them itself (FetchingHandled); else
		/// the executor fills the table.
		/// </summary>
		event EventHandler<DataTableOpenedEventArgs> AfterDataTableOpened;
	}

	[Flags]
	public enum OutputLevel
	{
		Messages = 1,
		Warnings = 2,
		Errors = 4,
		All = Messages | Warnings | Errors
	}

	public enum TimingMode
	{
		Client
	}

	/// <summary>
	/// In seconds: ExecuteTime until the statement's reader opened, FetchTime from then until
	/// FinishTiming (called by the executor after the fetch, if the handler didn't).
	/// </summary>
	public interface ISqlExecutionTiming
	{
		double ExecuteTime { get; }

		double FetchTime { get; }

		void FinishTiming(TimingMode mode);
	}

	public class DataTableOpenedEventArgs : EventArgs
	{
		public DataTableOpenedEventArgs(SqlDataTable table)
		{
			Table = table;
		}

		public SqlDataTable Table { get; }

		public bool FetchingHandled { get; set; }
	}

	/// <summary>
	/// A statement's rows, fetched from its reader by Fill (each row raises RowFetched) until the
	/// reader ends, CancelFetch is called or the run is cancelled.
	/// </summary>
	public class SqlDataTable : DataTable
	{
		private readonly IDataReader _reader;
		private readonly CancellationToken _cancellation;
		private bool _fetchCancelled;

		internal SqlDataTable(IDataReader reader, CancellationToken cancellation)
		{
			_reader = reader;
			_cancellation = cancellation;
			for (int i = 0; i < reader.FieldCount; i++)
			{
				string name = reader.GetName(i);
				for (int n = 1; Columns.Contains(name); n++)
					name = reader.GetName(i) + "_" + n;
				Columns.Add(name, typeof(object));
			}
		}

		public bool IsFetchFinished { get; private set; }

		public SqlDataTableInfo GetInfo() => new SqlDataTableInfo(_reader);

		public event EventHandler RowFetched;

		public void Fill()
		{
			var values = new object[_reader.FieldCount];
			while (!_fetchCancelled && !_cancellation.IsCancellationRequested && _reader.Read())
			{
				_reader.GetValues(values);
				Rows.Add(values);
				RowFetched?.Invoke(this, EventArgs.Empty);
			}
			IsFetchFinished = true;
		}

		public void CancelFetch()
		{
			_fetchCancelled = true;
		}
	}

	/// <summary>
	/// What a SqlDataTable reads from: the statement's reader, positioned at the next row to fetch.
	/// </summary>
	public class SqlDataTableInfo
	{
		public SqlDataTableInfo(IDataReader dataReader)
		{
			DataReader = dataReader;
		}

		public IDataReader DataReader { get; }
	}
}

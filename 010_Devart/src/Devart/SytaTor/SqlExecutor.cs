/*
 * Runs a script statement by statement and reports each outcome through ErrorProvider. Start
 * checks execution warnings, resets cancellation and calls Run, either on the calling thread or on
 * the thread pool. Run obtains a connection, splits the script and feeds the statements to Execute
 * until one returns false, then releases the connection. Execute times each statement with
 * SqlExecutionTiming, raises AfterDataTableOpened for result sets, and turns cancellations and
 * database errors into reports. Cancel may come from another thread and acts on both the token and
 * the running command.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Threading;
using Devart.Shell;
using Devart.SytaTor.Data;
using Devart.SytaTor.ExecutionListener.ExecutionWarnings;

namespace Devart.SytaTor
{
	/// <summary>
	/// Runs a script's statements (SqlScriptSplitter) one by one on a connection locked for the
	/// run, once the execution listeners have let the script through. Each statement's rows come through AfterDataTableOpened; its result (rows fetched or
	/// affected, with the time) goes to ErrorProvider as a message. A statement's error ends the
	/// run. Cancel ends the running statement and the run.
	/// </summary>
	public class SqlExecutor : ISqlExecutor
	{
		private readonly SqlExecutionTiming _timing = new SqlExecutionTiming();
		/// <summary>
		/// Replaced on each Start, so a Cancel issued before Start only affects the previous run's
		/// source.
		/// </summary>
		private CancellationTokenSource _cancellation = new CancellationTokenSource();
		/// <summary>
		/// The command currently executing, kept so Cancel can interrupt it; Execute clears it when
		/// the statement ends.
		/// </summary>
		private IDbCommand _command;

		public string Name { get; set; }

		public string Moniker { get; set; }

		public string Sql { get; set; }

		public IDataConnectionSupport ConnectionSupport { get; set; }

		public IDbConnectionExtension ExternalConnection { get; set; }

		public bool ParameterCheck { get; set; }

		public string Database { get; set; }

		public IErrorProvider ErrorProvider { get; set; }

		public bool IgnoreExecutionWarnings { get; set; }

		public bool ShowErrorMessages { get; set; } = true;

		public OutputLevel OutputLevel { get; set; } = OutputLevel.All;

		public bool IsRunning { get; private set; }

		public ISqlExecutionTiming ExecutionTiming => _timing;

		public event EventHandler<DataTableOpenedEventArgs> AfterDataTableOpened;

		public void Start(bool wait)
		{
			// The warnings check runs on the calling thread before IsRunning is set, even for
			// background runs.
			if (!IgnoreExecutionWarnings)
				ExecutionWarningsListener.BeforeExecute(ConnectionSupport.Provider, Sql);
			_cancellation = new CancellationTokenSource();
			IsRunning = true;
			// With wait, exceptions from Run reach the caller; in the background they go to
			// ServiceManager.HandleException instead.
			if (wait)
			{
				Run();
				return;
			}
			ThreadPool.QueueUserWorkItem(state =>
			{
				try
				{
					Run();
				}
				catch (Exception e)
				{
					ServiceManager.HandleException(this, e);
				}
			});
		}

		public void Cancel()
		{
			_cancellation.Cancel();
			_command?.Cancel();
		}

		public bool CancelRequested => _cancellation.IsCancellationRequested;

		public void Dispose()
		{
			// Disposing a running executor cancels it but does not wait for the run to end.
			if (IsRunning)
				Cancel();
		}

		private void Run()
		{
			try
			{
				IDbConnectionExtension connection = ExternalConnection;
				// Without an external connection, one is locked from the provider, set up through
				// LockConnectionContext with Database, or with the connection support when
				// Database is null.
				if (connection == null)
				{
					var context = ServiceManager.GetContainer(ConnectionSupport.Provider).Resolve<LockConnectionContext>();
					connection = ConnectionSupport.LockConnection(Database == null ? context.SetDatabase(ConnectionSupport) : context.SetDatabase(Database));
				}
				try
				{
					foreach (SqlStatement statement in SqlScriptSplitter.Split(Sql))
					{
						if (!Execute(connection, statement))
							break;
					}
				}
				finally
				{
					// Only a connection locked above is unlocked; an external one stays with its
					// owner. This test repeats the one above, so ExternalConnection must not
					// change during a run.
					if (ExternalConnection == null)
						ConnectionSupport.UnlockConnection(connection);
				}
			}
			finally
			{
				// IsRunning is cleared even when locking, splitting or executing throws.
				IsRunning = false;
			}
		}

		/// <summary>
		/// False when the run ends here: on an error or a cancel.
		/// </summary>
		private bool Execute(IDbConnectionExtension connection, SqlStatement statement)
		{
			// Reports point at the statement's lines, from its first line to its last.
			var span = new TextSpan(statement.Line, statement.EndLine);
			try
			{
				using (IDbCommandExtension command = ConnectionSupport.CreateCommand(statement.Text))
				{
					command.Connection = connection;
					command.ParameterCheck = ParameterCheck;
					// _command is set before the token check: a Cancel arriving earlier is caught
					// by the check, and one arriving later cancels the command itself.
					_command = command;
					_cancellation.Token.ThrowIfCancellationRequested();
					_timing.Start();
					using (IDataReader reader = command.ExecuteReader())
					{
						_timing.Opened();
						// No columns means no result set; RecordsAffected can be −1 for such
						// statements, so Math.Max shows 0 instead.
						if (reader.FieldCount == 0)
						{
							_timing.FinishTiming(TimingMode.Client);
							Report(ErrorCategory.Message, string.Format(SR.RowsAffected, Math.Max(reader.RecordsAffected, 0), _timing.ExecuteTime), span);
							return true;
						}
						var args = new DataTableOpenedEventArgs(new SqlDataTable(reader, _cancellation.Token));
						AfterDataTableOpened?.Invoke(this, args);
						// A subscriber that sets FetchingHandled takes over fetching; otherwise
						// all rows are filled here, and the table holds the token so Cancel can
						// stop the fill.
						if (!args.FetchingHandled)
							args.Table.Fill();
						_timing.FinishTiming(TimingMode.Client);
						// A cancel during the fill ends the run as cancelled, without a
						// rows-fetched report.
						_cancellation.Token.ThrowIfCancellationRequested();
						Report(ErrorCategory.Message, string.Format(SR.RowsFetched, args.Table.Rows.Count, _timing.ExecuteTime + _timing.FetchTime), span);
						return true;
					}
				}
			}
			catch (Exception e) when (_cancellation.IsCancellationRequested && (e is OperationCanceledException || e is DbException))
			{
				// Once cancellation is requested, both OperationCanceledException and a
				// DbException from the interrupted command count as cancellation and become a
				// warning.
				Report(ErrorCategory.Warning, SR.ExecutionCancelled, span);
				return false;
			}
			catch (DbException e) when (ErrorProvider != null)
			{
				// Database errors become reports only when an ErrorProvider exists; otherwise the
				// exception leaves Execute and Run.
				Report(ErrorCategory.Error, e.Message, span);
				return false;
			}
			finally
			{
				// Clears the command so that a later Cancel does not reach a disposed one.
				_command = null;
			}
		}

		private void Report(ErrorCategory category, string message, TextSpan span)
		{
			// Maps the category to its output flag (Message to Messages, Warning to Warnings,
			// anything else to Errors); the report goes out only if OutputLevel has that flag set.
			OutputLevel level = category == ErrorCategory.Message ? OutputLevel.Messages : category == ErrorCategory.Warning ? OutputLevel.Warnings : OutputLevel.Errors;
			if ((OutputLevel & level) != 0)
			{
				ErrorProvider?.AddError(category, message, null, span);
			}
		}

		private class SqlExecutionTiming : ISqlExecutionTiming
		{
			private readonly Stopwatch _watch = new Stopwatch();

			public double ExecuteTime { get; private set; }

			public double FetchTime { get; private set; }

			public void Start()
			{
				// Both times are reset at the start of each statement.
				ExecuteTime = FetchTime = 0;
				_watch.Restart();
			}

			public void Opened()
			{
				// ExecuteTime runs from Start until the reader opens; the watch then restarts, so
				// FetchTime measures from the opening to FinishTiming.
				ExecuteTime = _watch.Elapsed.TotalSeconds;
				_watch.Restart();
			}

			public void FinishTiming(TimingMode mode)
			{
				// A second call keeps the first FetchTime, because the watch is already stopped.
				if (!_watch.IsRunning)
					return;
				_watch.Stop();
				FetchTime = _watch.Elapsed.TotalSeconds;
			}
		}
	}
}

/*
 * Runs four operations over one shared CompileContext: checking whether execution is allowed,
 * compiling objects, generating a script and executing statements. Each public method builds an
 * OperationProgress tagged with its operation type and reports Started. It then runs the matching
 * operation object with the caller's cancellation token. After that it reports Completed, or
 * reports Failed with the exception and rethrows it. Progress reaches a reporter only when
 * ProgressReporter is set. The reporter and error provider are stored in the context, so
 * operations created later read them from there.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using DevExpress.Utils;
using Devart.Shell;

namespace Devart.SytaTor.CompileManager.Oracle
{
	internal class CompileObjectManager
	{
		private CompileContext context;

		public CompileObjectCollection Objects
		{
			get
			{
				return context.Objects;
			}
		}

		public IConnectionInfo ConnectionInfo
		{
			get
			{
				return context.ConnectionInfo;
			}
		}

		public ProgressReporter ProgressReporter
		{
			get
			{
				return context.ProgressReporter;
			}
			set
			{
				context.ProgressReporter = value;
			}
		}

		public IErrorProvider ErrorProvider
		{
			get
			{
				return context.ErrorProvider;
			}
			set
			{
				context.ErrorProvider = value;
			}
		}

		public CompileObjectManager(IConnectionInfo connectionInfo)
		{
			// The collection is created here, so Objects is usable right after construction. The
			// connection info is stored exactly as passed in.
			context = new CompileContext
			{
				Objects = new CompileObjectCollection(),
				ConnectionInfo = connectionInfo
			};
		}

		public void CheckExecuteAllowed(CancellationToken cancel)
		{
			OperationProgress progress = new OperationProgress();
			progress.Operation = OperationType.CheckExcecuteAlows;
			OnStarted(progress);
			try
			{
				CheckExecuteAllowedOperation operation = new CheckExecuteAllowedOperation(context);
				operation.Execute(cancel);
			}
			catch (Exception ex)
			{
				OnFailed(progress, ex);
				throw ex;
			}
			// This is reached only when Execute returned without throwing, so a run that throws
			// never reports Completed.
			OnCompleted(progress);
		}

		public void Compile(IList<CompileObject> list, CancellationToken cancel)
		{
			OperationProgress progress = new OperationProgress();
			progress.Operation = OperationType.Compile;
			OnStarted(progress);
			try
			{
				CompileOperation operation = new CompileOperation(context, list);
				operation.Execute(cancel);
			}
			catch (Exception ex)
			{
				OnFailed(progress, ex);
				throw ex;
			}
			OnCompleted(progress);
		}

		public string GenerateScript(IList<CompileObject> list, CancellationToken cancel)
		{
			OperationProgress progress = new OperationProgress();
			progress.Operation = OperationType.GenerateScript;
			string result = string.Empty;
			OnStarted(progress);
			try
			{
				GenerateScriptOperation operation = new GenerateScriptOperation(context, list);
				operation.Execute(cancel);
				// The script is read only after Execute returns. If Execute throws, the method
				// returns nothing because the exception propagates.
				result = operation.Script;
			}
			catch (Exception ex)
			{
				OnFailed(progress, ex);
				throw ex;
			}
			OnCompleted(progress);
			return result;
		}

		public void ExecuteStatements(string script, CancellationToken cancel)
		{
			OperationProgress progress = new OperationProgress();
			progress.Operation = OperationType.ExecuteStatements;
			OnStarted(progress);
			try
			{
				ExecuteStatementsOperation operation = new ExecuteStatementsOperation(context, script);
				operation.Execute(cancel);
			}
			catch (Exception ex)
			{
				OnFailed(progress, ex);
				throw ex;
			}
			OnCompleted(progress);
		}

		private void OnStarted(OperationProgress progress)
		{
			progress.State = OperationState.Started;
			Notify(progress);
		}

		private void OnFailed(OperationProgress progress, Exception error)
		{
			progress.State = OperationState.Failed;
			progress.Error = error;
			Notify(progress);
		}

		private void OnCompleted(OperationProgress progress)
		{
			progress.State = OperationState.Completed;
			Notify(progress);
		}

		/// <summary>
		/// The same progress object is passed for the Started report and again for the Failed or
		/// Completed report, so a reporter that keeps the reference will see its State change.
		/// </summary>
		private void Notify(OperationProgress progress)
		{
			if (context.ProgressReporter != null)
			{
				context.ProgressReporter.Report(progress);
			}
		}
	}
}

/*
 * Drives the compile view. It keeps two DataTables bound to the view: invalid objects with check,
 * result and exception columns, and valid objects without them. Search, compile, export and script
 * generation each run as the single background task allowed at a time, through RunBackgroundTask.
 * Continuations are scheduled on the synchronization context that is current when the task starts,
 * so operations have to start on a thread that has one. CreateCompileManager must run before
 * anything that uses Manager, which verifies the model is not null. The model reports per-object
 * progress through HandleState, which updates the matching row synchronously on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using Devart.ComponentModel;
using Devart.SytaTor;
using Devart.SytaTor.Oracle;
using Devart.Shell;
using Devart.SytaTor.CompileManager;
using Devart.SytaTor.CompileManager.Oracle;
using Devart.Shell.Common.Utils;

namespace Devart.SytaTor.CompileManager.Oracle
{
	internal class CompileManagerViewModel : ICompileManagerStateHandler
	{
		/// <summary>
		/// Lists the same type strings that GetImageIndex and GetTypeCaption switch on.
		/// </summary>
		public static string[] CompileObjectTypes = new[] { "FUNCTION", "PROCEDURE", "TRIGGER", "PACKAGE", "PACKAGE BODY", "ARRAY TYPE", "TABLE TYPE", "OBJECT TYPE", "TYPE BODY" };
		private CompileManagerModel compileManager;
		private CompileManagerControl compileManagerView;
		private Task backgroundTask;
		private CancellationTokenSource tokenSource;
		private DataTable invalidObjectsTable = new DataTable("dtActionRequired");
		private DataTable validObjectsTable = new DataTable("dtNoActionRequired");

		/// <summary>
		/// Keys are DataTable column names and values are the captions shown for them. "IndexType"
		/// holds the object's status, as set in FillDataTable.
		/// </summary>
		private Dictionary<string, string> columnNameOldAndNew = new Dictionary<string, string>
		{
			{"Checked", OracleCompileManagerSR.ColumnChecked},
			{"Type", OracleCompileManagerSR.ColumnType},
			{"Name", OracleCompileManagerSR.ColumnName},
			{"Owner", OracleCompileManagerSR.ColumnOwner},
			{"IndexType", OracleCompileManagerSR.ColumnCompiled},
			{"Result", OracleCompileManagerSR.ColumnResult}
		};

		public CompileManagerViewModel(CompileManagerControl view)
		{
			Argument.VerifyNotNull(view, nameof(view));
			compileManagerView = view;
			// InitializeTables binds the tables to compileManagerView, so the view must be
			// assigned first.
			InitializeTables();
		}

		/// <summary>
		/// Only reflects the last started task; continuations can still be pending after it
		/// completes.
		/// </summary>
		public bool IsBusy => backgroundTask != null && !backgroundTask.IsCompleted;

		public int CompilingInvalidObjectsCount => invalidObjectsTable.Rows.Count;

		public int CompilingValidObjectsCount => validObjectsTable.Rows.Count;

		/// <summary>
		/// Counts only the checked rows of the invalid table.
		/// </summary>
		public int AllCount => GetCheckedObjects().Count;

		public CompileManagerLink CurrentLink => Manager.GetLink();

		private CompileManagerModel Manager
		{
			get
			{
				Argument.VerifyNotNull(compileManager, "manager");
				return compileManager;
			}
		}

		public void CreateCompileManager(CompileManagerLink val, IErrorProvider errorProvider)
		{
			Argument.VerifyNotNull(val, "link");

			// This only requests cancellation; a running task is not awaited before the model is
			// replaced.
			CancelBackgroundTask();
			if (compileManager != null)
			{
				// RemoveErrors reads the old model's document, so it must run before that model is
				// disposed.
				RemoveErrors();
				ObjectExtensions.TryDispose(compileManager);
			}
			compileManager = new CompileManagerModel(val);
			compileManager.SetStateHandler(this);
			compileManager.SetDocument(errorProvider);
		}

		public void NavigateToEditor(CompileObject obj)
		{
			if (compileManagerView == null || compileManagerView.IsDisposed)
			{
				return;
			}
			// Only the invalid table is searched, and a match requires the same instance.
			for (int i = 0; i < invalidObjectsTable.Rows.Count; i++)
			{
				// Matches by reference, so only the same CompileObject instance selects a row.
				if (invalidObjectsTable.Rows[i]["CompileObjectInstance"] == (object)obj)
				{
					compileManagerView.SelectInvalidObject(i);
					break;
				}
			}
		}

		public void Refresh()
		{
			RemoveErrors();
			// SearchCompleted fills the tables only if the search succeeded. SearchFinished
			// notifies the view in every case.
			RunBackgroundTask(Search, SearchCompleted, SearchFinished);
		}

		public void CheckAllInvalid(bool check)
		{
			foreach (DataRow row in invalidObjectsTable.Rows)
			{
				row["Checked"] = check;
			}
		}

		public void ExportToFile()
		{
			// The dialog runs before the task starts. If the user cancels it,
			// OperationCanceledException is thrown from here and no task starts.
			string fileName = SelectExportFileName();
			RunBackgroundTask(() =>
			{
				ValidateLicense();
				Manager.Export(fileName, tokenSource.Token);
			});
		}

		public void Compile()
		{
			// Takes the checked objects before the task starts, so toggling check boxes during
			// compilation does not change the set.
			var selectedObjects = GetCheckedObjects();

			RemoveErrors();
			foreach (DataRow row in invalidObjectsTable.Rows)
			{
				// Example: with three rows and two checked, the two become Pending and the third
				// Ready, and every old Exception is cleared.
				row["Result"] = selectedObjects.Contains((CompileObject)row["CompileObjectInstance"]) ? OperationStatus.Pending : OperationStatus.Ready;
				row["Exception"] = null;
			}
			RunBackgroundTask(() =>
			{
				ValidateLicense();
				Manager.Compile(selectedObjects, tokenSource.Token);
			}, null, t => NotifyCompileFinished());
		}

		public void OpenInEditor()
		{
			var selectedObjects = GetCheckedObjects();
			string query = string.Empty;
			RunBackgroundTask(() =>
			{
				ValidateLicense();
				// The closure captures query, and the completion handler reads it on the UI thread
				// only after the task ran to completion.
				query = Manager.GenerateScript(selectedObjects, tokenSource.Token);
			}, t =>
			{
				IocContainerExtentions.Resolve<IOpenDocumentProvider>(ServiceManager.Container[Manager.GetLink().Provider])
					.OpenSqlDocumentAsync(query, Manager.GetLink().DataConnection.DataConnectionModel, null);
			});
		}

		public void CopyToClipboard()
		{
			var selectedObjects = GetCheckedObjects();
			string query = string.Empty;
			RunBackgroundTask(() =>
			{
				ValidateLicense();
				query = Manager.GenerateScript(selectedObjects, tokenSource.Token);
			}, t =>
			{
				ClipboardUtils.SetDataToClipboard(query, DataFormats.Text);
			});
		}

		public void CancelBackgroundTask()
		{
			if (IsBusy)
			{
				// Cancelling the token also skips the completion and fault continuations. Stopping
				// the work itself depends on the model observing the token.
				tokenSource.Cancel();
			}
		}

		public void ClearTables()
		{
			invalidObjectsTable.Clear();
			validObjectsTable.Clear();
		}

		public CompileObject GetCompileObject(bool invalidTable, int index)
		{
			// The index is a row index into the chosen table.
			return (CompileObject)(invalidTable?invalidObjectsTable:validObjectsTable).Rows[index]["CompileObjectInstance"];
		}

		public static int GetImageIndex(string type, bool hovered)
		{
			string imageName;
			switch(type)
			{
				case "FUNCTION":
					imageName = "Function";
					break;
				case "PROCEDURE":
					imageName = "Procedure";
					break;
				case "TRIGGER":
					imageName = "Trigger";
					break;
				case "PACKAGE":
					imageName = "Package";
					break;
				case "PACKAGE BODY":
					imageName = "PackageBody";
					break;
				case "ARRAY TYPE":
					imageName = "ArrayType";
					break;
				case "TABLE TYPE":
					imageName = "TableType";
					break;
				case "OBJECT TYPE":
					imageName = "ObjectType";
					break;
				case "TYPE BODY":
					imageName = "TypeBody";
					break;
				default:
					// An unlisted type throws an ArgumentException carrying the type string.
					throw new ArgumentException(type);
			}
			return ServiceManager.Images.GetImageIndex(SytaTorUtils.GetImageByType(imageName), hovered ?45 : -1);
		}

		public static string GetTypeCaption(string type)
		{
			switch(type)
			{
				case "FUNCTION":
					return Devart.Shell.GlossaryRes.Functions;
				case "PROCEDURE":
					return Devart.Shell.GlossaryRes.Procedures;
				case "TRIGGER":
					return Devart.Shell.GlossaryRes.Triggers;
				case "PACKAGE":
					return Devart.Shell.GlossaryRes.Packages;
				case "PACKAGE BODY":
					return Devart.Shell.GlossaryRes.PackageBodies;
				case "ARRAY TYPE":
					return Devart.Shell.GlossaryRes.ArrayTypes;
				case "TABLE TYPE":
					return Devart.Shell.GlossaryRes.TableTypes;
				case "OBJECT TYPE":
					return Devart.Shell.GlossaryRes.ObjectTypes;
				case "TYPE BODY":
					return Devart.Shell.GlossaryRes.TypeBodies;
				default:
					throw new ArgumentException(type);
			}
		}

		private void NotifySearchFinished()
		{
			if (compileManagerView == null || compileManagerView.IsDisposed)
			{
				return;
			}
			compileManagerView.OnSearchFinished();
		}

		private void NotifyCompileFinished()
		{
			if (compileManagerView == null || compileManagerView.IsDisposed)
			{
				return;
			}
			compileManagerView.OnCompileFinished();
		}

		private void NotifyObjectCompiled(int i)
		{
			if (compileManagerView == null || compileManagerView.IsDisposed)
			{
				return;
			}
			compileManagerView.OnObjectCompiled(i);
		}

		private IList<CompileObject> GetCheckedObjects()
		{
			List<CompileObject> checkedObjects = new List<CompileObject>();
			foreach (DataRow row in invalidObjectsTable.Rows)
			{
				// The cast needs a non-null value; FillDataTable sets Checked to false for every
				// new row.
				if ((bool)row["Checked"])
				{
					checkedObjects.Add((CompileObject)row["CompileObjectInstance"]);
				}
			}
			return checkedObjects;
		}

		private void RunBackgroundTask(Action action = null, Action<Task> onCompleted = null, Action<Task> onFinished = null)
		{
			// Only one task may run at a time; a second request while busy throws
			// InvalidOperationException.
			if (IsBusy)
			{
				throw new InvalidOperationException("Is busy");
			}
			// Each task gets its own token source, which the operation lambdas read through the
			// field.
			tokenSource = new CancellationTokenSource();
			Action taskAction = action;
			if (action == null)
			{
				taskAction = () => { };
			}
			backgroundTask = new Task(taskAction);
			if (onCompleted != null)
			{
				// The completion and fault handlers take the token, so CancelBackgroundTask
				// suppresses them. The finished handler and DisposeTokenSource take no token and
				// always run.
				backgroundTask.ContinueWith(onCompleted, tokenSource.Token, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext());
			}
			backgroundTask.ContinueWith(OnTaskFaulted, tokenSource.Token, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
			if (onFinished != null)
			{
				backgroundTask.ContinueWith(onFinished, TaskScheduler.FromCurrentSynchronizationContext());
			}
			backgroundTask.ContinueWith(DisposeTokenSource, TaskScheduler.FromCurrentSynchronizationContext());
			backgroundTask.Start();
		}

		private void InitializeTables()
		{
			invalidObjectsTable.Columns.Add(new DataColumn("Checked", typeof(bool)));
			invalidObjectsTable.Columns.Add(new DataColumn("Type", typeof(string)));
			invalidObjectsTable.Columns.Add(new DataColumn("Name", typeof(string)));
			invalidObjectsTable.Columns.Add(new DataColumn("Owner", typeof(string)));
			invalidObjectsTable.Columns.Add(new DataColumn("IndexType", typeof(string)));
			invalidObjectsTable.Columns.Add(new DataColumn("Result", typeof(OperationStatus)));
			invalidObjectsTable.Columns.Add(new DataColumn("Exception", typeof(Exception)));
			invalidObjectsTable.Columns.Add(new DataColumn("CompileObjectInstance", typeof(CompileObject)));
			validObjectsTable.Columns.Add(new DataColumn("Type", typeof(string)));
			validObjectsTable.Columns.Add(new DataColumn("Name", typeof(string)));
			validObjectsTable.Columns.Add(new DataColumn("Owner", typeof(string)));
			validObjectsTable.Columns.Add(new DataColumn("IndexType", typeof(string)));
			validObjectsTable.Columns.Add(new DataColumn("CompileObjectInstance", typeof(CompileObject)));
			// The same table instances stay bound, so later fills and clears appear in the view
			// without rebinding.
			compileManagerView.SetDataSources(invalidObjectsTable, validObjectsTable);
			compileManagerView.SetColumnCaptions(columnNameOldAndNew);
		}

		private string SelectExportFileName()
		{
			string text = RegUtils.GetApplicationDocumentsDirectory(true);
			string text2 = FileUtils.AppendTimestamp("Compile.csv", true, "yyyyMMddHHmm");
			using (SaveFileDialog saveFileDialog = new SaveFileDialog())
			{
				saveFileDialog.InitialDirectory = text;
				saveFileDialog.FileName = text2;
				saveFileDialog.Filter = GlossaryRes.CsvFileFilter;
				saveFileDialog.FilterIndex = 0;
				saveFileDialog.OverwritePrompt = true;
				if (saveFileDialog.ShowDialog(compileManagerView) == DialogResult.OK)
				{
					return saveFileDialog.FileName;
				}
				// A cancelled dialog is turned into OperationCanceledException, which stops the
				// caller before any task starts.
				throw new OperationCanceledException();
			}
		}

		private void ValidateLicense()
		{
			// The license is checked only when the product info implements ILicenseInfo.
			ILicenseInfo licenseInfo = ServiceManager.Shell.ProductInfo as ILicenseInfo;
			if (licenseInfo != null)
			{
				licenseInfo.ValidateLicense(true);
			}
		}

		private void RemoveErrors()
		{
			// Goes through Manager, so Refresh and Compile also need CreateCompileManager to have
			// run.
			if (Manager.GetDocument() != null)
			{
				ServiceManager.ErrorList.RemoveErrors(Manager.GetDocument());
			}
		}

		public void HandleState(CompileManagerState job)
		{
			for (int i = 0; i < invalidObjectsTable.Rows.Count; i++)
			{
				DataRow row = invalidObjectsTable.Rows[i];
				// Rows are matched by reference to the job's CompileObject.
				if (row["CompileObjectInstance"] != (object)job.CompileObject)
				{
					continue;
				}
				OperationStatus? operationStatus = null;
				switch (job.Status)
				{
					case CompileStatus.Completed:
						operationStatus = OperationStatus.OK;
						break;
					case CompileStatus.Failed:
						operationStatus = OperationStatus.Failed;
						break;
					case CompileStatus.Started:
						operationStatus = OperationStatus.Progress;
						break;
					default:
						throw new InvalidOperationException(job.Status.ToString());
				}

				if (operationStatus == null)
				{
					break;
				}

				int index = i;
				// Invoke is synchronous, so the reporting thread waits until the row is updated on
				// the UI thread.
				ServiceManager.SyncInvoke.Invoke(new MethodInvoker(delegate
				{
					row["Result"] = operationStatus.Value;
					if (operationStatus.Value == OperationStatus.Failed)
					{
						row["Exception"] = job.Error;
						// Message jobs record the status and exception on the row but report
						// nothing further.
						if (!job.IsMessage)
						{
							// Errors the report service treats as message exceptions go to the
							// document's error list, tied to the object so they can be navigated.
							// Other errors go to the shell handler.
							if ((Manager.GetDocument() != null) && ServiceManager.GetService<IErrorReportService>().IsMessageException(this, job.Error))
							{
								Manager.GetDocument()
									.AddError(ErrorCategory.Error, job.Error.Message, null, job.CompileObject);
							}
							else
							{
								ServiceManager.HandleException(this, job.Error);
							}
						}
					}
					if (job.Status == CompileStatus.Completed)
					{
						// Only completed objects notify the view, and they pass their row index.
						NotifyObjectCompiled(index);
					}
				}), null);

				// Stops after the first matching row, so a duplicate instance in a later row is
				// not updated.
				return;
			}
		}

		private void Search()
		{
			Manager.Search(tokenSource.Token);
		}

		private void SearchCompleted(Task task)
		{
			// Runs on the UI thread as the completion continuation, after Search succeeded.
			FillDataTable(invalidObjectsTable, Manager.GetResults().InvalidObjects);
			FillDataTable(validObjectsTable, Manager.GetResults().ValidObjects);
		}

		private void SearchFinished(Task task)
		{
			NotifySearchFinished();
		}

		private void OnTaskFaulted(Task task)
		{
			// HandleTaskException returns true for each inner exception, so all are marked handled
			// and nothing is rethrown.
			task.Exception.Handle(new Func<Exception, bool>(HandleTaskException));
		}

		private bool HandleTaskException(Exception ex)
		{
			ReportException(ex);
			return true;
		}

		private void DisposeTokenSource(Task task)
		{
			// A newer RunBackgroundTask may have replaced tokenSource before this runs, so the
			// source is disposed only while this task is still the current one.
			if (tokenSource != null && task == backgroundTask)
			{
				tokenSource.Dispose();
				tokenSource = null;
			}
		}

		private void ReportException(Exception ex)
		{
			// Aggregates are unwrapped recursively, so each inner exception is reported on its
			// own.
			AggregateException ex2 = ex as AggregateException;
			if (ex2 == null)
			{
				if (Manager.GetDocument() != null && ServiceManager.GetService<IErrorReportService>().IsMessageException(this, ex))
				{
					// AddError is called on the sync-invoke thread, marshalled there when needed.
					if (ServiceManager.SyncInvoke.InvokeRequired)
					{
						ServiceManager.SyncInvoke.Invoke(new Action(delegate
						{
							Manager.GetDocument().AddError(ErrorCategory.Error, ex.Message, null, null);
						}), null);
						return;
					}
					Manager.GetDocument().AddError(ErrorCategory.Error, ex.Message, null, null);
					return;
				}
				ServiceManager.HandleException(this, ex);
			}
			else
			{
				foreach (Exception ex3 in ex2.InnerExceptions)
				{
					ReportException(ex3);
				}
			}
		}

		private void FillDataTable(DataTable dataTable, IEnumerable<CompileObject> objects)
		{
			// Clearing first makes a repeated search replace the rows instead of appending to
			// them. The column checks let one method fill both tables, since the valid table has
			// no Checked or Result column.
			dataTable.Clear();
			foreach (CompileObject current in objects)
			{
				DataRow dataRow = dataTable.NewRow();
				if (dataTable.Columns.Contains("Checked"))
				{
					dataRow["Checked"] = false;
				}
				dataRow["Type"] = current.Type;
				dataRow["Name"] = current.Name;
				dataRow["Owner"] = current.Schema;
				dataRow["IndexType"] = current.Status;
				if (dataTable.Columns.Contains("Result"))
				{
					dataRow["Result"] = OperationStatus.Ready;
				}
				if (dataTable.Columns.Contains("CompileObjectInstance"))
				{
					dataRow["CompileObjectInstance"] = current;
				}
				dataTable.Rows.Add(dataRow);
			}
		}
	}
}

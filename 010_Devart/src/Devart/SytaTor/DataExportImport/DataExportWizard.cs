/*
 * Runs a three-step export wizard: the user names a table or a query, then a file, and the export
 * writes the rows of ConnectionSupport to that file. IsPageValid holds each step until the
 * property it needs is set, GetUISequenceStep orders the pages, and DoExecuteInternal builds a
 * DataExporter from TableName, Query and FileName. While the export runs, the exporter's Progress
 * event copies the row count into Rows and hands the wizard's Aborted flag back as a cancel
 * request. ResultText is set once the export ends, whether it succeeds or fails.
 */
using System;
using System.Data.Common;
using System.IO;
using Devart.Shell;
using Devart.SytaTor.DataExportImport.DataExport;
using Devart.SytaTor.Wizards;

namespace Devart.SytaTor.DataExportImport
{
	/// <summary>
	/// Exports a table's rows (or a query's) of ConnectionSupport to a CSV file: the source page,
	/// the file page, then the export with its progress and result.
	/// </summary>
	public class DataExportWizard : SytaTorWizard
	{
		public DataExportWizard(IIocContainer container)
			: base(container)
		{
			Name = nameof(DataExportWizard);
			Caption = DataExportImportSR.DataExportWizardCaption;
			actionText = DataExportImportSR.DataExportWizardExportButton;
		}

		public string TableName { get; set; }

		public string Query { get; set; }

		public string FileName { get; set; }

		/// <summary>
		/// What the export came to: rows written or the error; null while it runs.
		/// </summary>
		public string ResultText { get; private set; }

		/// <summary>
		/// The rows written so far.
		/// </summary>
		public int Rows { get; private set; }

		protected override void RegisterPages()
		{
			// Progress and Result both show DataExportResultPage; only their ids and sequence
			// steps differ.
			RegisterPage(typeof(DataExportSourcePage), "Source", DataExportImportSR.DataExportSourcePageCaption, DataExportImportSR.DataExportSourcePageDescription, null);
			RegisterPage(typeof(DataExportFilePage), "File", DataExportImportSR.DataExportFilePageCaption, DataExportImportSR.DataExportFilePageDescription, null);
			RegisterPage(typeof(DataExportResultPage), "Progress", DataExportImportSR.DataExportResultPageCaption, DataExportImportSR.DataExportResultPageDescription, null);
			RegisterPage(typeof(DataExportResultPage), "Result", DataExportImportSR.DataExportResultPageCaption, DataExportImportSR.DataExportResultPageDescription, null);
		}

		protected override UISequenceSteps GetUISequenceStep(string id)
		{
			switch (id)
			{
				case "Source":
					return UISequenceSteps.ShowOnStart | UISequenceSteps.ShowOnNext | UISequenceSteps.ShowOnBack;
				case "File":
					return UISequenceSteps.ShowOnNext | UISequenceSteps.ShowOnBack | UISequenceSteps.LastIterationOfBeforeLastBlockPage;
				case "Progress":
					return UISequenceSteps.LastBlockPage;
				default:
					return UISequenceSteps.ShowOnNext;
			}
		}

		protected override bool IsPageValid(string id)
		{
			switch (id)
			{
				case "Source":
					// Either one is enough: a blank TableName with a non-blank Query passes, and a
					// blank Query later reaches the exporter as null.
					return !string.IsNullOrWhiteSpace(TableName) || !string.IsNullOrWhiteSpace(Query);
				case "File":
					return !string.IsNullOrWhiteSpace(FileName);
				default:
					return true;
			}
		}

		protected override void DoExecuteInternal()
		{
			ResultText = null;
			var exporter = new DataExporter(ConnectionSupport) { TableName = TableName, Query = string.IsNullOrWhiteSpace(Query) ? null : Query };
			exporter.Progress += (sender, e) =>
			{
				Rows = e.Rows;
				e.Cancel = Aborted;
			};
			try
			{
				Rows = exporter.Export(FileName);
				ResultText = string.Format(DataExportImportSR.DataExportDone, Rows, FileName);
			}
			catch (Exception e) when (e is DbException || e is IOException || e is UnauthorizedAccessException)
			{
				ResultText = string.Format(DataExportImportSR.DataExportFailed, e.Message);
				// Only database, I/O and access errors become an OperationCanceledException with
				// ResultText as its message; any other exception leaves ResultText null.
				throw new OperationCanceledException(ResultText, e);
			}
		}
	}
}

/*
 * Handles the dataimport console argument. ReadOption stores /table and /inputfile, and
 * CheckForRequiredOptions names the first of them that is missing. DoWorkInternal then checks that
 * the file exists, reports progress, and has a DataImporter insert the file's rows into the table
 * over ConnectionSupport. A missing file ends with ResourceUnavailable, which GetExitCodes adds to
 * the base codes; a database error is written out and returns CtrlBreak.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using Devart.Shell;
using Devart.Shell.Core.CommandLine;

namespace Devart.SytaTor.DataImport
{
	/// <summary>
	/// The console's data import: /inputfile's CSV rows inserted into /table on /connection.
	/// </summary>
	public abstract class DataImportCommandLineProvider : ConnectableCommandLineProvider
	{
		private string tableName;
		private string inputFile;

		protected DataImportCommandLineProvider()
			: base(Constants.OracleProviderId, true)
		{
		}

		/// <summary>
		/// The help text of /table.
		/// </summary>
		public virtual string ImportTargetTableDescription
		{
			get
			{
				return DataExportImport.DataExportImportSR.CommandLineOptionImportTargetTable;
			}
		}

		public override IDictionary<string, string> GetOptionsDescription(string argument, CommandLineOutputFormatType formatType)
		{
			IDictionary<string, string> options = base.GetOptionsDescription(argument, formatType);
			// The empty key holds the description of the argument itself, next to the option
			// names.
			options.Add(string.Empty, DataExportImport.DataExportImportSR.CommandLineDataImportArgument);
			options.Add("table", ImportTargetTableDescription);
			options.Add("inputfile", DataExportImport.DataExportImportSR.CommandLineOptionInputFile);
			return options;
		}

		public override IDictionary<string, string> GetArgumentsDescription()
		{
			return new Dictionary<string, string> { { "dataimport", DataExportImport.DataExportImportSR.CommandLineDataImportArgument } };
		}

		public override List<ExitCodeInfo> GetExitCodes()
		{
			List<ExitCodeInfo> codes = base.GetExitCodes();
			codes.Add(new ExitCodeInfo(ErrorCodes.ResourceUnavailable, ConsoleSR.ErrorCodesResourceUnavailable));
			return codes;
		}

		public override void ReadOption(string argument, ICommandLineOption option)
		{
			// Option names match in any case, so /Table and /TABLE both set tableName; unknown
			// names go to the base class.
			switch (option.Name.ToLowerInvariant())
			{
				case "table":
					tableName = option.Value;
					break;
				case "inputfile":
					inputFile = option.Value;
					break;
				default:
					base.ReadOption(argument, option);
					break;
			}
		}

		protected override string CheckForRequiredOptions(string argument)
		{
			// inputfile is reported before table when both are absent; the base check runs only
			// when both are set.
			if (string.IsNullOrEmpty(inputFile))
			{
				return "inputfile";
			}
			return string.IsNullOrEmpty(tableName) ? "table" : base.CheckForRequiredOptions(argument);
		}

		protected override int DoWorkInternal(ICommandLine commandLine)
		{
			if (!File.Exists(inputFile))
			{
				throw new CommandLineException(ErrorCodes.ResourceUnavailable, string.Format(ErrorsRes.FileNotExists, inputFile));
			}
			Output.WriteProgress(string.Format(DataExportImport.DataExportImportSR.DataImportProgress, inputFile, tableName), tableName);
			try
			{
				// Import's return value is the row count shown in the message below.
				int rows = new DataImporter(ConnectionSupport) { TableName = tableName }.Import(inputFile);
				WriteCategoryLine(ErrorCategory.Message, string.Format(DataExportImport.DataExportImportSR.DataImportDone, rows, tableName));
			}
			catch (DbException e)
			{
				WriteCategoryLine(ErrorCategory.Error, e.Message);
				return ErrorCodes.CtrlBreak;
			}
			return ErrorCodes.Success;
		}
	}
}

/*
 * Command-line handler of the dataexport argument. ReadOption stores /table, /query and
 * /outputfile, CheckForRequiredOptions reports the first one missing, and DoWorkInternal runs a
 * DataExporter on the provider's connection and maps its failures to exit codes.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using Devart.Shell;
using Devart.Shell.Core.CommandLine;
using Devart.SytaTor.DataExportImport.DataExport;

namespace Devart.SytaTor.DataExportImport
{
	/// <summary>
	/// The console's data export: /table's rows (or /query's) on /connection written to
	/// /outputfile as CSV.
	/// </summary>
	public abstract class DataExportCommandLineProvider : ConnectableCommandLineProvider
	{
		private string tableName;
		private string query;
		private string outputFile;

		protected DataExportCommandLineProvider()
			: base(Constants.OracleProviderId, true)
		{
		}

		public override IDictionary<string, string> GetOptionsDescription(string argument, CommandLineOutputFormatType formatType)
		{
			IDictionary<string, string> options = base.GetOptionsDescription(argument, formatType);
			// The empty key describes the argument itself; the other keys are the option names
			// that ReadOption accepts.
			options.Add(string.Empty, DataExportImportSR.CommandLineDataExportArgument);
			options.Add("table", DataExportImportSR.CommandLineOptionExportTable);
			options.Add("query", DataExportImportSR.CommandLineOptionExportQuery);
			options.Add("outputfile", DataExportImportSR.CommandLineOptionOutputFile);
			return options;
		}

		public override IDictionary<string, string> GetArgumentsDescription()
		{
			return new Dictionary<string, string> { { "dataexport", DataExportImportSR.CommandLineDataExportArgument } };
		}

		public override List<ExitCodeInfo> GetExitCodes()
		{
			List<ExitCodeInfo> codes = base.GetExitCodes();
			codes.Add(new ExitCodeInfo(ErrorCodes.ResourceUnavailable, ConsoleSR.ErrorCodesResourceUnavailable));
			return codes;
		}

		public override void ReadOption(string argument, ICommandLineOption option)
		{
			// Names match in any case; unknown options go to the base, and a repeated option keeps
			// its last value.
			switch (option.Name.ToLowerInvariant())
			{
				case "table":
					tableName = option.Value;
					break;
				case "query":
					query = option.Value;
					break;
				case "outputfile":
					outputFile = option.Value;
					break;
				default:
					base.ReadOption(argument, option);
					break;
			}
		}

		protected override string CheckForRequiredOptions(string argument)
		{
			// Returns the name of a missing option: outputfile first, then table when neither
			// table nor query is given. For example, only /query with no /outputfile returns
			// outputfile.
			if (string.IsNullOrEmpty(outputFile))
			{
				return "outputfile";
			}
			return string.IsNullOrEmpty(tableName) && string.IsNullOrEmpty(query) ? "table" : base.CheckForRequiredOptions(argument);
		}

		protected override int DoWorkInternal(ICommandLine commandLine)
		{
			// A query, when given, names the source in the progress text; the exporter still
			// receives both values.
			string source = string.IsNullOrEmpty(query) ? tableName : query;
			Output.WriteProgress(string.Format(DataExportImportSR.DataExportProgress, source), source);
			var exporter = new DataExporter(ConnectionSupport) { TableName = tableName, Query = query };
			try
			{
				int rows = exporter.Export(outputFile);
				WriteCategoryLine(ErrorCategory.Message, string.Format(DataExportImportSR.DataExportDone, rows, outputFile));
			}
			catch (IOException e)
			{
				// File errors become a CommandLineException with ResourceUnavailable, the code
				// that GetExitCodes lists.
				throw new CommandLineException(ErrorCodes.ResourceUnavailable, e.Message, e);
			}
			catch (DbException e)
			{
				// Database errors are written as an error line and end the run with CtrlBreak;
				// other exceptions propagate.
				WriteCategoryLine(ErrorCategory.Error, e.Message);
				return ErrorCodes.CtrlBreak;
			}
			return ErrorCodes.Success;
		}
	}
}

/*
 * Runs a SQL script file from the console through an ISqlExecutor. ReadOption fills inputFile,
 * Database, encoding and zipPassword. CheckForRequiredOptions and BeforeDoWork reject a missing
 * input file before any work starts. DoWorkInternal then calls ExecuteScript, which reads the
 * script, registers this object as the executor's ErrorProvider and starts it, so every error
 * comes back through AddError. AddError and ExecuteScript share errorCount: AddError raises it,
 * and ExecuteScript turns it into the outcome line and exit code after Start returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.Shell.Core.CommandLine;
using Devart.SytaTor.ExecutionListener.ExecutionWarnings;
using ICSharpCode.SharpZipLib.Zip;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// The console's "execute": runs /inputfile (read in /encoding, UTF-8 by default) on
	/// /connection, in /database when given, printing the progress, each statement's result and
	/// error, and the outcome. A script error ends the run (exit code CtrlBreak), and an execution
	/// warning stops it before it starts (CtrlBreak too); a missing input file is
	/// ResourceUnavailable. Derived commands set the texts before ExecuteScript. Read as "restore"
	/// (/schemaimport), /zippassword takes the script from the password-protected zip /inputfile.
	/// </summary>
	public abstract class ExecuteCommandLineProvider : ConnectableCommandLineProvider, IErrorProvider
	{
		/// <summary>
		/// Derived commands may replace these texts before ExecuteScript runs. If
		/// executeDatabaseProgressText is left null, the ExecuteDatabaseProgressText property is
		/// used; if executeMoniker is left null, the input file's name is used.
		/// </summary>
		protected string executeProgressText = SR.ExecuteProgressText;
		protected string executeDatabaseProgressText;
		protected string executeCompletedText = SR.ExecuteCompletedText;
		protected string executeFailedText = SR.ExecuteFailedText;
		protected string executeMoniker;

		private string inputFile;
		/// <summary>
		/// Used for both the plain file and the zipped script; it stays UTF-8 unless /encoding is
		/// read.
		/// </summary>
		private Encoding encoding = Encoding.UTF8;
		/// <summary>
		/// Set only when /zippassword comes with the restore argument; while it is null, the script
		/// is read as a plain file.
		/// </summary>
		private string zipPassword;
		/// <summary>
		/// Raised only by AddError, for Error and Fatal; read after the executor returns to choose
		/// the outcome.
		/// </summary>
		private int errorCount;

		protected ExecuteCommandLineProvider(Guid provider)
			: base(provider, true)
		{
		}

		public string Database { get; set; }

		protected virtual string ExecuteToDatabaseWarning => SR.WarningExecuteToDatabase;

		protected virtual string ExecuteDatabaseProgressText => SR.ExecuteDatabaseProgressText;

		public override IDictionary<string, string> GetArgumentsDescription()
		{
			return new Dictionary<string, string> { { "execute", SR.CommandLineExecuteArgument } };
		}

		public override IDictionary<string, string> GetOptionsDescription(string argument, CommandLineOutputFormatType formatType)
		{
			IDictionary<string, string> options = base.GetOptionsDescription(argument, formatType);
			// The argument is compared ignoring case. Dictionary.Add throws ArgumentException if
			// the base has already returned one of these keys.
			if (string.Compare(argument, "execute", StringComparison.OrdinalIgnoreCase) == 0)
			{
				options.Add(string.Empty, SR.CommandLineExecuteArgument);
				options.Add("inputfile", SR.CommandLineOptionInputFile);
				options.Add("database", SR.CommandLineOptionDatabase);
				options.Add("encoding", SR.CommandLineOptionEncoding);
			}
			return options;
		}

		public override List<ExitCodeInfo> GetExitCodes()
		{
			List<ExitCodeInfo> codes = base.GetExitCodes();
			codes.Add(new ExitCodeInfo(ErrorCodes.ResourceUnavailable, ConsoleSR.ErrorCodesResourceUnavailable));
			return codes;
		}

		public override void ReadOption(string argument, ICommandLineOption option)
		{
			// Option names are matched in lower case, so /InputFile and /inputfile are the same
			// option; values are kept as typed.
			switch (option.Name.ToLowerInvariant())
			{
				case "inputfile":
					inputFile = option.Value;
					break;
				case "database":
					Database = option.Value;
					break;
				case "encoding":
					try
					{
						// An unknown encoding name makes GetEncoding throw ArgumentException,
						// which is reported as InvalidArgumentValue with the framework's message.
						encoding = Encoding.GetEncoding(option.Value);
					}
					catch (ArgumentException e)
					{
						throw new CommandLineException(ErrorCodes.InvalidArgumentValue, e.Message, e);
					}
					break;
				// This argument test is case-sensitive, unlike the execute checks. Under any other
				// argument, /zippassword falls through to the base.
				case "zippassword" when argument == "restore":
					zipPassword = option.Value;
					break;
				default:
					base.ReadOption(argument, option);
					break;
			}
		}

		protected override string CheckForRequiredOptions(string argument)
		{
			// Returns the name of the missing option; for example, "EXECUTE" without /inputfile
			// returns "inputfile". Other arguments are left to the base, so for them the input
			// file is checked only by BeforeDoWork.
			return string.Compare(argument, "execute", StringComparison.OrdinalIgnoreCase) == 0 && string.IsNullOrEmpty(inputFile) ? "inputfile" : base.CheckForRequiredOptions(argument);
		}

		/// <summary>
		/// The input file is looked for before the connection is made.
		/// </summary>
		protected override void BeforeDoWork(ICommandLine commandLine)
		{
			// File.Exists is also false for a null or empty path, so a missing /inputfile ends
			// here with ResourceUnavailable too.
			if (!File.Exists(inputFile))
				throw new CommandLineException(ErrorCodes.ResourceUnavailable, string.Format(ErrorsRes.FileNotExists, inputFile));
			base.BeforeDoWork(commandLine);
		}

		protected override int DoWorkInternal(ICommandLine commandLine)
		{
			return ExecuteScript();
		}

		protected int ExecuteScript()
		{
			// For example, inputFile "C:\scripts\init.sql" with no executeMoniker gives
			// "init.sql", which is used for the progress text and for the executor's name and
			// moniker.
			string moniker = executeMoniker ?? Path.GetFileName(inputFile);
			if (string.IsNullOrEmpty(Database))
			{
				Output.WriteProgress(executeProgressText, moniker);
			}
			else
			{
				// When a database is given, a warning naming it is printed first. Then the
				// progress text, formatted with the database, is printed together with the
				// moniker.
				WriteCategoryLine(ErrorCategory.Warning, string.Format(ExecuteToDatabaseWarning, Database));
				Output.WriteProgress(string.Format(executeDatabaseProgressText ?? ExecuteDatabaseProgressText, Database), moniker);
			}
			using (ISqlExecutor executor = Container.Resolve<ISqlExecutor>())
			{
				executor.Name = moniker;
				executor.Moniker = moniker;
				executor.ConnectionSupport = ConnectionSupport;
				executor.Database = Database;
				// The whole script is read into memory before Start.
				executor.Sql = zipPassword == null ? File.ReadAllText(inputFile, encoding) : ReadArchivedScript();
				// Routing the executor's messages to AddError is what makes errorCount reflect the
				// run.
				executor.ErrorProvider = this;
				try
				{
					executor.Start(true);
				}
				catch (ExecutionWarningException e)
				{
					WriteCategoryLine(ErrorCategory.Warning, e.Message);
					// Returning inside the using block still disposes the executor, and it skips
					// the outcome line.
					return ErrorCodes.CtrlBreak;
				}
			}
			// For example, if two errors were reported, the failed text is printed as an Error and
			// CtrlBreak is returned; with none, the completed text and Success.
			WriteCategoryLine(errorCount == 0 ? ErrorCategory.Message : ErrorCategory.Error, errorCount == 0 ? executeCompletedText : executeFailedText);
			return errorCount == 0 ? ErrorCodes.Success : ErrorCodes.CtrlBreak;
		}

		/// <summary>
		/// The script inside the password-protected zip /inputfile: its first file, read in /encoding.
		/// </summary>
		private string ReadArchivedScript()
		{
			try
			{
				using (var archive = new ZipFile(inputFile))
				{
					archive.Password = zipPassword;
					// Only the first file entry is read, and directory entries are skipped.
					// Returning from inside the loop disposes both the reader and the archive.
					foreach (ZipEntry entry in archive)
					{
						if (entry.IsFile)
						{
							using (var reader = new StreamReader(archive.GetInputStream(entry), encoding))
							{
								return reader.ReadToEnd();
							}
						}
					}
				}
			}
			catch (ZipException e)
			{
				// Any ZipException raised while opening or reading the archive is reported as
				// InvalidArgumentValue.
				throw new CommandLineException(ErrorCodes.InvalidArgumentValue, e.Message, e);
			}
			// Reached only when the archive holds no file entry.
			throw new CommandLineException(ErrorCodes.ResourceUnavailable, string.Format(ErrorsRes.FileNotExists, inputFile));
		}

		/// <summary>
		/// The executor's messages and errors, printed as "file(line): text".
		/// </summary>
		IError IErrorProvider.AddError(ErrorCategory category, string description, string help, object source)
		{
			// A source that is not a TextSpan, null included, is treated as TextSpan.Empty.
			TextSpan span = source is TextSpan statement ? statement : TextSpan.Empty;
			// Only Error and Fatal count toward failure; warnings and messages are printed without
			// changing the exit code.
			if (category == ErrorCategory.Error || category == ErrorCategory.Fatal)
				errorCount++;
			// For example, StartLine 12 in init.sql prints "init.sql(12): text"; a start line of 0
			// or less prints the text alone.
			WriteCategoryLine(category, span.StartLine > 0 ? string.Format("{0}({1}): {2}", Path.GetFileName(inputFile), span.StartLine, description) : description);
			return new Error(this, category, description, inputFile, span);
		}

		/// <summary>
		/// Navigation requests are refused, and error removals are ignored.
		/// </summary>
		bool IErrorProvider.CanNavigate(IError error) => false;

		void IErrorProvider.NavigateToError(IError error) { }

		void IErrorProvider.OnRemoveError(IError error) { }
	}
}

using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Xml;
using Devart.Shell;
using Devart.Shell.Core.CommandLine;
using Devart.SytaTor.Interfaces.SchemaTools;
using ICSharpCode.SharpZipLib.Zip;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// The console's schema export ("backup"): writes the script of /connection's database (the one
	/// GetDatabaseName gives) to /outputfile with the options of the provider's export option group,
	/// or of /projectfile's project, which also names the objects (else all of the database's) and
	/// the database unless the command names one.
	/// With /password the output file is a zip of that password holding the script. Under
	/// /errormode ignore or skip an object in error is left out with a warning.
	/// </summary>
	public abstract class SchemaExportCommandLineProvider : ConnectableCommandLineProvider
	{
		protected string schemaExportProgress = SR.SchemaExportCaption;

		private string outputFile;
		private string projectFile;
		private string password;
		private SchemaExportTemplate template;

		protected SchemaExportCommandLineProvider(Guid provider)
			: base(provider, true)
		{
		}

		public string Database { get; set; }

		/// <summary>
		/// The option group whose values the export takes.
		/// </summary>
		protected abstract string SchemaExportOptionGroupName { get; }

		public override IDictionary<string, string> GetOptionsDescription(string argument, CommandLineOutputFormatType formatType)
		{
			IDictionary<string, string> options = base.GetOptionsDescription(argument, formatType);
			options.Add("password", SR.ExecutingScriptPassword);
			return options;
		}

		public override List<ExitCodeInfo> GetExitCodes()
		{
			List<ExitCodeInfo> codes = base.GetExitCodes();
			codes.Add(new ExitCodeInfo(ErrorCodes.ProjectFileCorrupted, ConsoleSR.ErrorCodesProjectFileCorrupted));
			codes.Add(new ExitCodeInfo(ErrorCodes.ResourceUnavailable, ConsoleSR.ErrorCodesResourceUnavailable));
			return codes;
		}

		public override void ReadOption(string argument, ICommandLineOption option)
		{
			switch (option.Name.ToLowerInvariant())
			{
				case "outputfile" when argument == "backup":
					outputFile = option.Value;
					break;
				case "projectfile" when argument == "backup":
					projectFile = option.Value;
					break;
				case "password":
					password = option.Value;
					break;
				default:
					base.ReadOption(argument, option);
					break;
			}
		}

		protected override string CheckForRequiredOptions(string argument)
		{
			return string.IsNullOrEmpty(outputFile) ? "outputfile" : base.CheckForRequiredOptions(argument);
		}

		protected override int DoWorkInternal(ICommandLine commandLine)
		{
			return Export();
		}

		/// <summary>
		/// The database name as the server stores it.
		/// </summary>
		protected virtual string NormalizeDatabaseName(string databaseName)
		{
			return databaseName;
		}

		/// <summary>
		/// The database exported: /database's, else none.
		/// </summary>
		protected virtual string GetDatabaseName(string connectionString)
		{
			return Database;
		}

		/// <summary>
		/// The template of the export, with a copy of the export option group's values.
		/// </summary>
		protected void CreateSchemaExportTemplate()
		{
			template = (SchemaExportTemplate)Container.Resolve<ISchemaExportTemplate>();
			template.Options = ServiceManager.Options.StartEditGroup(SchemaExportOptionGroupName);
			ServiceManager.Options.FinishEditGroup(SchemaExportOptionGroupName, false);
			if (projectFile != null && !File.Exists(projectFile))
			{
				throw new CommandLineException(ErrorCodes.ResourceUnavailable, string.Format(ErrorsRes.FileNotExists, projectFile));
			}
		}

		/// <summary>
		/// Writes the script; the exit code is Success, or CtrlBreak when the export failed.
		/// </summary>
		protected int Export()
		{
			if (projectFile != null)
			{
				try
				{
					SchemaExportProjectFile.Load(template, projectFile, model => ConnectionSupport);
				}
				catch (Exception e) when (e is XmlException || e is NullReferenceException || e is FormatException || e is NotSupportedException)
				{
					throw new CommandLineException(ErrorCodes.ProjectFileCorrupted, e.Message, e);
				}
			}
			if (!string.IsNullOrEmpty(Database) || projectFile == null)
			{
				template.Database = NormalizeDatabaseName(GetDatabaseName(ConnectionString));
			}
			template.DataConnectionModel = ConnectionSupport.DataConnectionModel;
			Output.WriteProgress(string.Format(schemaExportProgress, template.Database), template.Database);
			var export = (SchemaExport)Container.Resolve<ISchemaExport>();
			export.ErrorHandling = errorAction == ErrorAction.Stop ? ErrorHandlingMode.Break : errorAction == ErrorAction.Skip ? ErrorHandlingMode.AlwaysSkip : ErrorHandlingMode.Ignore;
			export.Warning += (sender, e) => WriteCategoryLine(ErrorCategory.Warning, e.Message);
			try
			{
				if (string.IsNullOrEmpty(password))
				{
					using (var writer = new StreamWriter(outputFile, false, new UTF8Encoding(false)))
					{
						export.Export(template, ConnectionSupport, writer);
					}
				}
				else
				{
					WriteArchive(export);
				}
			}
			catch (Exception e) when (e is DbException || e is MessageException)
			{
				WriteCategoryLine(ErrorCategory.Error, e.Message);
				return ErrorCodes.CtrlBreak;
			}
			return ErrorCodes.Success;
		}

		/// <summary>
		/// The output file as a zip of the password holding the script, named as the file with .sql.
		/// </summary>
		private void WriteArchive(SchemaExport export)
		{
			using (var zip = new ZipOutputStream(File.Create(outputFile)))
			{
				zip.Password = password;
				zip.PutNextEntry(new ZipEntry(Path.GetFileNameWithoutExtension(outputFile) + ".sql"));
				var writer = new StreamWriter(zip, new UTF8Encoding(false));
				export.Export(template, ConnectionSupport, writer);
				writer.Flush();
				zip.CloseEntry();
			}
		}
	}
}

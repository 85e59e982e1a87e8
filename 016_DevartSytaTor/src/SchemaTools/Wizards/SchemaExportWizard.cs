using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Devart.Shell;
using Devart.SytaTor.Interfaces.SchemaTools;
using Devart.SytaTor.Wizards;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// The schema export wizard: the connection, the database and the script file; the objects and
	/// whether their data goes too; the DDL options (a copy of the provider's export option group);
	/// what an error ends in; the export, on a worker while its page shows its progress; the result,
	/// with the project and the command line that repeat the export. The derived wizard sets the
	/// export, the option group and its texts (InitSpecificConstants) and registers the pages.
	/// </summary>
	public abstract class SchemaExportWizard : SytaTorWizard
	{
		/// <summary>
		/// The provider's export option group, whose values the template starts with.
		/// </summary>
		protected string optionGroupName;
		protected string databaseName;

		/// <summary>
		/// The project file last opened or saved.
		/// </summary>
		protected string userTemplateName;

		protected string schemaExportBeginHeader;
		protected string schemaExportEndHeader;
		protected string warningSchemaPrefixes;
		protected string nothingToExport;
		protected string noTablesForData;
		protected string selectObjectsText;
		protected string saveDialogFilter;
		protected string schemaExportExportingSchemaText;
		protected string selectSchemaToExport;

		private SchemaExportTemplate template;

		protected SchemaExportWizard(IIocContainer container)
			: base(container)
		{
			Name = "SchemaExportWizard";
			Caption = SR.SchemaExportCaption;
			actionText = SchemaToolsSR.ExportButton;
			InitSpecificConstants();
		}

		public SchemaExport SchemaExport { get; set; }

		/// <summary>
		/// The export's template, its options a copy of the option group's.
		/// </summary>
		public SchemaExportTemplate Template
		{
			get
			{
				if (template == null)
				{
					template = (SchemaExportTemplate)Container.Resolve<ISchemaExportTemplate>();
					template.Options = ServiceManager.Options.StartEditGroup(optionGroupName);
					ServiceManager.Options.FinishEditGroup(optionGroupName, false);
						}
				return template;
			}
		}

		public string Database
		{
			get => databaseName;
			set => databaseName = value;
		}

		/// <summary>
		/// The script file as the user names it.
		/// </summary>
		public string FullFileName { get; set; }

		/// <summary>
		/// The script file's extension, empty when the name has none.
		/// </summary>
		public string FileNameEnd => Path.GetExtension(FullFileName ?? string.Empty);

		/// <summary>
		/// The file the script is written to: the name given, with .sql when it has no extension.
		/// </summary>
		public string OutputFileName => string.IsNullOrEmpty(FileNameEnd) ? FullFileName + ".sql" : FullFileName;

		public Guid Provider => ConnectionSupport.Provider;

		/// <summary>
		/// What an error met reading the database ends in: Break stops the export, Ignore notes it.
		/// </summary>
		public ErrorHandlingMode ErrorHandling { get; set; } = ErrorHandlingMode.Break;

		/// <summary>
		/// The progress page's lines: the headers, the warnings and the errors of the export.
		/// </summary>
		public event Action<string> ProgressLine;

		/// <summary>
		/// Whether the last export wrote its script.
		/// </summary>
		public bool Succeeded { get; private set; }

		public string SelectObjectsText => selectObjectsText;

		public string ProjectFilter => saveDialogFilter;

		public string SelectSchemaToExport => selectSchemaToExport;

		public string ExportingSchemaText => string.Format(schemaExportExportingSchemaText, databaseName);

		protected virtual Type ErrorOptionsPageType => typeof(SchemaExportErrorsPage);

		/// <summary>
		/// The wizard's texts, set by the derived wizard.
		/// </summary>
		protected virtual void InitSpecificConstants()
		{
		}

		public abstract void SaveAsCommandLine();

		/// <summary>
		/// The user's connection of that name, else a connection made (not kept among the user's)
		/// from the template's model.
		/// </summary>
		protected virtual IDataConnectionSupport GetConnectionSupport(string connection, SchemaExportTemplate template)
		{
			IDataConnectionService connections = ServiceManager.GetService<IDataConnectionService>();
			IDataConnection dataConnection = connections.FirstOrDefault(c => c.Name == connection && c.Provider == template.DataConnectionModel.Provider)
				?? connections.CreateConnection(template.DataConnectionModel, true);
			return dataConnection.ConnectionSupport;
		}

		/// <summary>
		/// Takes the project's connection, database, objects and options.
		/// </summary>
		public void LoadProject(string fileName)
		{
			SchemaExportProjectFile.Load(Template, fileName, model =>
			{
				Template.DataConnectionModel = model;
				return ConnectionSupport = GetConnectionSupport(model.Name, Template);
			});
			databaseName = Template.Database;
			userTemplateName = fileName;
		}

		/// <summary>
		/// Asks for a project file and saves the export's settings in it.
		/// </summary>
		public void SaveProject()
		{
			using (var dialog = new SaveFileDialog { Filter = saveDialogFilter, FileName = userTemplateName })
			{
				if (dialog.ShowDialog(Window) != DialogResult.OK)
				{
					return;
				}
				PrepareTemplate();
				SchemaExportProjectFile.Save(Template, dialog.FileName);
				userTemplateName = dialog.FileName;
			}
		}

		/// <summary>
		/// Opens the script written in a new SQL document on the connection.
		/// </summary>
		public void OpenScript()
		{
			Container.Resolve<IOpenDocumentProvider>().OpenSqlDocumentAsync(File.ReadAllText(OutputFileName), ConnectionSupport.DataConnectionModel, Path.GetFileName(OutputFileName));
		}

		protected override UISequenceSteps GetUISequenceStep(string id)
		{
			switch (id)
			{
				case "PageSchemaConnection":
					return UISequenceSteps.ShowOnStart | UISequenceSteps.ShowOnBack;
				case "PageProgress":
					return UISequenceSteps.ImportProgressPage | UISequenceSteps.ShowOnNext;
				case "PageFinish":
					return UISequenceSteps.ShowOnNext;
				default:
					return UISequenceSteps.ShowOnNext | UISequenceSteps.ShowOnBack;
			}
		}

		/// <summary>
		/// The progress page stands only while the export runs.
		/// </summary>
		protected override bool CanShowPage(bool forward, string currentPageId, string id)
		{
			return base.CanShowPage(forward, currentPageId, id) && (id != "PageProgress" || currentPageId == "PageErrorsOptions");
		}

		protected override bool IsPageValid(string id)
		{
			string warning = null;
			if (id == "PageSchemaConnection" && string.IsNullOrEmpty(databaseName))
			{
				warning = selectSchemaToExport;
			}
			else if (id == "PageSchemaMode" && Template.Objects.Count == 0)
			{
				warning = nothingToExport;
			}
			else if (id == "PageSchemaMode" && Template.IncludeData && !Template.Objects.Any(o => o.ObjectType == "Table"))
			{
				warning = noTablesForData;
			}
			if (warning != null)
			{
				ServiceManager.Messages.ShowWarning(Window, warning);
				return false;
			}
			return base.IsPageValid(id);
		}

		/// <summary>
		/// Exports on a worker; the UI goes on until it ends. An error of the export is thrown out
		/// (the wizard shows it).
		/// </summary>
		protected override void DoExecuteInternal()
		{
			Succeeded = false;
			PrepareTemplate();
			SchemaExport.ErrorHandling = ErrorHandling;
			SchemaExport.Warning += OnExportWarning;
			OnProgressLine(schemaExportBeginHeader);
			if (SytaTorUtils.GetOptionValue<bool>(Template.Options, "UseSchemaNamePrefix", false))
			{
				OnProgressLine(warningSchemaPrefixes);
			}
			string fileName = OutputFileName;
			Task export = Task.Run(() =>
			{
				using (var writer = new StreamWriter(fileName, false, new UTF8Encoding(false)))
				{
					SchemaExport.Export(Template, ConnectionSupport, writer);
				}
			});
			try
			{
				while (!export.IsCompleted)
				{
					Application.DoEvents();
					Thread.Sleep(50);
				}
				export.GetAwaiter().GetResult();
			}
			finally
			{
				SchemaExport.Warning -= OnExportWarning;
			}
			OnProgressLine(schemaExportEndHeader);
			Succeeded = !Aborted;
		}

		public override void Abort()
		{
			base.Abort();
			SchemaExport.Cancel();
		}

		private void PrepareTemplate()
		{
			Template.Database = databaseName;
			Template.DataConnectionModel = ConnectionSupport.DataConnectionModel;
		}

		private void OnExportWarning(object sender, SchemaExportWarningEventArgs e)
		{
			BeginInvoke(new Action<string>(OnProgressLine), e.Message);
		}

		private void OnProgressLine(string line)
		{
			ProgressLine?.Invoke(line);
		}
	}
}

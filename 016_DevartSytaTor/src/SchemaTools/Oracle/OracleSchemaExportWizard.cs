/*
 * Specializes the schema export wizard for Oracle. It plugs in an OracleSchemaExport and the
 * "OracleSchemaExportWizard" option group, overrides the base UI texts with Oracle strings, and
 * registers the six pages after the base's own. It can also open a command-line settings editor
 * prefilled from the wizard state. When resolving a connection, it rebuilds the connection from a
 * template whose connection string holds a password that the current connection lacks.
 */
using Devart.Data.Oracle;
using Devart.Shell;
using Devart.Shell.Wizards;
using Devart.SytaTor;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.Wizards;
using Devart.SytaTor.UI.CommandLineSettingsEditor;

namespace Devart.SytaTor.SchemaTools.Oracle
{
	internal class OracleSchemaExportWizard : SchemaExportWizard
	{
		public OracleSchemaExportWizard(IIocContainer container)
			: base(container)
		{
			this.SchemaExport = new OracleSchemaExport();
			this.optionGroupName = "OracleSchemaExportWizard";
		}

		public override void SaveAsCommandLine()
		{
			// ".sql" is appended only when FileNameEnd is empty, e.g. FullFileName "hr_dump"
			// becomes "hr_dump.sql"; otherwise the name is used unchanged.
			string expandPath = string.IsNullOrEmpty(FileNameEnd) ? string.Format("{0}{1}", FullFileName, ".sql") : FullFileName;
			SchemaExportCommandLineParameters param = new SchemaExportCommandLineParameters()
			{
				ProviderId = Provider,
				Connection = this.ConnectionSupport,
				DatabaseName = this.databaseName,
				OutputFile = expandPath,
				ProjectFile = userTemplateName
			};
			// The editor model is built from param before the form exists, and the form is
			// disposed once the modal dialog closes.
			using (CmdSettingsEditorForm editorForm = new CmdSettingsEditorForm(new OracleSchemaExportCmdEditorBuilder(Container, param).EditorModel, 1306, SytaTor.SR.SchemaExportCaption))
			{
				// Parent must be set before ShowDialog so the parameters can refer to the open
				// form.
				param.Parent = editorForm;
				editorForm.ShowDialog(this.Window);
			}
		}

		protected override IDataConnectionSupport GetConnectionSupport(string connection, SchemaExportTemplate template)
		{
			IDataConnectionSupport source = base.GetConnectionSupport(connection, template);

			string password;
			// A missing and an empty password are treated alike.
			if (!source.DataConnectionModel.TryGetParameter<string>("Password", out password) || string.IsNullOrEmpty(password))
			{
				// Only when the template's stored connection string carries a password is a fresh
				// connection created from the template model; otherwise the base result stands.
				OracleConnectionStringBuilder builder = new OracleConnectionStringBuilder(template.DataConnectionModel.ConnectionString);
				if (!string.IsNullOrEmpty(builder.Password))
					return ServiceManager.GetService<IDataConnectionService>().CreateConnection(template.DataConnectionModel, true, null, true).ConnectionSupport;
			}
			return source;
		}

		protected override void InitSpecificConstants()
		{
			// The base runs first, so the Oracle texts assigned below override its values.
			base.InitSpecificConstants();
			this.schemaExportBeginHeader = SytaTor.SR.DatabaseBackupStarted;
			this.schemaExportEndHeader = SytaTor.SR.DatabaseBackupFinished;
			this.warningSchemaPrefixes = SytaTor.Oracle.OracleSR.WarningSchemaPrefixes;
			this.nothingToExport = OracleSR.SchemaErrorNothingToBackup;
			this.noTablesForData = OracleSR.SchemaExportErrorNoTablesForData;
			this.selectObjectsText = OracleSR.SchemaExportContentPage_Description;
			this.saveDialogFilter = OracleSR.SchemaExportProjectDialogFilter;
			this.schemaExportExportingSchemaText = OracleSR.SchemaExportWizardDdlExportingSchema;
			this.selectSchemaToExport = OracleSR.SchemaExportSelectSchemaToExport;
		}

		protected override void RegisterPages()
		{
			// Base pages are registered first; these six follow in the order connection, objects,
			// DDL options, errors, progress, finish.
			base.RegisterPages();
			this.RegisterPage(typeof(SchemaExportConnectionPage), "PageSchemaConnection", OracleSR.SchemaExportConnectionPage_Caption, OracleSR.SchemaExportConnectionPage_Description, HelpKeywords.SchemaExportConnectionPage);
			// The Oracle objects page, which lists objects by bare name, is used here in place of
			// the generic one.
			this.RegisterPage(typeof(OracleSchemaExportObjectsPage), "PageSchemaMode", OracleSR.SchemaExportContentPage_Caption, OracleSR.SchemaExportContentPage_Description, HelpKeywords.SchemaExportObjectsPage);
			this.RegisterPage(typeof(DdlOptionsPage), "PageDdlOptions", OracleSR.SchemaExportOptionsPage_Caption, OracleSR.SchemaExportOptionsPage_Description, HelpKeywords.SchemaExportOptionsPage);
			this.RegisterPage(this.ErrorOptionsPageType, "PageErrorsOptions", SytaTor.SR.ErrorOptionsPage_Caption, SytaTor.SR.ErrorOptionsPage_Description, HelpKeywords.SchemaExportErrorsPage);
			this.RegisterPage(typeof(ProgressPage), "PageProgress", OracleSR.SchemaExportProgressPage_Caption, SytaTor.SR.ProgressPage_Description, HelpKeywords.SchemaExportProgressPage);
			this.RegisterPage(typeof(SchemaExportFinishPage), "PageFinish", OracleSR.SchemaExportFinishPage_Caption, SytaTor.DbStringsRes.FinishPage_Description, HelpKeywords.SchemaExportFinishPage);
		}
	}
}

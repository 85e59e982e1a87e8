/*
 * Declares the Oracle schema export's options as boolean properties. Category sorts each one into
 * Common, Tables/Views or DataBackup. StringResource and FullDescription name the caption and
 * description keys in the given resource class, and DefaultValue gives each option's starting
 * value.
 */
using System.ComponentModel;
using Devart.Shell;

namespace Devart.SytaTor.Oracle
{
	/// <summary>
	/// The options of the Oracle schema export (wizard and /schemaexport): what the script holds
	/// of the objects and around their data. Its name is the wizard's optionGroupName and the
	/// command line's SchemaExportOptionGroupName.
	/// </summary>
	[OptionGroup(Name = "OracleSchemaExportWizard", Feature = "SchemaExportImport")]
	internal sealed class OracleSchemaExportOptionGroup : SchemaExportOptionGroup
	{
		/// <summary>
		/// Built on the Oracle provider's container, whoever creates the group.
		/// </summary>
		public OracleSchemaExportOptionGroup()
			: base(ServiceManager.GetContainer(Constants.OracleProviderId))
		{
		}

		/// <summary>
		/// The localized wizard caption, used wherever the group is shown as text.
		/// </summary>
		public override string ToString()
		{
			return OracleSR.UserSettings_OracleSchemaExportWizardCaption;
		}

		/// <summary>
		/// Resource keys are passed as strings, so a key renamed in SR, UIRes, OracleSR or
		/// OracleSchemaExportRes is not caught at compile time.
		/// </summary>
		[Category("Common")]
		[StringResource(typeof(SR), "DdlOption_FormatDDLText")]
		[FullDescription(typeof(SR), "DdlOptionDescription_FormatDDLText")]
		[DefaultValue(false)]
		[Persistent]
		public bool FormatDdlText { get; set; }

		[Category("Common")]
		[StringResource(typeof(SR), "DdlOption_GenerateComments")]
		[FullDescription(typeof(SR), "DdlOptionDescription_GenerateComments")]
		[DefaultValue(true)]
		[Persistent]
		public bool GenerateComments { get; set; }

		/// <summary>
		/// The caption comes from UIRes and the description from SR.
		/// </summary>
		[Category("Common")]
		[StringResource(typeof(UIRes), "AdvancedOptions_QuoteIdentifiers")]
		[FullDescription(typeof(SR), "QuoteIdentifiers_Description")]
		[DefaultValue(false)]
		[Persistent]
		public bool QuoteObjectNames { get; set; }

		[Category("Common")]
		[StringResource(typeof(SR), "DdlOption_UseSchemaNamePrefix")]
		[FullDescription(typeof(SR), "DdlOptionDescription_UseSchemaNamePrefix")]
		[DefaultValue(true)]
		[Persistent]
		public bool UseSchemaNamePrefix { get; set; }

		[Category("Common")]
		[StringResource(typeof(SR), "DdlOption_IncludePermissions")]
		[FullDescription(typeof(SR), "DdlOptionDescription_IncludePermissions")]
		[DefaultValue(false)]
		[Persistent]
		public bool IncludePermissions { get; set; }

		[Category("Common")]
		[StringResource(typeof(OracleSR), "DdlOption_ExcludeDollarContained")]
		[FullDescription(typeof(OracleSR), "DdlOptionDescription_ExcludeDollarContained")]
		[DefaultValue(true)]
		[Persistent]
		public bool ExcludeDollarContained { get; set; }

		[Category("Common")]
		[StringResource(typeof(OracleSR), "DdlOption_IncludeBodies")]
		[FullDescription(typeof(OracleSR), "DdlOptionDescription_IncludeBodies")]
		[DefaultValue(true)]
		[Persistent]
		public bool IncludeBodies { get; set; }

		[Category("Common")]
		[StringResource(typeof(SR), "DdlOption_UseCreateOrReplace")]
		[FullDescription(typeof(SR), "DdlOptionDescription_UseCreateOrReplace")]
		[DefaultValue(false)]
		[Persistent]
		public bool UseCreateOrReplace { get; set; }

		[Category("Common")]
		[StringResource(typeof(OracleSR), "DdlOption_IncludeUseDatabase")]
		[FullDescription(typeof(OracleSR), "DdlOptionDescription_IncludeUseDatabase")]
		[DefaultValue(false)]
		[Persistent]
		public bool IncludeUseDatabase { get; set; }

		/// <summary>
		/// Its texts in OracleSchemaExportRes describe a CONNECT to the exported connection at the
		/// start of the script.
		/// </summary>
		[Category("Common")]
		[StringResource(typeof(OracleSchemaExportRes), "DdlOption_IncludeConnectCommand")]
		[FullDescription(typeof(OracleSchemaExportRes), "DdlOptionDescription_IncludeConnectCommand")]
		[DefaultValue(false)]
		[Persistent]
		public bool IncludeConnectCommand { get; set; }

		/// <summary>
		/// Its texts describe writing the connection's password in that CONNECT statement; it
		/// defaults to false, like IncludeConnectCommand.
		/// </summary>
		[Category("Common")]
		[StringResource(typeof(OracleSchemaExportRes), "DdlOption_WritePasswordForConnectCommand")]
		[FullDescription(typeof(OracleSchemaExportRes), "DdlOptionDescription_WritePasswordForConnectCommand")]
		[DefaultValue(false)]
		[Persistent]
		public bool WritePasswordForConnectCommand { get; set; }

		/// <summary>
		/// Tables/Views options; all default to true except IgnoreColumnDefaultValues.
		/// </summary>
		[Category("Tables/Views")]
		[StringResource(typeof(SR), "DdlOption_IncludeConstraints")]
		[FullDescription(typeof(SR), "DdlOptionDescription_IncludeConstraints")]
		[DefaultValue(true)]
		[Persistent]
		public bool IncludeConstraints { get; set; }

		[Category("Tables/Views")]
		[StringResource(typeof(SR), "DdlOption_IncludeIndexes")]
		[FullDescription(typeof(SR), "DdlOptionDescription_IncludeIndexes")]
		[DefaultValue(true)]
		[Persistent]
		public bool IncludeIndexes { get; set; }

		[Category("Tables/Views")]
		[StringResource(typeof(SR), "DdlOption_IncludeComments")]
		[FullDescription(typeof(SR), "DdlOptionDescription_IncludeComments")]
		[DefaultValue(true)]
		[Persistent]
		public bool IncludeComments { get; set; }

		[Category("Tables/Views")]
		[StringResource(typeof(OracleSR), "DdlOption_IncludeTablespaces")]
		[FullDescription(typeof(OracleSR), "DdlOptionDescription_IncludeTablespaces")]
		[DefaultValue(true)]
		[Persistent]
		public bool IncludeTablespaces { get; set; }

		/// <summary>
		/// The property name differs from its resource keys, which use ExcludeColumnDefaultValues.
		/// </summary>
		[Category("Tables/Views")]
		[StringResource(typeof(SR), "DdlOption_ExcludeColumnDefaultValues")]
		[FullDescription(typeof(SR), "DdlOptionDescription_ExcludeColumnDefaultValues")]
		[DefaultValue(false)]
		[Persistent]
		public bool IgnoreColumnDefaultValues { get; set; }

		/// <summary>
		/// Oracle's triggers are scripted as objects of their own, not with their tables.
		/// </summary>
		[Browsable(false)]
		public override bool IncludeDMLTriggers
		{
			// Always false, whatever was assigned.
			get
			{
				return false;
			}
			// Assignments are dropped, so this option can never be turned on.
			set
			{
			}
		}

		/// <summary>
		/// DataBackup options; IncludeColumnNames and IncludeCommit default to true, and
		/// DisableConstraints defaults to false.
		/// </summary>
		[Category("DataBackup")]
		[StringResource(typeof(SR), "DdlOption_IncludeColumnNames")]
		[FullDescription(typeof(SR), "DdlOptionDescription_IncludeColumnNames")]
		[DefaultValue(true)]
		[Persistent]
		public bool IncludeColumnNames { get; set; }

		[Category("DataBackup")]
		[StringResource(typeof(OracleSR), "DdlOption_IncludeCommit")]
		[FullDescription(typeof(OracleSR), "DdlOptionDescription_IncludeCommit")]
		[DefaultValue(true)]
		[Persistent]
		public bool IncludeCommit { get; set; }

		/// <summary>
		/// The foreign keys of a table are disabled while its rows are inserted, and enabled after.
		/// </summary>
		[Category("DataBackup")]
		[StringResource(typeof(OracleSchemaExportRes), "DdlOption_DisableConstraints")]
		[FullDescription(typeof(OracleSchemaExportRes), "DdlOptionDescription_DisableConstraints")]
		[DefaultValue(false)]
		[Persistent]
		public bool DisableConstraints { get; set; }
	}
}

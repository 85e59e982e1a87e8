/*
 * Holds the Oracle "Generate Script As" settings as persistent, categorized options and turns them
 * into schema comparison options. Each member's Category attribute places it under one of the
 * categories declared on the class, with its label and description taken from resource keys.
 * CreateComparisonOptions starts from the base options, adds a SimpleOptionGroup of values passed
 * through unchanged, and then sets further keys, several of them inverted from Include flags. The
 * group's Name, OracleGenerateScriptAs, is the string that OracleProfileDdlOptionsControl adds
 * when the ScriptGeneratorDdlCommands feature is available.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Devart.SytaTor;
using Devart.SytaTor.SchemaTools;
using Devart.Shell;
using Obfuscation;
using Devart.Shell.Common.OptionGroup;

namespace Devart.SytaTor.Oracle
{
	/// <summary>
	/// The CategoryInfo attributes declare the category keys used by member Category attributes,
	/// together with their label and description resources, sort order and level. Four of them set
	/// OverrideBaseDefinition; SQLPlus does not, and it takes its texts from OracleSR.
	/// </summary>
	[CategoryInfo(category: "Common", resource: typeof(DbStringsRes),
		nameStringId: "DdlOptionsCategory_Common", descriptionStringId: "DdlOptionsCategoryDescription_General",
		order: 18, level: 0, OverrideBaseDefinition = true)]
	[CategoryInfo(category: "DataBackup", resource: typeof(DbStringsRes),
		nameStringId: "DdlOptionsCategory_Data", descriptionStringId: "DdlOptionsCategoryDescription_Data",
		order: 1602, level: 2, OverrideBaseDefinition = true)]
	[CategoryInfo(category: "Partitioning", resource: typeof(DbStringsRes),
		nameStringId: "DdlOptionsCategory_Partitions", descriptionStringId: "DdlOptionsCategoryDescription_Partitions",
		order: 1007, level: 3, OverrideBaseDefinition = true)]
	[CategoryInfo(category: "SQLPlus", resource: typeof(OracleSR),
		nameStringId: "DdlOption_IncludeSQLPlus", descriptionStringId: "DdlOptionDescription_IncludeSQLPlus",
		order: 1218, level: 4)]
	[CategoryInfo(category: "Tables/Views", resource: typeof(DbStringsRes),
		nameStringId: "DdlOptionsCategory_TablesAndViews", descriptionStringId: "DdlOptionsCategoryDescription_Tables",
		order: 1009, level: 1, OverrideBaseDefinition = true)]
	[OptionGroup(Name = "OracleGenerateScriptAs",
		Feature = "SchemaTools")]
	[OptionGroupController(typeof(OracleGenerateScriptAsOptionGroupController))]
	internal sealed class OracleGenerateScriptAsOptionGroup : SchemaExportOptionGroup
	{
		/// <summary>
		/// Binds the group to the service container for the Oracle provider id. Clone goes through
		/// this constructor, so copies get the same container.
		/// </summary>
		public OracleGenerateScriptAsOptionGroup()
			: base(ServiceManager.GetContainer(Constants.OracleProviderId))
		{
		}

		/// <summary>
		/// Returns a resource string instead of the type name, so wherever the group is turned into
		/// text, that resource text is shown.
		/// </summary>
		public override string ToString()
		{
			return SR.ShemaExportGenerateScriptAs;
		}

		#region Common

		/// <summary>
		/// DefaultValue only declares a default and does not assign one, which is why some fields
		/// below also carry a matching initializer.
		/// </summary>
		[Category("Common")]
		[StringResource(typeof(SR), "DdlOption_FormatDDLText")]
		[FullDescription(typeof(SR), "DdlOptionDescription_FormatDDLText")]
		[DefaultValue(true)]
		[Persistent]
		public bool FormatDdlText { get; set; }

		[Category("Common")]
		[StringResource(typeof(SR), "DdlOption_GenerateComments")]
		[FullDescription(typeof(SR), "DdlOptionDescription_GenerateComments")]
		[DefaultValue(true)]
		[Persistent]
		public bool GenerateComments { get; set; }

		[Category("Common")]
		[StringResource(typeof(OracleSR), "DdlOption_IncludeCommit")]
		[FullDescription(typeof(OracleSR), "DdlOptionDescription_IncludeCommit")]
		[DefaultValue(true)]
		[Persistent]
		public bool IncludeCommit { get; set; }

		[Category("Common")]
		[StringResource(typeof(SytaTor.UIRes), "AdvancedOptions_QuoteIdentifiers")]
		[FullDescription(typeof(SR), "QuoteIdentifiers_Description")]
		[Persistent]
		[DefaultValue(false)]
		public bool QuoteObjectNames { get; set; }

		[Category("Common")]
		[StringResource(typeof(SR), "DdlOption_IncludePermissions")]
		[FullDescription(typeof(SR), "DdlOptionDescription_IncludePermissions")]
		[Persistent]
		[DefaultValue(false)]
		public bool IncludePermissions { get; set; }

		[FullDescription(typeof(SR), "DdlOptionDescription_UseSchemaNamePrefix")]
		[StringResource(typeof(SR), "DdlOption_UseSchemaNamePrefix")]
		[DefaultValue(true)]
		[Persistent]
		[Category("Common")]
		public bool UseSchemaNamePrefix;

		[Category("Common")]
		[StringResource(typeof(SR), "DdlOption_UseCreateOrReplace")]
		[FullDescription(typeof(SR), "DdlOptionDescription_UseCreateOrReplace")]
		[DefaultValue(false)]
		[Persistent]
		public bool UseCreateOrReplace { get; set; }

		[Category("Common")]
		[StringResource(typeof(OracleSR), "DdlOption_IncludeNLSParameters")]
		[FullDescription(typeof(OracleSR), "DdlOptionDescription_IncludeNLSParameters")]
		[DefaultValue(true)]
		[Persistent]
		public bool IncludeNLSParameters { get; set; }
		#endregion

		#region TablesAndViews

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
		[StringResource(typeof(SR), "DdlOption_IncludePartitionClause")]
		[FullDescription(typeof(SR), "DdlOptionDescription_IncludePartitionClause")]
		[DefaultValue(true)]
		[Persistent]
		public bool IncludePartitionClause { get; set; }

		/// <summary>
		/// Declared in the TablesAndViews region, but its Category is Common, so it shows under
		/// Common. The initializer makes a new instance start at the declared default of true.
		/// </summary>
		[Category("Common")]
		[StringResource(typeof(OracleSR), "DdlOption_IncludeBodies")]
		[FullDescription(typeof(OracleSR), "DdlOptionDescription_IncludeBodies")]
		[DefaultValue(true)]
		[Persistent]
		public bool IncludeBodies = true;

		[Category("Tables/Views")]
		[StringResource(typeof(OracleSR), "DdlOption_ExcludePartitionListForLocalIndex")]
		[FullDescription(typeof(OracleSR), "DdlOptionDescription_ExcludePartitionListForLocalIndex")]
		[DefaultValue(false)]
		[Persistent]
		public bool ExcludePartitionListForLocalIndex;

		[Category("Tables/Views")]
		[StringResource(typeof(OracleSR), "DdlOption_ExcludeStartNextForMView")]
		[FullDescription(typeof(OracleSR), "DdlOptionDescription_ExcludeStartNextForMView")]
		[DefaultValue(true)]
		[Persistent]
		public bool ExcludeStartNextForMView = true;

		[Category("Tables/Views")]
		[Devart.Shell.StringResource(typeof(SR), "DdlOption_ListIndividualHashPartitions")]
		[Devart.Shell.FullDescription(typeof(SR), "DdlOptionDescription_ListIndividualHashPartitions")]
		[System.ComponentModel.DefaultValue(true)]
		[Persistent]
		public bool ListIndividualHashPartitions { get; set; }

		[Category("Tables/Views")]
		[StringResource(typeof(OracleSR), "DdlOption_IncludePhysicalAttributesClause")]
		[FullDescription(typeof(OracleSR), "DdlOptionDescription_IncludePhysicalAttributesClause")]
		[DefaultValue(true)]
		[Persistent]
		public bool IncludePhysicalAttributesClause = true;

		[Category("Tables/Views")]
		[StringResource(typeof(OracleSR), "DdlOption_IncludeTablespaces")]
		[FullDescription(typeof(OracleSR), "DdlOptionDescription_IncludeTablespaces")]
		[DefaultValue(true)]
		[Persistent]
		public bool IncludeTablespaces = true;

		/// <summary>
		/// Overrides the base member only to place it under Tables/Views. As an auto-property, it
		/// keeps its value in its own backing field rather than in any base implementation.
		/// </summary>
		[Category("Tables/Views")]
		public override bool IncludeDMLTriggers { get; set; }

		[Category("Tables/Views")]
		[StringResource(typeof(SR), "DdlOption_IncludeCascadeConstraints")]
		[FullDescription(typeof(SR), "DdlOptionDescription_IncludeCascadeConstraints")]
		[DefaultValue(false)]
		[Persistent]
		public bool IncludeCascadeConstraints;

		[Category("Tables/Views")]
		[StringResource(typeof(SR), "DdlOption_IncludePurge")]
		[FullDescription(typeof(SR), "DdlOptionDescription_IncludePurge")]
		[DefaultValue(false)]
		[Persistent]
		public bool IncludePurge;
		#endregion

		#region Partitioning

		/// <summary>
		/// The region name does not decide placement: both members here name Tables/Views as their
		/// category, so they appear there.
		/// </summary>
		[Category("Tables/Views")]
		[StringResource(typeof(OracleSR), "DdlOption_IncludePartitionTablespace")]
		[FullDescription(typeof(OracleSR), "DdlOptionDescription_IncludePartitionTablespace")]
		[DefaultValue(false)]
		[Persistent]
		public bool IncludePartitionTablespace;

		[Category("Tables/Views")]
		[StringResource(typeof(OracleSR), "DdlOption_IncludeIndexPartitionTablespace")]
		[FullDescription(typeof(OracleSR), "DdlOptionDescription_IncludeIndexPartitionTablespace")]
		[DefaultValue(false)]
		[Persistent]
		public bool IncludeIndexPartitionTablespace;
		#endregion

		#region DataBackup

		[Category("DataBackup")]
		[StringResource(typeof(SR), "DdlOption_IncludeColumnNames")]
		[FullDescription(typeof(SR), "DdlOptionDescription_IncludeColumnNames")]
		[DefaultValue(true)]
		[Persistent]
		public bool IncludeColumnNames { get; set; }

		#endregion

		[Category("Tables/Views")]
		[StringResource(typeof(SR), "DdlOption_ExcludeColumnDefaultValues")]
		[FullDescription(typeof(SR), "DdlOptionDescription_ExcludeColumnDefaultValues")]
		[DefaultValue(false)]
		[Persistent]
		public bool IgnoreColumnDefaultValues;

		[Category("SQLPlus")]
		[StringResource(typeof(OracleSR), "DdlOption_IncludeDefine")]
		[FullDescription(typeof(OracleSR), "DdlOptionDescription_IncludeDefine")]
		[DefaultValue(true)]
		[Persistent]
		public bool IncludeDefine { get; set; }

		[Category("SQLPlus")]
		[StringResource(typeof(OracleSR), "DdlOption_IncludeSqlBlankLines")]
		[FullDescription(typeof(OracleSR), "DdlOptionDescription_IncludeSqlBlankLines")]
		[Persistent]
		[DefaultValue(true)]
		public bool IncludeSqlBlankLines { get; set; }

		/// <summary>
		/// Persisted, but unlike the other settings it has no Category, StringResource or
		/// FullDescription attribute. Its default is the enum's zero value.
		/// </summary>
		[Persistent]
		[DefaultValue(default(GeneateScriptType))]
		public GeneateScriptType GeneateScriptType { get; set; }

		/// <summary>
		/// The bools are copied by value when they are passed in, so the returned options reflect
		/// this group's values at the time of the call. Changes made to the properties afterwards
		/// do not reach options that were already returned.
		/// </summary>
		public override ISchemaComparisonOptions CreateComparisonOptions()
		{
			ISchemaComparisonOptions options = base.CreateComparisonOptions();

			var optionGroup = new SimpleOptionGroup();
			options.RegisterOptionGroup(optionGroup);

			// nameof ties each key to its member's name, so renaming a property or field here also
			// changes the key that readers of the options look up.
			optionGroup.AddOption(nameof(FormatDdlText), FormatDdlText);
			optionGroup.AddOption(nameof(IncludeCascadeConstraints), IncludeCascadeConstraints);
			optionGroup.AddOption(nameof(IncludeCommit), IncludeCommit);
			optionGroup.AddOption(nameof(IncludePhysicalAttributesClause), IncludePhysicalAttributesClause);
			optionGroup.AddOption(nameof(IncludePurge), IncludePurge);
			optionGroup.AddOption(nameof(IncludePermissions), IncludePermissions);
			optionGroup.AddOption(nameof(IncludeTablespaces), IncludeTablespaces);
			optionGroup.AddOption(nameof(ExcludeStartNextForMView), ExcludeStartNextForMView);
			optionGroup.AddOption(nameof(IncludeIndexes), IncludeIndexes);
			optionGroup.AddOption(nameof(IncludeComments), IncludeComments);
			optionGroup.AddOption(nameof(ExcludePartitionListForLocalIndex), ExcludePartitionListForLocalIndex);
			optionGroup.AddOption(nameof(IncludeDefine), IncludeDefine);
			optionGroup.AddOption(nameof(IncludeNLSParameters), IncludeNLSParameters);
			optionGroup.AddOption(nameof(IncludeSqlBlankLines), IncludeSqlBlankLines);

			// Inverted mapping: the key is ExcludeComments, so GenerateComments true gives false,
			// and false gives true.
			options.SetValue("ExcludeComments", !GenerateComments);
			options.SetValue(nameof(UseSchemaNamePrefix), UseSchemaNamePrefix);
			options.SetValue(nameof(IgnoreColumnDefaultValues), IgnoreColumnDefaultValues);
			options.SetValue(nameof(IncludeBodies), IncludeBodies);
			options.SetValue(nameof(UseCreateOrReplace), UseCreateOrReplace);
			options.SetValue(nameof(IncludePartitionClause), IncludePartitionClause);
			options.SetValue(nameof(ListIndividualHashPartitions), ListIndividualHashPartitions);
			options.SetValue(nameof(IncludeIndexPartitionTablespace), IncludeIndexPartitionTablespace);
			options.SetValue(nameof(IncludePartitionTablespace), IncludePartitionTablespace);
			options.SetValue(nameof(IncludeColumnNames), IncludeColumnNames);

			// One switch drives five Ignore keys. IncludeConstraints true sets all five to false,
			// and false sets all five to true, so this group cannot choose constraint kinds
			// separately.
			options.SetValue("IgnoreForeignKeys", !IncludeConstraints);
			options.SetValue("IgnoreNotNullConstraints", !IncludeConstraints);
			options.SetValue("IgnoreCheckConstraints", !IncludeConstraints);
			options.SetValue("IgnoreUniqueConstraints", !IncludeConstraints);
			options.SetValue("IgnorePrimaryKeys", !IncludeConstraints);
			// IncludePermissions is also added unchanged to the option group above; here the
			// options receive its inverse, so true gives IgnorePermissions false.
			options.SetValue("IgnorePermissions", !IncludePermissions);

			options.SetValue(nameof(QuoteObjectNames), QuoteObjectNames);
			// As with permissions, IncludePhysicalAttributesClause appears twice: unchanged in the
			// option group and inverted here, so true gives IgnorePhysicalAttributes false.
			options.SetValue("IgnorePhysicalAttributes", !IncludePhysicalAttributesClause);
			return options;
		}

		/// <summary>
		/// Creates the copy through the parameterless constructor, so it shares the Oracle provider
		/// container, then passes it to CopyTo before returning it as object.
		/// </summary>
		public override object Clone()
		{
			var optionGroup = new OracleGenerateScriptAsOptionGroup();
			CopyTo(optionGroup);
			return optionGroup;
		}
	}
}

/*
 * Holds bool script-generation settings for one database provider's project wizard, each marked
 * Persistent and given localized caption and description keys, a display category and a
 * DefaultValue for a property-grid style editor. The class attributes name a controller type and
 * the option group, and declare four display categories that the properties select through
 * Category. The constructor binds the group to a service container looked up by a provider id, and
 * Clone builds a new instance the same way before copying values into it. GetValue,
 * IsOptionSupported and the IncludeDMLTriggers override hide DML trigger scripting and answer an
 * inverted permissions option that has no property of its own.
 */
using System.ComponentModel;
using Devart.Shell;
using Devart.Shell.Common.OptionGroup;
using Devart.Shell.UI;

namespace Devart.SytaTor.Oracle
{
	/// <summary>
	/// Each CategoryInfo ties a category key used by the Category attributes below to a resource
	/// type and two resource keys for its caption and description, followed by two numbers.
	/// </summary>
	[Devart.Shell.OptionGroupController(typeof(Devart.SytaTor.Oracle.OracleProjectOptionGroupController))]
	[Devart.Shell.OptionGroup(Feature = "Projects", Name = "OracleProjectWizard")]
	[Devart.Shell.CategoryInfo("Tables/Views", typeof(Devart.SytaTor.DbStringsRes), "DdlOptionsCategory_TablesAndViews", "DdlOptionsCategoryDescription_Tables", 1009, 1, OverrideBaseDefinition=true)]
	[Devart.Shell.CategoryInfo("Partitioning", typeof(Devart.SytaTor.DbStringsRes), "DdlOptionsCategory_Partitions", "DdlOptionsCategoryDescription_Partitions", 1007, 2, OverrideBaseDefinition=true)]
	[Devart.Shell.CategoryInfo("SQLPlus", typeof(Devart.SytaTor.Oracle.OracleSR), "DdlOption_IncludeSQLPlus", "DdlOptionDescription_IncludeSQLPlus", 1218, 3)]
	[Devart.Shell.CategoryInfo("Common", typeof(Devart.SytaTor.DbStringsRes), "DdlOptionsCategory_Common", "DdlOptionsCategoryDescription_General", 18, 0, OverrideBaseDefinition=true)]
    internal sealed class OracleProjectOptionGroup : Devart.SytaTor.SchemaExportOptionGroup
	{
		/// <summary>
		/// Passes the base the container returned for the provider id constant, so instances made
		/// by Clone are bound the same way as ones made directly.
		/// </summary>
		public OracleProjectOptionGroup()
			: base(Devart.Shell.ServiceManager.GetContainer(Devart.SytaTor.Constants.OracleProviderId))
		{
		}
		
		/// <summary>
		/// Returns the localized wizard caption from the resource class, so wherever the group is
		/// turned into text, such as a list or grid entry, it shows that caption instead of the
		/// type name.
		/// </summary>
		public override string ToString()
		{
			return Devart.SytaTor.Oracle.OracleSR.UserSettings_OracleProjectWizardCaption;
		}

		/// <summary>
		/// The initializer makes a new instance start at true, matching DefaultValue; a property
		/// grid compares against DefaultValue to decide whether the value shows as changed and what
		/// Reset restores.
		/// </summary>
		[Devart.Shell.StringResource(typeof(Devart.SytaTor.Oracle.OracleSR), "DdlOption_IncludeTablespaces")]
		[Devart.Shell.FullDescription(typeof(Devart.SytaTor.Oracle.OracleSR), "DdlOptionDescription_IncludeTablespaces")]
		[System.ComponentModel.Category("Tables/Views")]
		[Devart.Shell.Persistent]
		[System.ComponentModel.DefaultValue(true)]
        public bool IncludeTablespaces { get; set; } = true;

        /// <summary>
        /// Placed in the Common category, whose caption and description come from the CategoryInfo
        /// entry registered for the Common key.
        /// </summary>
        [Devart.Shell.StringResource(typeof(Devart.SytaTor.SR), "DdlOption_FormatDDLText")]
        [Devart.Shell.FullDescription(typeof(Devart.SytaTor.SR), "DdlOptionDescription_FormatDDLText")]
		[Devart.Shell.Persistent]
		[System.ComponentModel.Category("Common")]
		[System.ComponentModel.DefaultValue(true)]
		public bool FormatDdlText
		{
			get;
			set;
		}

		[Devart.Shell.StringResource(typeof(Devart.SytaTor.SR), "DdlOption_GenerateComments")]
		[Devart.Shell.FullDescription(typeof(Devart.SytaTor.SR), "DdlOptionDescription_GenerateComments")]
		[Devart.Shell.Persistent]
		[System.ComponentModel.Category("Common")]
		[System.ComponentModel.DefaultValue(true)]
		public bool GenerateComments
		{
			get;
			set;
		}

		/// <summary>
		/// Also read, inverted, through GetValue when a caller asks for IgnorePermissions.
		/// </summary>
		[Devart.Shell.StringResource(typeof(Devart.SytaTor.SR), "DdlOption_IncludePermissions")]
		[Devart.Shell.FullDescription(typeof(Devart.SytaTor.SR), "DdlOptionDescription_IncludePermissions")]
		[Devart.Shell.Persistent]
		[System.ComponentModel.Category("Common")]
		[System.ComponentModel.DefaultValue(false)]
		public bool IncludePermissions
		{
			get;
			set;
		}

		/// <summary>
		/// Initialized to true, in step with its DefaultValue, and its text keys come from the
		/// provider-specific resource class rather than SR.
		/// </summary>
		[Devart.Shell.StringResource(typeof(Devart.SytaTor.Oracle.OracleSR), "DdlOption_ExcludeDollarContained")]
		[Devart.Shell.FullDescription(typeof(Devart.SytaTor.Oracle.OracleSR), "DdlOptionDescription_ExcludeDollarContained")]
		[Devart.Shell.Persistent]
		[System.ComponentModel.Category("Common")]
		[System.ComponentModel.DefaultValue(true)]
        public bool ExcludeDollarContained { get; set; } = true;

		[Devart.Shell.StringResource(typeof(Devart.SytaTor.Oracle.OracleSR), "DdlOption_IncludeBodies")]
		[Devart.Shell.FullDescription(typeof(Devart.SytaTor.Oracle.OracleSR), "DdlOptionDescription_IncludeBodies")]
		[Devart.Shell.Persistent]
		[System.ComponentModel.Category("Common")]
		[System.ComponentModel.DefaultValue(true)]
        public bool IncludeBodies { get; set; } = true;
        
		[Devart.Shell.StringResource(typeof(Devart.SytaTor.Oracle.OracleSR), "DdlOption_IncludeUseDatabase")]
		[Devart.Shell.FullDescription(typeof(Devart.SytaTor.Oracle.OracleSR), "DdlOptionDescription_IncludeUseDatabase")]
		[Devart.Shell.Persistent]
		[System.ComponentModel.Category("Common")]
		[System.ComponentModel.DefaultValue(false)]
		public bool IncludeUseDatabase
		{
			get;
			set;
		}

		/// <summary>
		/// The caption is looked up in UIRes while the description comes from SR, so the two
		/// strings live in different resource classes.
		/// </summary>
		[Devart.Shell.StringResource(typeof(Devart.SytaTor.UIRes), "AdvancedOptions_QuoteIdentifiers")]
		[Devart.Shell.FullDescription(typeof(Devart.SytaTor.SR), "QuoteIdentifiers_Description")]
		[Devart.Shell.Persistent]
		[System.ComponentModel.Category("Common")]
		[System.ComponentModel.DefaultValue(false)]
		public bool QuoteObjectNames
		{
			get;
			set;
		}

		[Devart.Shell.StringResource(typeof(Devart.SytaTor.SR), "DdlOption_UseSchemaNamePrefix")]
		[Devart.Shell.FullDescription(typeof(Devart.SytaTor.SR), "DdlOptionDescription_UseSchemaNamePrefix")]
		[Devart.Shell.Persistent]
		[System.ComponentModel.Category("Common")]
		[System.ComponentModel.DefaultValue(true)]
		public bool UseSchemaNamePrefix
		{
			get;
			set;
		}
		
		[Devart.Shell.StringResource(typeof(Devart.SytaTor.SR), "DdlOption_UseCreateOrReplace")]
		[Devart.Shell.FullDescription(typeof(Devart.SytaTor.SR), "DdlOptionDescription_UseCreateOrReplace")]
		[Devart.Shell.Persistent]
		[System.ComponentModel.Category("Common")]
		[System.ComponentModel.DefaultValue(false)]
		public bool UseCreateOrReplace
		{
			get;
			set;
		}

		[Devart.Shell.StringResource(typeof(Devart.SytaTor.SR), "DdlOption_ExcludeColumnDefaultValues")]
		[Devart.Shell.FullDescription(typeof(Devart.SytaTor.SR), "DdlOptionDescription_ExcludeColumnDefaultValues")]
		[Devart.Shell.Persistent]
		[System.ComponentModel.Category("Tables/Views")]
		[System.ComponentModel.DefaultValue(false)]
		public bool IgnoreColumnDefaultValues
		{
			get;
			set;
		}

		[Devart.Shell.StringResource(typeof(Devart.SytaTor.SR), "DdlOption_IncludeConstraints")]
		[Devart.Shell.FullDescription(typeof(Devart.SytaTor.SR), "DdlOptionDescription_IncludeConstraints")]
		[Devart.Shell.Persistent]
		[System.ComponentModel.Category("Tables/Views")]
		[System.ComponentModel.DefaultValue(true)]
		public bool IncludeConstraints
		{
			get;
			set;
		}

		[Devart.Shell.StringResource(typeof(Devart.SytaTor.SR), "DdlOption_IncludeIndexes")]
		[Devart.Shell.FullDescription(typeof(Devart.SytaTor.SR), "DdlOptionDescription_IncludeIndexes")]
		[Devart.Shell.Persistent]
		[System.ComponentModel.Category("Tables/Views")]
		[System.ComponentModel.DefaultValue(true)]
		public bool IncludeIndexes
		{
			get;
			set;
		}

		[Devart.Shell.StringResource(typeof(Devart.SytaTor.SR), "DdlOption_IncludeComments")]
		[Devart.Shell.FullDescription(typeof(Devart.SytaTor.SR), "DdlOptionDescription_IncludeComments")]
		[Devart.Shell.Persistent]
		[System.ComponentModel.Category("Tables/Views")]
		[System.ComponentModel.DefaultValue(true)]
		public bool IncludeComments
		{
			get;
			set;
		}

		[Devart.Shell.StringResource(typeof(Devart.SytaTor.Oracle.OracleSR), "DdlOption_ExcludeStartNextForMView")]
		[Devart.Shell.FullDescription(typeof(Devart.SytaTor.Oracle.OracleSR), "DdlOptionDescription_ExcludeStartNextForMView")]
		[Devart.Shell.Persistent]
		[System.ComponentModel.Category("Tables/Views")]
		[System.ComponentModel.DefaultValue(true)]
        public bool ExcludeStartNextForMView { get; set; } = true;

		[Devart.Shell.StringResource(typeof(Devart.SytaTor.SR), "DdlOption_IncludeCascadeConstraints")]
		[Devart.Shell.FullDescription(typeof(Devart.SytaTor.SR), "DdlOptionDescription_IncludeCascadeConstraints")]
		[Devart.Shell.Persistent]
		[System.ComponentModel.Category("Tables/Views")]
		[System.ComponentModel.DefaultValue(false)]
		public bool IncludeCascadeConstraints
		{
			get;
			set;
		}

		[Devart.Shell.StringResource(typeof(Devart.SytaTor.SR), "DdlOption_IncludePurge")]
		[Devart.Shell.FullDescription(typeof(Devart.SytaTor.SR), "DdlOptionDescription_IncludePurge")]
		[Devart.Shell.Persistent]
		[System.ComponentModel.Category("Tables/Views")]
		[System.ComponentModel.DefaultValue(false)]
		public bool IncludePurge
		{
			get;
			set;
		}

		/// <summary>
		/// The explicit false initializer equals what a bool field starts with anyway and keeps the
		/// initial value in line with DefaultValue(false).
		/// </summary>
		[Devart.Shell.StringResource(typeof(Devart.SytaTor.Oracle.OracleSR), "DdlOption_ExcludePartitionListForLocalIndex")]
		[Devart.Shell.FullDescription(typeof(Devart.SytaTor.Oracle.OracleSR), "DdlOptionDescription_ExcludePartitionListForLocalIndex")]
		[Devart.Shell.Persistent]
		[System.ComponentModel.Category("Tables/Views")]
		[System.ComponentModel.DefaultValue(false)]
        public bool ExcludePartitionListForLocalIndex { get; set; } = false;

		[Devart.Shell.StringResource(typeof(Devart.SytaTor.SR), "DdlOption_IncludePartitionClause")]
		[Devart.Shell.FullDescription(typeof(Devart.SytaTor.SR), "DdlOptionDescription_IncludePartitionClause")]
		[Devart.Shell.Persistent]
		[System.ComponentModel.Category("Tables/Views")]
		[System.ComponentModel.DefaultValue(true)]
        public bool IncludePartitionClause { get; set; } = true;

		[Devart.Shell.StringResource(typeof(Devart.SytaTor.Oracle.OracleSR), "DdlOption_IncludePhysicalAttributesClause")]
		[Devart.Shell.FullDescription(typeof(Devart.SytaTor.Oracle.OracleSR), "DdlOptionDescription_IncludePhysicalAttributesClause")]
		[Devart.Shell.Persistent]
		[System.ComponentModel.Category("Tables/Views")]
		[System.ComponentModel.DefaultValue(true)]
        public bool IncludePhysicalAttributesClause { get; set; } = true;

		[Devart.Shell.StringResource(typeof(Devart.SytaTor.Oracle.OracleSR), "DdlOption_IncludeIndexPartitionTablespace")]
		[Devart.Shell.FullDescription(typeof(Devart.SytaTor.Oracle.OracleSR), "DdlOptionDescription_IncludeIndexPartitionTablespace")]
		[Devart.Shell.Persistent]
		[System.ComponentModel.Category("Tables/Views")]
		[System.ComponentModel.DefaultValue(false)]
		public bool IncludeIndexPartitionTablespace
		{
			get;
			set;
		}

		[Devart.Shell.StringResource(typeof(Devart.SytaTor.Oracle.OracleSR), "DdlOption_IncludePartitionTablespace")]
		[Devart.Shell.FullDescription(typeof(Devart.SytaTor.Oracle.OracleSR), "DdlOptionDescription_IncludePartitionTablespace")]
		[Devart.Shell.Persistent]
		[System.ComponentModel.Category("Tables/Views")]
		[System.ComponentModel.DefaultValue(false)]
		public bool IncludePartitionTablespace
		{
			get;
			set;
		}

		[Devart.Shell.StringResource(typeof(Devart.SytaTor.SR), "DdlOption_ListIndividualHashPartitions")]
		[Devart.Shell.FullDescription(typeof(Devart.SytaTor.SR), "DdlOptionDescription_ListIndividualHashPartitions")]
		[Devart.Shell.Persistent]
		[System.ComponentModel.Category("Tables/Views")]
		[System.ComponentModel.DefaultValue(true)]
		public bool ListIndividualHashPartitions
		{
			get;
			set;
		}

		/// <summary>
		/// Pinned to false: the getter ignores any stored state and the setter discards what it is
		/// given, so no assignment, whether from loading, copying or editing, changes what it
		/// reports. Browsable(false) keeps it out of the property grid, and IsOptionSupported also
		/// reports it as unsupported.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public override bool IncludeDMLTriggers
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		/// <summary>
		/// Persistent but hidden from the grid by Browsable(false), so the editor cannot change it
		/// and it holds whatever code assigns, false on a new instance.
		/// </summary>
		[Devart.Shell.Persistent]
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DefaultValue(false)]
		public bool UseDelimiter
		{
			get;
			set;
		}

		/// <summary>
		/// Creates the copy through the public constructor, which binds it to the provider
		/// container, then lets the inherited CopyTo carry this instance's values into it. The
		/// local shares the class name but only names the new object.
		/// </summary>
		public override object Clone()
		{
			OracleProjectOptionGroup OracleProjectOptionGroup = new OracleProjectOptionGroup();
			CopyTo(OracleProjectOptionGroup);
			return OracleProjectOptionGroup;
		}

		/// <summary>
		/// Returns null, so callers asking this group for comparison options receive null.
		/// </summary>
		public override Devart.SytaTor.ISchemaComparisonOptions CreateComparisonOptions()
		{
			return null;
		}

		/// <summary>
		/// IgnorePermissions is answered as the negation of IncludePermissions: with
		/// IncludePermissions at its default false, this returns true, boxed as object. The match
		/// is exact and case-sensitive; every other name, IncludePermissions included, goes to the
		/// base lookup.
		/// </summary>
		public override object GetValue(string optionName)
		{
			if (optionName == "IgnorePermissions")
			{
				return !IncludePermissions;
			}
			return base.GetValue(optionName);
		}

		/// <summary>
		/// Both DML trigger names are refused before the base is asked, because &amp;&amp; stops at
		/// the first false operand: "IncludeDMLTriggers" returns false without calling the base,
		/// while "IncludeTablespaces" returns whatever the base decides. The comparison is ordinal
		/// and case-sensitive, so other spellings reach the base.
		/// </summary>
		public override bool IsOptionSupported(string optionName)
		{
			return optionName != "ScriptDMLTriggers" && 
				optionName != "IncludeDMLTriggers" && 
				base.IsOptionSupported(optionName);
		}
	}
}

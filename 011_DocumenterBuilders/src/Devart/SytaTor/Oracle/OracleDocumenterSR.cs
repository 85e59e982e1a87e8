/*
 * Supplies the fixed English texts of the Oracle documenter as expression-bodied static
 * properties, so every read returns the same literal and no resource lookup takes place. Builders
 * pass these captions next to an entry's key, as DatabaseRoleModelBuilder does for a role. Editing
 * a text therefore changes only the caption, never the key that identifies the entry.
 * GetSectionName turns a schema section's internal name into its caption, trying a fixed table
 * first and then a camel-case splitter for any other name.
 */
using System.Text;

namespace Devart.SytaTor.Oracle
{
	/// <summary>
	/// Texts of the Oracle documenter: captions of Oracle objects' properties and sections, and
	/// the schema texts of the console's /document.
	/// </summary>
	public static class OracleDocumenterSR
	{
		/// <summary>
		/// Keeps its trailing space so that a schema name appended after it reads as a separate
		/// word.
		/// </summary>
		public static string DatabaseLoading => "Loading the schema ";
		public static string DocumenterCmdEditor_Schema => "Schema";
		public static string NoSchemaChecked => "Check a schema to document, or the cover page";
		public static string SchemaCommandLineParameterDescription => "The schemas to document, separated by commas, or ALLDATABASES for all of them";
		/// <summary>
		/// A composite format string whose {0} is the slot for the constraint text, so it must pass
		/// through string.Format or a similar call, and any literal brace added to it would need
		/// doubling.
		/// </summary>
		public static string KeyInfoDescriptionCheckConstraint => "Check constraint: {0}";
		public static string MemberNameMembers => "Member of";
		public static string MemberNameObjectTypeBodyProperties => "Type body properties";
		public static string MemberNamePackageBodyProperties => "Package body properties";
		public static string MemberNameRoutinesList => "Routines";
		/// <summary>
		/// Same text as PropertyNameObjectOwner further down; the two are separate properties, so
		/// changing one leaves the other as it is.
		/// </summary>
		public static string PropertyObjectOwner => "Object owner";
		/// <summary>
		/// From here the single-property captions run in alphabetical order of their names to the
		/// end of the list; keep that order when adding one.
		/// </summary>
		public static string PropertyNameAccountLocked => "Account locked";
		public static string PropertyNameAccountStatus => "Account status";
		public static string PropertyNameAdminOption => "Admin option";
		public static string PropertyNameAlias => "Alias";
		public static string PropertyNameArraySize => "Array size";
		/// <summary>
		/// Caption of the Authentication entry in both DatabaseRoleModelBuilder.Build overloads;
		/// the entry key there is its own literal, independent of this text.
		/// </summary>
		public static string PropertyNameAuthentication => "Authentication";
		public static string PropertyNameBackedUp => "Backed up";
		public static string PropertyNameBitmap => "Bitmap";
		public static string PropertyNameBodyName => "Body name";
		public static string PropertyNameBuildMode => "Build mode";
		public static string PropertyNameCache => "Cache";
		public static string PropertyNameCharUsed => "Char used";
		public static string PropertyNameCheckConstraints => "Check constraints";
		public static string PropertyNameClusterName => "Cluster name";
		public static string PropertyNameCommitScn => "Commit SCN";
		public static string PropertyNameCompositeLimit => "Composite limit";
		public static string PropertyNameCompression => "Compression";
		public static string PropertyNameConnectTime => "Connect time";
		public static string PropertyNameConnectTo => "Connect to";
		public static string PropertyNameConstraint => "Constraint";
		public static string PropertyNameCpuPerCall => "CPU per call";
		public static string PropertyNameCpuPerSession => "CPU per session";
		public static string PropertyNameCycle => "Cycle";
		public static string PropertyNameDataTypeOwner => "Data type owner";
		public static string PropertyNameDay => "Day precision";
		public static string PropertyNameDbLink => "DB link";
		public static string PropertyNameDefaultOrNull => "Default on null";
		public static string PropertyNameDefaultTablespace => "Default tablespace";
		public static string PropertyNameDeferrable => "Deferrable";
		public static string PropertyNameDeferred => "Deferred";
		public static string PropertyNameDegree => "Degree";
		public static string PropertyNameDeleteRule => "Delete rule";
		public static string PropertyNameDirection => "Direction";
		public static string PropertyNameEditioning => "Editioning";
		public static string PropertyNameEnabled => "Enabled";
		public static string PropertyNameError => "Error";
		public static string PropertyNameEvent => "Event";
		public static string PropertyNameExternalName => "External name";
		public static string PropertyNameFailedLoginAttempts => "Failed login attempts";
		public static string PropertyNameFastRefreshable => "Fast refreshable";
		public static string PropertyNameFilterColumns => "Filter columns";
		public static string PropertyNameFlashbackArchiveName => "Flashback archive name";
		public static string PropertyNameForce => "Force";
		public static string PropertyNameGenbean => "Generate bean";
		public static string PropertyNameGentables => "Generate tables";
		public static string PropertyNameGentypes => "Generate types";
		public static string PropertyNameHashFunction => "Hash function";
		public static string PropertyNameIdleTime => "Idle time";
		public static string PropertyNameIncludeNewValues => "Include new values";
		public static string PropertyNameIncrement => "Increment";
		public static string PropertyNameIndexName => "Index name";
		public static string PropertyNameIndexOrganized => "Index organized";
		public static string PropertyNameInitialValue => "Initial value";
		public static string PropertyNameInstances => "Instances";
		public static string PropertyNameKeepValues => "Keep values";
		public static string PropertyNameKeyCompression => "Key compression";
		public static string PropertyNameKeySortOrders => "Key sort orders";
		public static string PropertyNameLastRefreshDate => "Last refresh date";
		public static string PropertyNameLastRefreshType => "Last refresh type";
		public static string PropertyNameLocal => "Local";
		/// <summary>
		/// The name and the text differ in wording; code finds the caption by the property name
		/// only, so editing the text does not affect lookups.
		/// </summary>
		public static string PropertyNameLocalReadsPerCall => "Logical reads per call";
		public static string PropertyNameLocalReadsPerSession => "Logical reads per session";
		public static string PropertyNameLocalRollbackSegment => "Local rollback segment";
		public static string PropertyNameLogging => "Logging";
		public static string PropertyNameMaster => "Master";
		public static string PropertyNameMasterRollbackSegment => "Master rollback segment";
		public static string PropertyNameMaxValue => "Max value";
		public static string PropertyNameMinValue => "Min value";
		public static string PropertyNameNestedTable => "Nested table";
		public static string PropertyNameNext => "Next";
		public static string PropertyNameNumberOfKeys => "Number of keys";
		public static string PropertyNameObjectBased => "Object based";
		public static string PropertyNameObjectIdentifierIsPrimaryKey => "Object identifier is primary key";
		public static string PropertyNameObjectName => "Object name";
		public static string PropertyNameObjectOwner => "Object owner";
		public static string PropertyNameOidText => "OID text";
		public static string PropertyNameOrder => "Order";
		public static string PropertyNameOverload => "Overload";
		public static string PropertyNamePartitioned => "Partitioned";
		public static string PropertyNamePartitioning => "Partitioning";
		public static string PropertyNamePasswordExpired => "Password expired";
		public static string PropertyNamePasswordGraceTime => "Password grace time";
		public static string PropertyNamePasswordLifeTime => "Password life time";
		public static string PropertyNamePasswordLockTime => "Password lock time";
		public static string PropertyNamePasswordPrivateSga => "Private SGA";
		/// <summary>
		/// Caption of the PasswordRequired entry in both DatabaseRoleModelBuilder.Build overloads.
		/// </summary>
		public static string PropertyNamePasswordRequired => "Password required";
		public static string PropertyNamePasswordReuseMax => "Password reuse max";
		public static string PropertyNamePasswordReuseTime => "Password reuse time";
		public static string PropertyNamePasswordVerifyFunction => "Password verify function";
		public static string PropertyNamePeriod => "Temporal validity periods";
		public static string PropertyNamePeriodEnd => "Period end column";
		public static string PropertyNamePeriodStart => "Period start column";
		public static string PropertyNamePrimary => "Primary";
		public static string PropertyNameProfile => "Profile";
		public static string PropertyNameProfiles => "Profiles";
		public static string PropertyNamePurgeAsynchronous => "Purge asynchronous";
		public static string PropertyNamePurgeInterval => "Purge interval";
		public static string PropertyNamePurgeIntervalType => "Purge interval type";
		public static string PropertyNamePurgeStart => "Purge start";
		public static string PropertyNameReadOnly => "Read only";
		public static string PropertyNameRebuilt => "Rebuilt";
		public static string PropertyNameReference => "Reference";
		public static string PropertyNameReferencingName => "Referencing name";
		public static string PropertyNameRefreshMethod => "Refresh method";
		public static string PropertyNameRefreshMode => "Refresh mode";
		public static string PropertyNameRefreshType => "Refresh type";
		public static string PropertyNameRely => "Rely";
		public static string PropertyNameRestrictions => "Restrictions";
		public static string PropertyNameResultCache => "Result cache";
		public static string PropertyNameReverse => "Reverse";
		public static string PropertyNameRewriteCapability => "Rewrite capability";
		public static string PropertyNameRewriteEnabled => "Rewrite enabled";
		public static string PropertyNameRoles => "Roles";
		public static string PropertyNameRowMovement => "Row movement";
		public static string PropertyNameSchemaUrl => "Schema URL";
		public static string PropertyNameSchemas => "Schemas";
		public static string PropertyNameSecond => "Second precision";
		public static string PropertyNameServiceName => "Service name";
		public static string PropertyNameSession => "Session";
		public static string PropertyNameSessionPerUser => "Sessions per user";
		public static string PropertyNameSingleTable => "Single table";
		public static string PropertyNameSize => "Size";
		public static string PropertyNameStaleness => "Staleness";
		public static string PropertyNameStateSince => "Stale since";
		public static string PropertyNameStatus => "Status";
		/// <summary>
		/// Caption of the role's SystemLevelPermissions list entry, which both Build overloads add
		/// as a StringList; the object-level list takes its caption from DocumenterSR instead.
		/// </summary>
		public static string PropertyNameSystemLevelPermissions => "System-level permissions";
		public static string PropertyNameTablespase => "Tablespace";
		public static string PropertyNameTemporary => "Temporary";
		public static string PropertyNameTemporarySession => "Temporary session";
		public static string PropertyNameTemporaryTablespace => "Temporary tablespace";
		public static string PropertyNameTiming => "Timing";
		public static string PropertyNameTriggerOn => "Trigger on";
		public static string PropertyNameTriggers => "Triggers";
		public static string PropertyNameTypeModification => "Type modification";
		public static string PropertyNameTypeName => "Type name";
		public static string PropertyNameTypeOwner => "Type owner";
		public static string PropertyNameTypeText => "Type text";
		public static string PropertyNameUnsorted => "Unsorted";
		public static string PropertyNameUpdatable => "Updatable";
		public static string PropertyNameUpdateLog => "Update log";
		public static string PropertyNameUseIndex => "Use index";
		public static string PropertyNameUsers => "Users";
		public static string PropertyNameValidate => "Validate";
		public static string PropertyNameViewOwner => "View owner";
		public static string PropertyNameViewType => "View type";
		public static string PropertyNameVirtual => "Virtual";
		public static string PropertyNameVirtualColumns => "Virtual columns";
		public static string PropertyNameVisible => "Visible";
		public static string PropertyNameWhenClause => "When clause";
		public static string PropertyNameWithObjectId => "With object ID";
		public static string PropertyNameWithPrimaryKey => "With primary key";
		public static string PropertyNameWithRowId => "With row ID";
		public static string PropertyNameWithSequence => "With sequence";
		public static string PropertyNameWrapped => "Wrapped";
		public static string PropertyNameXmlSchemaDocument => "XML schema document";

		/// <summary>
		/// The caption of a schema's section, by the section's name (e.g. "MaterializedViews" is
		/// "Materialized views"); an unknown name is split into words in sentence case.
		/// </summary>
		public static string GetSectionName(string name)
		{
			// Only exact, case-sensitive matches hit a case, so "tables" or "TABLES" fall through
			// to the splitter. Most cases return what the splitter would give anyway
			// (MaterializedViews becomes "Materialized views" either way), so they only pin the
			// result.
			switch (name)
			{
				case "Tables": return "Tables";
				case "Views": return "Views";
				case "MaterializedViews": return "Materialized views";
				case "MaterializedViewLogs": return "Materialized view logs";
				case "Procedures": return "Procedures";
				case "Functions": return "Functions";
				case "Packages": return "Packages";
				case "Triggers": return "Triggers";
				case "Types": return "Types";
				case "Sequences": return "Sequences";
				case "Synonyms": return "Synonyms";
				case "Clusters": return "Clusters";
				case "DatabaseLinks": return "Database links";
				// The splitter alone would give "Xml schemas", since only the first letter keeps
				// its capital; this case keeps the abbreviation in capitals.
				case "XmlSchemas": return "XML schemas";
				case "Users": return "Users";
				case "Roles": return "Roles";
				case "Profiles": return "Profiles";
			}
			// Checked after the switch, which matches no case for null, so null or empty comes
			// back unchanged instead of reaching name.Length.
			if (string.IsNullOrEmpty(name))
				return name;
			// The capacity leaves room for eight inserted spaces; StringBuilder grows past it, so
			// the number affects only the first allocation.
			StringBuilder text = new StringBuilder(name.Length + 8);
			// One pass copies every character and puts a space before each word start:
			// "PartitionedTables" gives "Partitioned tables". A capital after a capital or a digit
			// never starts a word, so "ObjectXMLSchemas" gives "Object XMLSchemas" and
			// "Table2Columns" stays whole.
			for (int i = 0; i < name.Length; i++)
			{
				char c = name[i];
				// A capital after a small letter starts a word; it is made small unless the word
				// is an abbreviation (the next letter is a capital too).
				bool wordStart = i > 0 && char.IsUpper(c) && char.IsLower(name[i - 1]);
				if (wordStart)
				{
					// The space goes in whether or not the capital is then lowered.
					text.Append(' ');
					// The bounds check covers a capital at the very end: "ViewA" gives "View a". A
					// capital followed by another capital is kept, so "SchemaDDLText" gives
					// "Schema DDLText".
					if (i + 1 >= name.Length || !char.IsUpper(name[i + 1]))
						c = char.ToLowerInvariant(c);
				}
				// No character is ever dropped, so the result is the name's length plus the spaces
				// added.
				text.Append(c);
			}
			return text.ToString();
		}
	}
}

namespace Devart.SytaTor
{
	/// <summary>
	/// Texts of the documenter: captions of the generated document, its progress and errors, and
	/// the console's /document options.
	/// </summary>
	public static class DocumenterSR
	{
		public static string AllRightsReserved => "All rights reserved.";
		public static string DefaultDocumentName => "Database documentation";
		public static string Objects => "Objects";
		public static string Servers => "Servers";
		public static string Yes => "Yes";
		public static string No => "No";
		public static string NotSupported => "Not supported";
		public static string NotAvailable => "Not available";
		public static string DocumenterDocumentFileFilter => "Documenter projects (*.ddoc)|*.ddoc";
		public static string KeyInfoDescriptionPrimaryKey => "Primary key: {0}";
		public static string KeyInfoDescriptionUniqueKey => "Unique key: {0}";
		public static string KeyInfoDescriptionForeignKeys => "Foreign key: {0} (references {1})";
		public static string KeyInfoDescriptionIndexes => "Indexes: {0}";
		public static string PropertyObjectName => "Object name";
		public static string PropertyObjectType => "Object type";
		public static string Building => "Building...";
		public static string Processing => "Processing...";
		public static string DatabaseLoading => "Loading the database ";
		public static string GenerateCommandLineProgressTitle => "Generating the document";
		public static string ServerCommandLineProgressTitle => "Loading the server ";
		public static string CommandLineProgressCompleted => "Completed";
		public static string ErrorServerDescribe => "Failed to describe the server: {0}";
		public static string ErrorDescribeDatabaseModel => "Failed to build the documentation of the database {0}";
		public static string ErrorDescribeDependecies => "Failed to build the dependencies of the database {0}";
		public static string ErrorDatabaseModelFailed => "Failed to document the database {0}";
		public static string ErrorConnectionNotSpecifiedCmd => "The project file {0} specifies no connection";
		public static string ErrorModeNotSupported => "The error mode {0} is not supported";
		public static string CommandLineCheckOptionsErrorMessageTemplate => "Either the /{0} or the /{1} option must be specified";
		public static string FontNotFound => "The font {0} was not found (the file {0}.ttf)";
		public static string DocumenterArgumentCommandLineParameterDescription => "Generates the documentation of databases";
		public static string ProjfileCommandLineParameterDescription => "The documentation project file (.ddoc) to generate the document from";
		public static string DatabaseCommandLineParameterDescription => "The databases to document, separated by commas, or ALLDATABASES for all of them";
		public static string DocumentFormatCommandLineParameterDescription => "The format of the document: html, markdown or pdf";
		public static string AuthorCommandLineParameterDescription => "The author of the document, shown on its cover page";
		public static string CopyrightCommandLineParameterDescription => "The copyright text of the document";
		public static string CreatedCommandLineParameterDescription => "The format of the creation date on the cover page (e.g. dd/MM/yyyy)";
		public static string DocLogoCommandLineParameterDescription => "The image file of the logo on the cover page";
		public static string DocTitleCommandLineParameterDescription => "The title of the document";
		public static string DocDescriptionCommandLineParameterDescription => "The description of the document, shown on its cover page";
		public static string BreadcrumbsCommandLineParameterDescription => "Whether the pages show breadcrumbs: true or false";
		public static string PathCommandLineParameterDescription => "The folder the document is saved to";
		public static string OutputCommandLineParameterDescription => "The name of the document file (no time stamp is added to it)";
		public static string PropertyNameAction => "Action";
		public static string PropertyNameAuthor => "Author";
		public static string PropertyNameColumns => "Columns";
		public static string PropertyNameCopyright => "Copyright";
		public static string PropertyNameCreated => "Created";
		public static string PropertyNameDataType => "Data type";
		public static string PropertyNameDefault => "Default";
		public static string PropertyNameDefinition => "Definition";
		public static string PropertyNameDependsOn => "Depends on";
		public static string PropertyNameDescription => "Description";
		public static string PropertyNameForeignKeys => "Foreign keys";
		public static string PropertyNameIndexes => "Indexes";
		public static string PropertyNameKey => "Key";
		public static string PropertyNameLastModified => "Last modified";
		public static string PropertyNameLength => "Length";
		public static string PropertyNameName => "Name";
		public static string PropertyNameNulls => "Not null";
		public static string PropertyNameObjectLevelPermissions => "Object-level permissions";
		public static string PropertyNameOwner => "Owner";
		public static string PropertyNameParameters => "Parameters";
		public static string PropertyNamePermissions => "Permissions";
		public static string PropertyNamePrecision => "Precision";
		public static string PropertyNameScale => "Scale";
		public static string PropertyNameSchema => "Schema";
		public static string PropertyNameSqlScript => "SQL script";
		public static string PropertyNameTable => "Table";
		public static string PropertyNameType => "Type";
		public static string PropertyNameUnique => "Unique";
		public static string PropertyNameUsedBy => "Used by";
		public static string PropertyNameView => "View";
	}
}

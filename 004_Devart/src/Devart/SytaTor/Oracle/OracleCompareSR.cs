/*
 * Holds fixed English messages, captions and descriptions for Oracle schema and data comparison
 * and synchronization, each a getter returning a constant. Names with OptionDesc hold an option's
 * longer description, while the matching Options names hold its short caption, as
 * ReseedIdentityColumns appears in both forms.
 */
namespace Devart.SytaTor.Oracle
{
	/// <summary>
	/// Oracle's texts of the schema and data comparison and synchronization, and of the options the
	/// data generator's population shares with the data synchronization.
	/// </summary>
	public static class OracleCompareSR
	{
		/// <summary>
		/// Title of the folder browser opened to choose an Oracle directory's folder.
		/// </summary>
		public static string BrowseFolderDialogTitleForOracleDirectory => "Choose the folder of the Oracle directory";
		public static string ComparisonSourceTargetPageDescription => "Choose the source and the target connections and schemas";
		public static string DataComparisonMappingPage_lbLoading_Text => "Loading...";
		public static string DataComparisonNoSchemas => "No schema is chosen.";
		/// <summary>
		/// The SyncBFiles and SyncLobs pairs below each describe an alias and a path, the two parts
		/// an Oracle directory has.
		/// </summary>
		public static string DataSynchOptionDesc_RollbackOnError => "Rolls the changes back when an error occurs";
		public static string DataSynchOptionDesc_SyncBFiles_Alias => "Directory alias of the BFILE files";
		public static string DataSynchOptionDesc_SyncBFiles_Path => "Directory path of the BFILE files";
		public static string DataSynchOptionDesc_SyncLobs_Alias => "Directory alias of the LOB files";
		public static string DataSynchOptionDesc_SyncLobs_Path => "Directory path of the LOB files";
		public static string DataSynchronizationOptionDesc_ReseedIdentityColumns => "Sets the identity columns' next values after the rows are inserted";
		public static string DataSynchronizationOptions_CopyBFiles => "Copy BFILE files";
		public static string DataSynchronizationOptions_DropKeys => "Drop primary keys, unique keys and indexes";
		/// <summary>
		/// A composite format: {0} takes the alias and {1} the path, so alias D and path P give
		/// "(alias D, path P)".
		/// </summary>
		public static string DataSynchronizationOptions_FolderAliasAndPathInfo => "(alias {0}, path {1})";
		public static string DataSynchronizationOptions_ReseedIdentityColumns => "Reseed identity columns";
		public static string DataSynchronizationOptions_SynchronizeViaFiles => "Synchronize LOBs via files";
		/// <summary>
		/// Validation messages for an empty alias or an empty path.
		/// </summary>
		public static string EmptyDirectoryAlias => "The directory alias is empty.";
		public static string EmptyDirectoryPath => "The directory path is empty.";
		public static string NoSchemasToDisplay => "There are no schemas to display.";
		/// <summary>
		/// Message for a snapshot whose server version can't be compared.
		/// </summary>
		public static string SchemaComparison_SnapshotServerVersionNotSupported => "The server version of the snapshot is not supported";
		public static string SchemaSynchronizationOptions_TreatErrorsAsWarnings => "Treat errors as warnings";
		public static string SpecifyConnectionsToGetSchemas => "Choose the connections to see their schemas.";
		/// <summary>
		/// Message for a value over its limit.
		/// </summary>
		public static string TooLargeValueError => "The value is too large.";
		public static string YouCanMapManually => "You can map the objects manually.";
	}
}

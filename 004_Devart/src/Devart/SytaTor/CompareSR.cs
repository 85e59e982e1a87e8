namespace Devart.SytaTor
{
	/// <summary>
	/// Texts of the schema and data comparison and synchronization, and of the options the data
	/// generator's population shares with the data synchronization.
	/// </summary>
	public static class CompareSR
	{
		public static string ComparisonSourceTargetPageCaption => "Source and Target";
		public static string ComparisonSourceTargetPageDescription => "Choose the source and the target of the comparison";
		public static string DataComparisonMappingPage_Caption => "Mapping";
		public static string DataComparisonMappingPage_Description => "Map the source objects to the target objects";
		public static string DataComparisonOptionsPage_Caption => "Options";
		public static string DataComparisonOptionsPage_Description => "Choose the options of the data comparison";
		public static string DataSourceExportForm_Snapshot_Text => "Snapshot";
		public static string DataSynchronizationOptionDesc_SynchronizeViaFiles => "Synchronizes the large objects through files on the server";
		public static string DataSynchronizationOptionEditText_SynchronizeViaFiles => "Synchronize LOBs via files";
		public static string DataSynchronizationOptions_DisableDdlTrigger => "Disable DDL triggers";
		public static string DataSynchronizationOptions_DisableDmlTrigger => "Disable DML triggers";
		public static string DataSynchronizationOptions_DisableForeignKeys => "Disable foreign keys";
		public static string DataSynchronizationOptions_DropCheckConstraints => "Drop check constraints";
		public static string DataSynchronizationOptions_ExcludeComments => "Exclude comments";
		public static string DataSynchronizationOptions_IncludePrintComments => "Include print comments";
		public static string DataSynchronizationOptions_IncludePrintCommentsDesc => "Adds comments that print the progress of the script";
		public static string DataSynchronizationOptions_SyncLobsViaFiles => "Synchronize LOBs via files";
		public static string DataSynchronizationWizardCaption => "Data Synchronization Wizard";
		public static string DatabaseSynchronizationRebuildSequencesPage_Caption => "Sequences";
		public static string DatabaseSynchronizationRebuildSequencesPage_ColumnSequencesName => "Sequence";
		public static string DatabaseSynchronizationRebuildSequencesPage_ColumnSequencesOwner => "Sequence owner";
		public static string DatabaseSynchronizationRebuildSequencesPage_ColumnTableName => "Table";
		public static string DatabaseSynchronizationRebuildSequencesPage_ColumnTableOwner => "Table owner";
		public static string DatabaseSynchronizationRebuildSequencesPage_Description => "Choose the sequences to rebuild after the synchronization";
		public static string DestinationConnectionLabel => "Connection:";
		public static string DcompFileFilter => "Data comparison projects (*.dcomp)|*.dcomp";
		public static string ExcludeIncludeAll => "Exclude or include all ";
		public static string SchemaComparisonOptionsPageCaption => "Options";
		public static string SchemaComparisonOptionsPageDescription => "Choose the options of the schema comparison";
		public static string SchemaComparison_ServerVersionNotSupported => "The server version is not supported";
		public static string SchemaComparison_SourceServerVersionNotSupported => "The version of the source server is not supported";
		public static string SchemaComparison_TargetServerVersionNotSupported => "The version of the target server is not supported";
		public static string SynchorizationDirectionDatabaseServerFormat => "Target server: {0}";
		public static string Synchronization_CategoryCommonOptions => "Common";
		public static string Synchronization_CategoryCommonDescription => "The common options of the synchronization";
		public static string Synchronization_CategoryScriptCommentsOptions => "Script comments";
		public static string Synchronization_CategoryScriptCommentsDescription => "The comments written into the synchronization script";
	}
}

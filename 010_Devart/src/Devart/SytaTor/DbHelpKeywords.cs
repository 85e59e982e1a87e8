/*
 * Holds the help topic keys of the data generation, data comparison, synchronization and schema
 * comparison wizard pages as string constants.
 */
namespace Devart.SytaTor
{
	/// <summary>
	/// The help topics of the database tools' wizard pages.
	/// </summary>
	public static class DbHelpKeywords
	{
		/// <summary>
		/// Each value equals its constant's name, so renaming one changes its key; because they are
		/// const, the values are copied into callers when compiled.
		/// </summary>
		public const string DataGenerationPropertiesConnectionPage = "DataGenerationPropertiesConnectionPage";
		public const string DataGenerationPopulationOutputPage = "DataGenerationPopulationOutputPage";
		public const string DataGenerationPopulationOptionsPage = "DataGenerationPopulationOptionsPage";
		public const string DataComparisonConnectionsPage = "DataComparisonConnectionsPage";
		public const string DataComparisonMappingPage = "DataComparisonMappingPage";
		public const string DataComparisonOptionsPage = "DataComparisonOptionsPage";
		public const string DatabaseSynchronizationSequencesPage = "DatabaseSynchronizationSequencesPage";
		public const string SchemaComparisonOptionsPage = "SchemaComparisonOptionsPage";
		public const string SchemaComparisonSourceTargetPage = "SchemaComparisonSourceTargetPage";
	}
}

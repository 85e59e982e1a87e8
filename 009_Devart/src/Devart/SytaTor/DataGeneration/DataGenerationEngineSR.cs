/*
 * Holds the error texts of the data generation engine.
 */
namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// Texts of the data generation engine.
	/// </summary>
	public static class DataGenerationEngineSR
	{
		public static string UniqueValuesExhausted => "The generator has no more unique values in its range";
		/// <summary>
		/// Here {0} is the options and {1} is the column.
		/// </summary>
		public static string NoOptionsConstructor => "The options {0} cannot be made for the column {1}";
		public static string DocumentVersionNotSupported => "The document's version {0} is newer than this program reads";
	}
}

namespace Devart.SytaTor
{
	/// <summary>
	/// Captions of the comparison wizards' command line editors.
	/// </summary>
	public static class UISR
	{
		public static string DataComparison => "Data Comparison";
		public static string SchemaComparison => "Schema Comparison";
	}
}

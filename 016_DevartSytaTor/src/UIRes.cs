namespace Devart.SytaTor
{
	/// <summary>
	/// Texts of the options pages.
	/// </summary>
	public static class UIRes
	{
		public static string AdvancedOptions_QuoteIdentifiers => "Quote identifiers";
	}
}

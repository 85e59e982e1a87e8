namespace Devart.SytaTor.SqlComplete.Core.Common.Settings
{
	public static class CodeFormatterExtensions
	{
		/// <summary>
		/// Lays out a text with the default options and no settings.
		/// </summary>
		public static string FormatText(this ICodeFormatter formatter, string text)
		{
			return formatter.FormatText(text, null, null);
		}
	}
}

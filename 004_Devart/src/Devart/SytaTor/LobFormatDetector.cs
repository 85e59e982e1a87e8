namespace Devart.SytaTor
{
	/// <summary>
	/// The format a LOB value is shown in: bytes as binary, a text starting with '&lt;' as XML, other
	/// texts as text.
	/// </summary>
	public static class LobFormatDetector
	{
		public static LobFormat Detect(object content)
		{
			if (content is byte[])
			{
				return LobFormat.Binary;
			}
			return content is string text && text.TrimStart().StartsWith("<") ? LobFormat.Xml : LobFormat.Text;
		}

		public static bool IsText(LobFormat format)
		{
			return format != LobFormat.Binary;
		}
	}
}

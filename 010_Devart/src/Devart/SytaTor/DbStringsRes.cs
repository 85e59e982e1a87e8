namespace Devart.SytaTor
{
	/// <summary>
	/// Texts of connections.
	/// </summary>
	public static class DbStringsRes
	{
		public static string ConnectionNotFound => "The connection is not found";
	}
}

namespace Devart.SytaTor
{
	/// <summary>
	/// The texts of the comparison's editors (the designers' captions).
	/// </summary>
	public static class CompareRes
	{
		public static string SnapshotCommandLineSettingsEditor_Schema => "Schema";
	}
}

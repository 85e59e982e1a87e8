namespace Devart.SytaTor.Compare.ConsoleMode
{
	/// <summary>
	/// The image ids of the comparison commands' line editors.
	/// </summary>
	public static class CommandLineParameterTypeName
	{
		public const int Compare = 1307;

		public const int Snapshot = 1308;
	}
}

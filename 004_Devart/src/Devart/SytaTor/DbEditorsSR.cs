namespace Devart.SytaTor
{
	/// <summary>
	/// The texts of the data editors and grids.
	/// </summary>
	public static class DbEditorsSR
	{
		public static string UnrepresentableValue => "<unrepresentable value>";
	}
}

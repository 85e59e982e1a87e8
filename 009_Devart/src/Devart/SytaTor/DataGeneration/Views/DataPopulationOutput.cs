namespace Devart.SytaTor.DataGeneration.Views
{
	/// <summary>
	/// What a data population makes of its rows: inserts them into the database, or writes their
	/// script to a SQL document or to a file.
	/// </summary>
	public enum DataPopulationOutput
	{
		Execute,
		OpenInEditor,
		SaveToFile
	}
}

namespace Devart.SytaTor.Wizards.Export
{
	/// <summary>
	/// Which tables a table-mode import takes: all of the dump's users' tables, or those selected.
	/// </summary>
	public enum TableModes
	{
		AllTables,
		TableSelect
	}
}

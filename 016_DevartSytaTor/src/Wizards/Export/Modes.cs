namespace Devart.SytaTor.Wizards.Export
{
	/// <summary>
	/// What the exp and imp utilities move: tables, users' (schemas') objects, the whole database,
	/// or tablespaces (transportable).
	/// </summary>
	public enum Modes
	{
		Table,
		User,
		Full,
		Tablespace
	}
}

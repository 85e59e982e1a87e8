namespace Devart.SytaTor.Wizards.Export
{
	/// <summary>
	/// A full import's INCTYPE: none, SYSTEM (the system objects of an incremental export) or
	/// RESTORE (the users' objects).
	/// </summary>
	public enum IncrementType
	{
		None,
		System,
		Restore
	}
}

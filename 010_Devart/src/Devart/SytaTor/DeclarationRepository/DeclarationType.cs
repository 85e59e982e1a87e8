namespace Devart.SytaTor.DeclarationRepository
{
	/// <summary>
	/// The kind of a name SQL completion resolves: Database, a database (an Oracle schema).
	/// </summary>
	public enum DeclarationType
	{
		Database
	}
}

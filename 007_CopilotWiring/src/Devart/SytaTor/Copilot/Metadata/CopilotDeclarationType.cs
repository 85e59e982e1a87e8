namespace Devart.SytaTor.Copilot.Metadata
{
	/// <summary>
	/// The keys of the tools that answer with no kind of declaration: every object name of a
	/// schema, an object's DDL.
	/// </summary>
	public static class CopilotDeclarationType
	{
		public static readonly DbObjectType AllObjectsNames = DbObjectType.Create("AllObjectsNames");

		public static readonly DbObjectType Ddl = DbObjectType.Create("Ddl");
	}
}

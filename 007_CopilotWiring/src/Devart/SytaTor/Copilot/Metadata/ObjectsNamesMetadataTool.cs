using Devart.SytaTor.Copilot.Data;

namespace Devart.SytaTor.Copilot.Metadata
{
	/// <summary>
	/// The ObjectsNames tool: the names of a database's objects, of every kind or of one.
	/// </summary>
	public class ObjectsNamesMetadataTool : MetadataTool
	{
		/// <summary>
		/// databaseParameterName: what the provider calls a database ("schema").
		/// </summary>
		public ObjectsNamesMetadataTool(CopilotContext context, ChatToolParameter objectTypeParameter, string databaseParameterName)
			: base(context.Container, context, "ObjectsNames", "Returns the names of the objects of a " + databaseParameterName, CopilotDeclarationType.AllObjectsNames,
				new ChatToolParameter { Name = databaseParameterName, Description = "The " + databaseParameterName + "; the current one when left out" }, objectTypeParameter)
		{
		}
	}
}

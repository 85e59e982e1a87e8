using System.Threading.Tasks;

namespace Devart.SytaTor
{
	/// <summary>
	/// Opens a new SQL document with the text given, bound to the user's connection of that model.
	/// </summary>
	public interface IOpenDocumentProvider
	{
		Task OpenSqlDocumentAsync(string text, DataConnectionModel connection, string fileName);
	}
}

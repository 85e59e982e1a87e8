using System.Linq;
using System.Threading.Tasks;
using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// Opens the text as a new SQL document (SQLn.sql unless a file name is given).
	/// </summary>
	internal class SqlDocumentOpener : IOpenDocumentProvider
	{
		public Task OpenSqlDocumentAsync(string text, DataConnectionModel connection, string fileName)
		{
			var connections = ServiceManager.GetService<IDataConnectionService>();
			IDataConnection dataConnection = connections.FirstOrDefault(c => c.ConnectionSupport.DataConnectionModel.Id == connection.Id) ?? connections.CreateConnection(connection, true);
			SqlDocumentModule.OpenDocument(fileName ?? SqlDocumentModule.NewDocumentName(), dataConnection).Script = text;
			return Task.CompletedTask;
		}
	}
}

using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor.Documenter.Model
{
	/// <summary>
	/// The connections a documentation reads and the options of the document it writes.
	/// </summary>
	public class DataConnectionCollection
	{
		public DataConnectionCollection(IEnumerable<IDataConnection> connections, GenerationOptions generationOptions)
		{
			Connections = connections.ToArray();
			GenerationOptions = generationOptions;
		}

		public IDataConnection[] Connections { get; }

		public GenerationOptions GenerationOptions { get; }
	}
}

using System.Collections.Generic;

namespace Devart.SytaTor.DataGeneration.Interfaces
{
	/// <summary>
	/// Reads the tables to fill from the catalog of the settings' connection.
	/// </summary>
	public interface IDgMetadataProvider
	{
		/// <summary>
		/// The tables of the schemas, with their columns (types, nullability, defaults) and unique
		/// indexes; no generator is chosen yet.
		/// </summary>
		List<DgTable> GetTables(DgSettings settings, IEnumerable<string> schemas);
	}
}

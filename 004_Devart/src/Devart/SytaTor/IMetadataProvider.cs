using System.Collections.Generic;
using Devart.SytaTor.Compare;

namespace Devart.SytaTor
{
	/// <summary>
	/// Where a comparison or a synchronization reads the objects of one side from (a database, a
	/// snapshot, …): its schemas (owners) and each schema's objects with their DDL.
	/// </summary>
	public interface IMetadataProvider
	{
		StorageTypes Type { get; }

		IServerInformation ServerInformation { get; }

		/// <summary>
		/// The connection's name or the snapshot file's, shown in documents and scripts.
		/// </summary>
		string DisplayName { get; }

		/// <summary>
		/// Whether the side can be read: a connection is given, the snapshot file exists.
		/// </summary>
		bool IsValid { get; }

		IList<string> GetSchemas();

		IList<ComparedObject> GetObjects(string schema);
	}
}

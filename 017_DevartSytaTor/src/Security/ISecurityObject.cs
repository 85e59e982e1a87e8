using System.Collections.Generic;
using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor.Security
{
	/// <summary>
	/// A connection's principals and what can be granted to them, as a provider reads them.
	/// </summary>
	public interface ISecurityObject
	{
		IDataConnectionSupport ConnectionSupport { get; }

		/// <summary>
		/// The folders of the manager's tree: users, roles, profiles.
		/// </summary>
		IEnumerable<DbObjectCollection> Collections { get; }

		/// <summary>
		/// A new object of the type, not yet on the server.
		/// </summary>
		IDbObject CreateObject(string objectType);

		IList<string> GetSchemaNames();

		IList<DbObjectReference> GetSchemaObjects(string schema);

		IList<DbObjectReference> GetColumns(DbObjectReference table);

		/// <summary>
		/// Runs the statements on the connection, in order.
		/// </summary>
		void Execute(IEnumerable<string> statements);

		void Refresh();
	}
}

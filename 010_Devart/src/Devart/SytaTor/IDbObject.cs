using System.Collections.Generic;

namespace Devart.SytaTor
{
	/// <summary>
	/// A database object as a node of the Database Explorer shows it.
	/// </summary>
	public interface IDbObject
	{
		string Name { get; }

		/// <summary>
		/// The object's type as the nodes name it ("Table", "Package", "PackageBody", …).
		/// </summary>
		string ObjectType { get; }

		/// <summary>
		/// The qualified name (owner and name).
		/// </summary>
		string FullName { get; }

		/// <summary>
		/// The schema the object is in; null for an object of no schema (a user, a role, a tablespace).
		/// </summary>
		string Owner { get; }

		/// <summary>
		/// The connection the object was read on.
		/// </summary>
		IDataConnectionSupport ConnectionSupport { get; }

		/// <summary>
		/// The model the object was made from, if it was made from one.
		/// </summary>
		IDbObjectModel ModelInfo { get; }

		/// <summary>
		/// The server the object is on.
		/// </summary>
		IServerInformation ServerInformation { get; }

		/// <summary>
		/// The object's DDL as the options have it.
		/// </summary>
		string GetDdlText(ISchemaComparisonOptions options);
	}

	/// <summary>
	/// A database (an Oracle schema).
	/// </summary>
	public interface IDatabase : IDbObject
	{
	}

	/// <summary>
	/// A folder of objects of one type (ItemType: "Procedure", "Package", …) under their owner.
	/// </summary>
	public interface IDbObjectCollection
	{
		IDbObject OwnerObject { get; }

		string ItemType { get; }

		IServerInformation ServerInformation { get; }
	}

	/// <summary>
	/// A node's connection.
	/// </summary>
	public interface IConnectionProvider
	{
		IDataConnectionSupport ConnectionSupport { get; }
	}

	/// <summary>
	/// The database objects of the connections, as nodes.
	/// </summary>
	public interface IDbObjectCache
	{
		IDbObjectManager GetManager(IDataConnectionSupport connection);

		/// <summary>
		/// The connection's databases (schemas).
		/// </summary>
		IEnumerable<string> GetDatabaseNames(IDataConnectionSupport connection);

		/// <summary>
		/// Forgets the connection's database names read before, so the next GetDatabaseNames reads them again.
		/// </summary>
		void ResetDatabaseNamesCache(IDataConnectionSupport connection);
	}

	public interface IDbObjectManager
	{
		/// <summary>
		/// The object of that (qualified) name and type ("Procedure", "PackageBody", …).
		/// </summary>
		IDbObject CreateObjectByType(string name, bool load, bool loadChildren, bool throwIfNotFound, string typeName);

		/// <summary>
		/// The database (Oracle schema) of that name, null when the server has none; parent is the
		/// server object it is looked for under, the connection's server when null.
		/// </summary>
		IDbObject FindDatabase(string name, IDbObject parent);
	}
}

using Devart.Shell;
using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor.DbObjectControllers.Oracle
{
	/// <summary>
	/// The DDL object of an object as the Database Explorer (or a search) gives it: read from the
	/// catalog of its schema on its connection.
	/// </summary>
	public static class OracleDbObjectController
	{
		/// <summary>
		/// The object itself when it is a DDL object; else its schema's object of its type and name,
		/// read (a schema for a schema node). A MessageException when the catalog has none, or its
		/// type has no DDL object.
		/// </summary>
		public static DbObject Describe(IDbObject dbObject)
		{
			if (dbObject is DbObject ddlObject)
			{
				return ddlObject;
			}
			IDataConnectionSupport connectionSupport = dbObject.ConnectionSupport;
			if (!connectionSupport.IsOpen)
			{
				connectionSupport.Open();
			}
			IDbObjectManager manager = ServiceManager.GetContainer(connectionSupport.Provider).Resolve<IDbObjectCache>().GetManager(connectionSupport);
			string schema = dbObject is IDatabase ? dbObject.Name : dbObject.Owner ?? connectionSupport.Database;
			var database = manager.FindDatabase(schema, null) as DbDatabase
				?? throw new MessageException(string.Format(DbObjectControllersRes.ObjectNotFound, "Schema", schema));
			if (dbObject is IDatabase)
			{
				return database;
			}
			DbObject described;
			try
			{
				described = database.DescribeObject(dbObject.ObjectType, dbObject.Name);
			}
			catch (System.NotSupportedException e)
			{
				throw new MessageException(string.Format(DbObjectControllersRes.ObjectNotDescribed, dbObject.ObjectType, dbObject.FullName), e);
			}
			return described ?? throw new MessageException(string.Format(DbObjectControllersRes.ObjectNotFound, dbObject.ObjectType, dbObject.FullName));
		}
	}
}

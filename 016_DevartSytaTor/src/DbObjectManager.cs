using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using Devart.Shell;
using Devart.SytaTor.Data;
using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor
{
	/// <summary>
	/// The objects of a connection as a tree: the schemas (the connection's own for Normal, those
	/// owning objects it sees for Both, all for System), under each the folders Tables, Views and
	/// Sequences, under each its objects as the schema's DbDatabase (IDbObjectManager's "Schema")
	/// describes them.
	/// </summary>
	public static class DbObjectManager
	{
		private static readonly (string ItemType, Func<string> Name)[] Folders =
		{
			("Table", () => GlossaryRes.Tables),
			("View", () => GlossaryRes.Views),
			("Sequence", () => GlossaryRes.Sequences)
		};

		/// <summary>
		/// The children of parent (the schemas for null), the schemas read on the command (its
		/// connection set); refresh reads a folder's objects again. A schema's folders read their
		/// objects on its ConnectionSupport, which the hierarchy sets as it makes the schema's node.
		/// </summary>
		public static IList CreateChildren(IDbCommandExtension command, IContainerObject parent, bool refresh, SchemaType schemaType, CancellationToken token)
		{
			token.ThrowIfCancellationRequested();
			switch (parent)
			{
				case null:
					return ReadSchemas(command, schemaType).Select(name => new SchemaContainer(null, name)).ToList();
				case SchemaContainer schema:
					return CreateFolders(schema);
				case DbObjectCollection collection:
					if (refresh)
					{
						collection.Refresh();
					}
					return collection.ToList();
				default:
					return new ArrayList();
			}
		}

		private static IEnumerable<string> ReadSchemas(IDbCommandExtension command, SchemaType schemaType)
		{
			switch (schemaType)
			{
				case SchemaType.System:
					return Read(command, "SELECT USERNAME FROM ALL_USERS ORDER BY USERNAME");
				case SchemaType.Both:
					return Read(command, "SELECT USERNAME FROM ALL_USERS WHERE USERNAME = :schema OR USERNAME IN (SELECT OWNER FROM ALL_OBJECTS) ORDER BY USERNAME",
						("schema", command.Connection.Database));
				default:
					return new[] { command.Connection.Database };
			}
		}

		private static IList CreateFolders(SchemaContainer schema)
		{
			var folders = new ArrayList();
			foreach (var folder in Folders)
			{
				string itemType = folder.ItemType;
				folders.Add(new DbObjectCollection(null, itemType, schema.ConnectionSupport?.ServerInformation, () => ReadObjects(schema, itemType)) { Name = folder.Name() });
			}
			return folders;
		}

		private static IEnumerable<DbObject> ReadObjects(SchemaContainer schema, string itemType)
		{
			IDbObjectManager manager = ServiceManager.GetContainer(schema.ConnectionSupport.Provider).Resolve<IDbObjectCache>().GetManager(schema.ConnectionSupport);
			var database = manager.CreateObjectByType("\"" + schema.Name + "\"", false, false, false, "Schema") as DbDatabase;
			return database == null ? Enumerable.Empty<DbObject>() : database.DescribeGroup(itemType).OfType<DbObject>().ToList();
		}

		private static IList<string> Read(IDbCommandExtension command, string sql, params (string Name, object Value)[] parameters)
		{
			command.CommandText = sql;
			command.Parameters.Clear();
			foreach (var (name, value) in parameters)
			{
				IDbDataParameter parameter = command.CreateParameter();
				parameter.ParameterName = name;
				parameter.Value = value;
				command.Parameters.Add(parameter);
			}
			var values = new List<string>();
			using (IDataReader reader = command.ExecuteReader())
			{
				while (reader.Read())
				{
					values.Add(reader.GetString(0));
				}
			}
			return values;
		}
	}
}

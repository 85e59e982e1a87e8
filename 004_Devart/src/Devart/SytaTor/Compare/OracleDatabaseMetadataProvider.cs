/*
 * Reads an Oracle database through one connection for comparison: its schema names, each schema's
 * objects as ComparedObject records with DDL, columns and key columns, and a table's rows as value
 * arrays. Every public read calls Open first. The object cache, resolved from the container of the
 * connection's provider, supplies both the schema names and the described objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor.Compare.MetadataProviders;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.DbObjects.Oracle;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// An Oracle database side: its schemas are the users (ALL_USERS); a schema's objects are read
	/// group by group (022's OracleSchema), each with its DDL (a table's with its foreign keys), a
	/// table's or view's columns and a table's primary key.
	/// </summary>
	public class OracleDatabaseMetadataProvider : DatabaseMetadataProvider
	{
		/// <summary>
		/// The groups read, in the order their objects are listed.
		/// </summary>
		public static readonly string[] ObjectGroups = { "Sequence", "ObjectType", "Table", "View", "Synonym", "Function", "Procedure", "Package", "Trigger", "MaterializedViewLog" };

		public OracleDatabaseMetadataProvider(string schemaName, IDataConnectionSupport connectionSupport) : base(connectionSupport)
		{
			SchemaName = schemaName;
		}

		/// <summary>
		/// Resolved again on each use from the connection's provider, so the container always
		/// matches the connection.
		/// </summary>
		private IIocContainer Container => ServiceManager.GetContainer(ConnectionSupport.Provider);

		public override IList<string> GetSchemas()
		{
			// Names are sorted ordinally, so uppercase sorts before lowercase.
			Open();
			return Container.Resolve<IDbObjectCache>().GetDatabaseNames(ConnectionSupport).OrderBy(n => n, StringComparer.Ordinal).ToList();
		}

		public override IList<ComparedObject> GetObjects(string schema)
		{
			Open();
			var objects = new List<ComparedObject>();
			// An unknown schema gives an empty list rather than an error.
			var database = Container.Resolve<IDbObjectCache>().GetManager(ConnectionSupport).FindDatabase(schema, null) as DbDatabase;
			if (database == null)
			{
				return objects;
			}
			// Objects come out grouped in ObjectGroups order, then in the order each group is
			// described. Items that are not DbObject are skipped.
			foreach (string group in ObjectGroups)
			{
				foreach (DbObject dbObject in database.DescribeGroup(group).OfType<DbObject>())
				{
					objects.Add(ToComparedObject(schema, dbObject));
				}
			}
			return objects;
		}

		public override IList<object[]> ReadRows(string schema, string table, IList<string> columns)
		{
			Open();
			var converter = Container.Resolve<ISchemaObjectNameConverter>();
			Func<string, string> quote = name => converter.Validate(name, ValidateOptions.IdentifierQuoting | ValidateOptions.UseLocalName, null);
			// Each name passes through the converter's identifier quoting; for example, columns ID
			// and NAME of HR.EMP give SELECT q(ID), q(NAME) FROM q(HR).q(EMP). There is no ORDER
			// BY, so the database decides the row order.
			string sql = "SELECT " + string.Join(", ", columns.Select(quote)) + " FROM " + quote(schema) + "." + quote(table);
			var rows = new List<object[]>();
			QueryHelper.ExecuteReader(ConnectionSupport, sql, reader =>
			{
				while (reader.Read())
				{
					// Arrays are sized by the requested columns, so position i holds columns[i].
					// DBNull becomes null.
					var values = new object[columns.Count];
					for (int i = 0; i < values.Length; i++)
					{
						values[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
					}
					rows.Add(values);
				}
			}, null);
			return rows;
		}

		private ComparedObject ToComparedObject(string schema, DbObject dbObject)
		{
			// A table's foreign key statements go after its create statements, so the joined DDL
			// builds the table before its keys. Objects other than tables and views get DDL only.
			var statements = new List<string>(dbObject.GetCreateStatements(Options));
			var compared = new ComparedObject { Owner = schema, Name = dbObject.Name, ObjectType = dbObject.ObjectType };
			if (dbObject is OracleTable table)
			{
				statements.AddRange(table.GetForeignKeyStatements(Options));
				compared.Columns = table.OracleColumns.Select(ToColumn).ToList();
				// Only a unique key flagged as primary sets KeyColumns; a table without one leaves
				// them unset.
				OracleUniqueKey key = table.Constraints.OfType<OracleUniqueKey>().FirstOrDefault(k => k.IsPrimaryKey);
				if (key != null)
				{
					compared.KeyColumns = key.Columns.ToList();
				}
			}
			else if (dbObject is OracleView view)
			{
				compared.Columns = view.Columns.Select(ToColumn).ToList();
			}
			compared.Ddl = DbObject.Join(statements);
			return compared;
		}

		private static DbColumn ToColumn(OracleColumn column)
		{
			// A missing precision or scale becomes 0; for example, a NUMBER with neither gives
			// Precision 0 and Scale 0. TypeText is the data type's own text.
			return new DbColumn
			{
				Name = column.Name,
				DataType = column.DataType,
				TypeText = column.DataType.ToString(),
				Length = column.DataType.Length,
				Precision = column.DataType.Precision ?? 0,
				Scale = column.DataType.Scale ?? 0,
				Nullable = column.Nullable,
				DefaultValue = column.DefaultValue
			};
		}
	}
}

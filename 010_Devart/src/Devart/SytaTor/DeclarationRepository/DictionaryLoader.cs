/*
 * Turns Oracle dictionary views into completion declarations for one connection's scope, read
 * lazily. LoadSchemas gives the roots, which DeclarationRepository caches under ScopeMoniker.
 * Later, each composite's LoadMembers call comes here, runs the queries its kind needs through
 * Read, adds the results to Members, and sets the MembersLoaded flag so the queries run only once.
 * Package routines are built together with their parameters, so they never query again. Every
 * declaration gets its image from the renderer and a location of ScopeMoniker with no position.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using Devart.Shell.Common;
using Devart.Shell.Drawing;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor.DeclarationRepository
{
	/// <summary>
	/// Reads a server scope from the Oracle dictionary: the schemas (ALL_USERS), a schema's objects
	/// (ALL_OBJECTS, ALL_TYPES, ALL_SYNONYMS), the columns and foreign keys of a table or view, the
	/// routines of a package and the parameters of routines (ALL_PROCEDURES, ALL_ARGUMENTS), the
	/// attributes of an object type. A declaration's members are read once, all of them at a time.
	/// </summary>
	internal class DictionaryLoader : IIncompletesStorage
	{
		/// <summary>
		/// Key of the bool in a declaration's Properties that marks its members as read.
		/// </summary>
		private const string MembersLoaded = "MembersLoaded";

		private readonly IDataConnectionSupport connectionSupport;
		private readonly IDeclarationRenderer renderer = new DeclarationRenderer();

		public DictionaryLoader(IDataConnectionSupport connectionSupport)
		{
			this.connectionSupport = connectionSupport;
			// DeclarationRepository compares this moniker with the one requested to decide whether
			// this loader may fill the scope.
			ScopeMoniker = SqlCompleteUtils.GetConnectionScopeMoniker(connectionSupport);
		}

		public string ScopeMoniker { get; }

		/// <summary>
		/// The schemas of the server, and PUBLIC (the owner of public synonyms).
		/// </summary>
		public IList<IDeclaration> LoadSchemas()
		{
			var schemas = new List<IDeclaration>();
			Read("SELECT USERNAME FROM ALL_USERS ORDER BY USERNAME", reader => schemas.Add(CreateSchema(reader.GetString(0))));
			// PUBLIC is added only when ALL_USERS lacks it, and then last, after the sorted names.
			if (!schemas.Any(s => s.Name == "PUBLIC"))
			{
				schemas.Add(CreateSchema("PUBLIC"));
			}
			return schemas;
		}

		public IDeclaration CreateSchema(string name)
		{
			// Schemas get the Database kind, which GetOwner and LoadMembers test for, not Schema.
			return new CompositeDeclaration(name, DeclarationType.Database, Image(DeclarationType.Database), Location());
		}

		public void LoadMembers(ICompositeDeclaration declaration, BitSet types)
		{
			// Locking the declaration lets two threads ask for the same members while only the
			// first reads them; the second finds the flag set.
			lock (declaration)
			{
				if (declaration.Properties.GetProperty<bool>(MembersLoaded))
				{
					return;
				}
				BitSet type = declaration.Type;
				// For a schema, GetOwner is null because a schema has no Database parent;
				// LoadSchemaObjects uses the schema's own name instead.
				string owner = GetOwner(declaration);
				if (type == DeclarationType.Database)
				{
					LoadSchemaObjects(declaration);
				}
				else if (type == DeclarationType.Table || type == DeclarationType.View || type == DeclarationType.MaterializedView)
				{
					LoadColumns(declaration, owner);
				}
				else if (type == DeclarationType.Package || type == DeclarationType.PackageBody)
				{
					LoadPackageRoutines(declaration, owner);
				}
				else if (DeclarationType.Routine.Contains(type) && declaration.Parent?.Type == DeclarationType.Database)
				{
					LoadParameters(declaration, owner);
				}
				else if (type == DeclarationType.ObjectType)
				{
					LoadAttributes(declaration, owner);
				}
				// The flag is set even for a kind with no branch, so it never tries again; if a
				// query throws, the flag stays unset and the next call retries.
				declaration.Properties.SetProperty(MembersLoaded, true);
			}
		}

		/// <summary>
		/// The schema the declaration is in (its nearest Database parent's name).
		/// </summary>
		private static string GetOwner(IDeclaration declaration)
		{
			for (IDeclaration parent = declaration.Parent; parent != null; parent = parent.Parent)
			{
				if (parent.Type == DeclarationType.Database)
				{
					return parent.Name;
				}
			}
			return null;
		}

		private void LoadSchemaObjects(ICompositeDeclaration schema)
		{
			var objects = new Dictionary<string, IDeclaration>();
			var bodies = new HashSet<string>();
			var collections = new HashSet<string>();
			// Collection types are read first so that CreateObject can tell them from object
			// types, since ALL_OBJECTS reports both as TYPE.
			Read("SELECT TYPE_NAME FROM ALL_TYPES WHERE OWNER = :owner AND TYPECODE = 'COLLECTION'", reader => collections.Add(reader.GetString(0)),
				("owner", schema.Name));
			Read("SELECT OBJECT_NAME, OBJECT_TYPE FROM ALL_OBJECTS WHERE OWNER = :owner ORDER BY OBJECT_NAME", reader =>
			{
				string name = reader.GetString(0);
				string objectType = reader.GetString(1);
				if (objectType == "PACKAGE BODY")
				{
					// Bodies are not members; they only mark their package, and only after all
					// rows are in, since a body row may come before its package's row.
					bodies.Add(name);
					return;
				}
				// A materialized view's container table has its name: the view stands for both.
				if (objectType == "TABLE" && objects.TryGetValue(name, out IDeclaration known) && known.Type == DeclarationType.MaterializedView)
				{
					return;
				}
				// The dictionary is keyed by name and a later row replaces an earlier one, so with
				// TABLE X before MATERIALIZED VIEW X the view still wins; the reverse order is
				// caught by the check above.
				IDeclaration declaration = CreateObject(name, objectType, collections.Contains(name));
				if (declaration != null)
				{
					objects[name] = declaration;
				}
			}, ("owner", schema.Name));
			foreach (IDeclaration declaration in objects.Values)
			{
				if (declaration is PackageDeclaration package)
				{
					package.HasBody = bodies.Contains(package.Name);
				}
				schema.Members.Add(declaration);
			}
			Read("SELECT SYNONYM_NAME, TABLE_OWNER, TABLE_NAME, DB_LINK FROM ALL_SYNONYMS WHERE OWNER = :owner ORDER BY SYNONYM_NAME", reader =>
			{
				// The target reads OWNER.NAME@LINK with the missing parts left out: owner APP,
				// name ORDERS and no link give APP.ORDERS.
				string target = (reader.IsDBNull(1) ? string.Empty : reader.GetString(1) + ".") + reader.GetString(2)
					+ (reader.IsDBNull(3) ? string.Empty : "@" + reader.GetString(3));
				// Synonyms join the members after all the other objects.
				schema.Members.Add(new ReferenceDeclaration(reader.GetString(0), DeclarationType.Synonym, target, null, Image(DeclarationType.Synonym), Location()));
			}, ("owner", schema.Name));
		}

		/// <summary>
		/// The declaration of a schema object of the ALL_OBJECTS type; null for the types
		/// completion does not offer at schema level (indexes, bodies, synonyms read on their own).
		/// </summary>
		private IDeclaration CreateObject(string name, string objectType, bool isCollection)
		{
			// Each kind that can have members is a CompositeDeclaration (packages and functions as
			// their own subclasses); the rest are plain Declarations with no Members.
			switch (objectType)
			{
				case "TABLE":
					return new CompositeDeclaration(name, DeclarationType.Table, Image(DeclarationType.Table), Location());
				case "VIEW":
					return new CompositeDeclaration(name, DeclarationType.View, Image(DeclarationType.View), Location());
				case "MATERIALIZED VIEW":
					return new CompositeDeclaration(name, DeclarationType.MaterializedView, Image(DeclarationType.MaterializedView), Location());
				case "PACKAGE":
					return new PackageDeclaration(name, Image(DeclarationType.Package), Location());
				case "PROCEDURE":
					return new CompositeDeclaration(name, DeclarationType.Procedure, Image(DeclarationType.Procedure), Location());
				case "FUNCTION":
					return new FunctionDeclaration(name, DeclarationType.Function, Image(DeclarationType.Function), Location());
				case "TYPE":
					// A collection type is a plain Declaration with no members to load; only
					// object types read attributes.
					return isCollection
						? new Declaration(name, DeclarationType.CollectionType, Image(DeclarationType.CollectionType), Location())
						: new CompositeDeclaration(name, DeclarationType.ObjectType, Image(DeclarationType.ObjectType), Location());
				case "SEQUENCE":
					return new Declaration(name, DeclarationType.Sequence, Image(DeclarationType.Sequence), Location());
				case "TRIGGER":
					return new Declaration(name, DeclarationType.Trigger, Image(DeclarationType.Trigger), Location());
				case "CLUSTER":
					return new Declaration(name, DeclarationType.Cluster, Image(DeclarationType.Cluster), Location());
				case "DATABASE LINK":
					return new Declaration(name, DeclarationType.DatabaseLink, Image(DeclarationType.DatabaseLink), Location());
				default:
					return null;
			}
		}

		private void LoadColumns(ICompositeDeclaration table, string owner)
		{
			Read("SELECT COLUMN_NAME, DATA_TYPE, DATA_TYPE_OWNER, DATA_LENGTH, DATA_PRECISION, DATA_SCALE FROM ALL_TAB_COLUMNS"
				+ " WHERE OWNER = :owner AND TABLE_NAME = :name ORDER BY COLUMN_ID", reader =>
			{
				DataTypeInfo dataType = new DataTypeInfo(GetString(reader, 2), GetString(reader, 1));
				// With a precision, the column gets its precision and scale; otherwise only a
				// built-in CHAR or RAW type gets a length. VARCHAR2 with DATA_LENGTH 30 gets
				// Length 30, NUMBER with precision 10 and scale 2 gets both, and DATE gets
				// neither.
				if (!reader.IsDBNull(4))
				{
					dataType.Precision = Convert.ToInt32(reader.GetValue(4));
					dataType.Scale = reader.IsDBNull(5) ? (int?)null : Convert.ToInt32(reader.GetValue(5));
				}
				else if (!reader.IsDBNull(3) && dataType.Owner == null && (dataType.Name.Contains("CHAR") || dataType.Name == "RAW"))
				{
					dataType.Length = Convert.ToInt32(reader.GetValue(3));
				}
				table.Members.Add(new TypedDeclaration(reader.GetString(0), DeclarationType.Column, dataType, Image(DeclarationType.Column), Location()));
			}, ("owner", owner), ("name", table.Name));
			// Foreign keys (constraint type R) are read only for tables, not for views.
			if (table.Type == DeclarationType.Table)
			{
				Read("SELECT CONSTRAINT_NAME FROM ALL_CONSTRAINTS WHERE OWNER = :owner AND TABLE_NAME = :name AND CONSTRAINT_TYPE = 'R' ORDER BY CONSTRAINT_NAME",
					reader => table.Members.Add(new Declaration(reader.GetString(0), DeclarationType.ForeignKey, Image(DeclarationType.ForeignKey), Location())),
					("owner", owner), ("name", table.Name));
			}
		}

		/// <summary>
		/// The package's routines (overloads apart), each with its parameters; a routine with a
		/// result (position 0) is a function.
		/// </summary>
		private void LoadPackageRoutines(ICompositeDeclaration package, string owner)
		{
			var routines = new List<KeyValuePair<int, string>>();
			// ALL_PROCEDURES gives one row per subprogram, so overloads that share a name come
			// with separate ids and become separate declarations.
			Read("SELECT SUBPROGRAM_ID, PROCEDURE_NAME FROM ALL_PROCEDURES WHERE OWNER = :owner AND OBJECT_NAME = :name AND PROCEDURE_NAME IS NOT NULL"
				+ " ORDER BY SUBPROGRAM_ID", reader => routines.Add(new KeyValuePair<int, string>(Convert.ToInt32(reader.GetValue(0)), reader.GetString(1))),
				("owner", owner), ("name", package.Name));
			var arguments = new Dictionary<int, List<RoutineArgument>>();
			// The arguments of all the package's routines come in one query and are grouped by
			// SUBPROGRAM_ID (column 6) to pair them with the routines above.
			Read(ArgumentsQuery + " AND PACKAGE_NAME = :name ORDER BY SUBPROGRAM_ID, POSITION", reader =>
			{
				int subprogram = Convert.ToInt32(reader.GetValue(6));
				if (!arguments.TryGetValue(subprogram, out List<RoutineArgument> list))
				{
					arguments[subprogram] = list = new List<RoutineArgument>();
				}
				list.Add(ReadArgument(reader));
			}, ("owner", owner), ("name", package.Name));
			foreach (KeyValuePair<int, string> routine in routines)
			{
				// A routine with no argument rows gets an empty list and so becomes a procedure.
				arguments.TryGetValue(routine.Key, out List<RoutineArgument> list);
				package.Members.Add(CreateRoutine(routine.Value, list ?? new List<RoutineArgument>()));
			}
		}

		private void LoadParameters(ICompositeDeclaration routine, string owner)
		{
			var arguments = new List<RoutineArgument>();
			// PACKAGE_NAME IS NULL keeps the query to the standalone routine, leaving out package
			// members of the same name.
			Read(ArgumentsQuery + " AND OBJECT_NAME = :name AND PACKAGE_NAME IS NULL ORDER BY POSITION", reader => arguments.Add(ReadArgument(reader)),
				("owner", owner), ("name", routine.Name));
			AddParameters(routine, arguments);
		}

		/// <summary>
		/// DATA_LEVEL 0 keeps the query to the routine's own arguments, not the nested parts of
		/// composite ones; the column order here is what ReadArgument reads by index.
		/// </summary>
		private const string ArgumentsQuery = "SELECT ARGUMENT_NAME, POSITION, DATA_TYPE, TYPE_OWNER, TYPE_NAME, TYPE_SUBNAME, SUBPROGRAM_ID, IN_OUT"
			+ " FROM ALL_ARGUMENTS WHERE OWNER = :owner AND DATA_LEVEL = 0";

		private static RoutineArgument ReadArgument(IDataReader reader)
		{
			string typeName = GetString(reader, 4);
			// A named type gives its owner and name, with the subname after a dot (TYPE_NAME P and
			// TYPE_SUBNAME R give P.R); otherwise DATA_TYPE is a built-in type with no owner.
			DataTypeInfo dataType = typeName == null
				? new DataTypeInfo(null, GetString(reader, 2))
				: new DataTypeInfo(GetString(reader, 3), typeName + (reader.IsDBNull(5) ? string.Empty : "." + reader.GetString(5)));
			// A null POSITION becomes -1, so it can never be taken for a function result at
			// position 0.
			return new RoutineArgument(GetString(reader, 0), reader.IsDBNull(1) ? -1 : Convert.ToInt32(reader.GetValue(1)), dataType, GetString(reader, 7));
		}

		private IDeclaration CreateRoutine(string name, List<RoutineArgument> arguments)
		{
			// Any argument at position 0 is the result, which makes the routine a function.
			bool isFunction = arguments.Any(a => a.Position == 0);
			CompositeDeclaration routine = isFunction
				? new FunctionDeclaration(name, DeclarationType.Function, Image(DeclarationType.Function), Location())
				: new CompositeDeclaration(name, DeclarationType.Procedure, Image(DeclarationType.Procedure), Location());
			AddParameters(routine, arguments);
			// Its parameters are already in, so the flag stops LoadMembers from querying them
			// again.
			routine.Properties.SetProperty(MembersLoaded, true);
			return routine;
		}

		/// <summary>
		/// Adds the named arguments as parameters; the result (position 0) is the function's type.
		/// A routine without arguments has one row without name and type, which adds nothing.
		/// </summary>
		private void AddParameters(ICompositeDeclaration routine, List<RoutineArgument> arguments)
		{
			foreach (RoutineArgument argument in arguments)
			{
				// A result row given to a procedure is dropped.
				if (argument.Position == 0)
				{
					if (routine is FunctionDeclaration function)
					{
						function.DataTypeInfo = argument.DataType;
					}
				}
				else if (argument.Name != null)
				{
					routine.Members.Add(new ParameterDeclaration(argument.Name, argument.DataType, argument.Direction, Image(DeclarationType.Parameter), Location()));
				}
			}
		}

		private void LoadAttributes(ICompositeDeclaration type, string owner)
		{
			Read("SELECT ATTR_NAME, ATTR_TYPE_OWNER, ATTR_TYPE_NAME, LENGTH, PRECISION, SCALE FROM ALL_TYPE_ATTRS WHERE OWNER = :owner AND TYPE_NAME = :name"
				+ " ORDER BY ATTR_NO", reader =>
			{
				DataTypeInfo dataType = new DataTypeInfo(GetString(reader, 1), GetString(reader, 2))
				{
					Length = reader.IsDBNull(3) ? (int?)null : Convert.ToInt32(reader.GetValue(3)),
					Precision = reader.IsDBNull(4) ? (int?)null : Convert.ToInt32(reader.GetValue(4)),
					Scale = reader.IsDBNull(5) ? (int?)null : Convert.ToInt32(reader.GetValue(5))
				};
				// Attributes are added as Variable declarations; length, precision and scale are
				// each null where the dictionary has no value.
				type.Members.Add(new TypedDeclaration(reader.GetString(0), DeclarationType.Variable, dataType, Image(DeclarationType.Variable), Location()));
			}, ("owner", owner), ("name", type.Name));
		}

		private void Read(string sql, Action<IDataReader> readRow, params (string Name, object Value)[] parameters)
		{
			// readRow runs once per row; the tuple names match the :owner and :name placeholders
			// in the SQL.
			QueryHelper.ExecuteReader(connectionSupport, sql, reader =>
			{
				while (reader.Read())
				{
					readRow(reader);
				}
			}, null, parameters);
		}

		private static string GetString(IDataReader reader, int column)
		{
			return reader.IsDBNull(column) ? null : reader.GetString(column);
		}

		private ImageDescriptor Image(BitSet type)
		{
			return new ImageDescriptor(renderer.GetImageIndex(type));
		}

		private DeclarationLocation Location()
		{
			// Declarations come from the dictionary, not from a text, so the point is empty.
			return new DeclarationLocation(ScopeMoniker, Point.Empty);
		}
	}
}

/*
 * Names the kinds of declarations that SQL completion works with, as DbObjectType values, and
 * groups them into combined masks for matching members by kind. The first block reuses object
 * types that already exist, and the second makes completion-only kinds by name. The last block
 * builds masks with | from those fields. ToDbObjectConstant maps a kind back to its type name.
 */
using System.Linq;
using Devart.Shell.Common;

namespace Devart.SytaTor.DeclarationRepository
{
	/// <summary>
	/// The kinds of names SQL completion resolves. Each is a DbObjectType bit (the kinds shared with
	/// database objects are the DbObjectType ones), so kinds combine with | and &amp; like object types.
	/// </summary>
	public static class DeclarationType
	{
		/// <summary>
		/// None is the Unknown type, the same value that ToDbObjectConstant falls back to.
		/// </summary>
		public static readonly DbObjectType None = DbObjectType.Unknown;
		/// <summary>
		/// The shared kinds are the DbObjectType members themselves, so a Table declaration and a
		/// table database object carry one and the same value.
		/// </summary>
		public static readonly DbObjectType Cluster = DbObjectType.Cluster;
		public static readonly DbObjectType CollectionType = DbObjectType.CollectionType;
		public static readonly DbObjectType Column = DbObjectType.Column;
		/// <summary>
		/// Database is the kind DictionaryLoader gives schemas; Schema is a separate kind.
		/// </summary>
		public static readonly DbObjectType Database = DbObjectType.Database;
		public static readonly DbObjectType DatabaseLink = DbObjectType.DatabaseLink;
		public static readonly DbObjectType ForeignKey = DbObjectType.ForeignKey;
		public static readonly DbObjectType Function = DbObjectType.Function;
		public static readonly DbObjectType Index = DbObjectType.Index;
		public static readonly DbObjectType MaterializedView = DbObjectType.MaterializedView;
		public static readonly DbObjectType ObjectType = DbObjectType.ObjectType;
		public static readonly DbObjectType ObjectTypeBody = DbObjectType.ObjectTypeBody;
		public static readonly DbObjectType Package = DbObjectType.Package;
		public static readonly DbObjectType PackageBody = DbObjectType.PackageBody;
		public static readonly DbObjectType Parameter = DbObjectType.Parameter;
		public static readonly DbObjectType Period = DbObjectType.Period;
		public static readonly DbObjectType Procedure = DbObjectType.Procedure;
		public static readonly DbObjectType Schema = DbObjectType.Schema;
		public static readonly DbObjectType Sequence = DbObjectType.Sequence;
		public static readonly DbObjectType Synonym = DbObjectType.Synonym;
		public static readonly DbObjectType Table = DbObjectType.Table;
		public static readonly DbObjectType Trigger = DbObjectType.Trigger;
		public static readonly DbObjectType User = DbObjectType.User;
		public static readonly DbObjectType UserTableType = DbObjectType.UserTableType;
		public static readonly DbObjectType View = DbObjectType.View;
		/// <summary>
		/// Role is the one shared kind whose name differs from its DbObjectType member,
		/// DatabaseRole.
		/// </summary>
		public static readonly DbObjectType Role = DbObjectType.DatabaseRole;
		/// <summary>
		/// Kinds from here on are made with DbObjectType.Create under their field's name rather
		/// than taken from a DbObjectType member.
		/// </summary>
		public static readonly DbObjectType Alias = DbObjectType.Create("Alias");
		public static readonly DbObjectType ApplicationRole = DbObjectType.Create("ApplicationRole");
		public static readonly DbObjectType Assembly = DbObjectType.Create("Assembly");
		/// <summary>
		/// The BuiltIn kinds stand apart from Function, Procedure and TableValuedFunction, so masks
		/// built from Routine do not take them in.
		/// </summary>
		public static readonly DbObjectType BuiltInFunction = DbObjectType.Create("BuiltInFunction");
		public static readonly DbObjectType BuiltInProcedure = DbObjectType.Create("BuiltInProcedure");
		public static readonly DbObjectType BuiltInTableFunction = DbObjectType.Create("BuiltInTableFunction");
		public static readonly DbObjectType Charset = DbObjectType.Create("Charset");
		public static readonly DbObjectType ClrClass = DbObjectType.Create("ClrClass");
		public static readonly DbObjectType ClrDataType = DbObjectType.Create("ClrDataType");
		public static readonly DbObjectType ClrMethod = DbObjectType.Create("ClrMethod");
		public static readonly DbObjectType ColumnAlias = DbObjectType.Create("ColumnAlias");
		public static readonly DbObjectType ColumnKeyword = DbObjectType.Create("ColumnKeyword");
		public static readonly DbObjectType ColumnPrefix = DbObjectType.Create("ColumnPrefix");
		public static readonly DbObjectType Constant = DbObjectType.Create("Constant");
		public static readonly DbObjectType CteTable = DbObjectType.Create("CteTable");
		public static readonly DbObjectType Cursor = DbObjectType.Create("Cursor");
		public static readonly DbObjectType CursorDataType = DbObjectType.Create("CursorDataType");
		public static readonly DbObjectType CursorParameter = DbObjectType.Create("CursorParameter");
		public static readonly DbObjectType CursorVariable = DbObjectType.Create("CursorVariable");
		public static readonly DbObjectType DmlAlias = DbObjectType.Create("DmlAlias");
		public static readonly DbObjectType Event = DbObjectType.Create("Event");
		public static readonly DbObjectType Exception = DbObjectType.Create("Exception");
		public static readonly DbObjectType InternalMember = DbObjectType.Create("InternalMember");
		public static readonly DbObjectType JoinClause = DbObjectType.Create("JoinClause");
		public static readonly DbObjectType JoinCondition = DbObjectType.Create("JoinCondition");
		public static readonly DbObjectType Keyword = DbObjectType.Create("Keyword");
		public static readonly DbObjectType Label = DbObjectType.Create("Label");
		public static readonly DbObjectType LinkedServer = DbObjectType.Create("LinkedServer");
		public static readonly DbObjectType MacrosVariable = DbObjectType.Create("MacrosVariable");
		public static readonly DbObjectType MappedLabel = DbObjectType.Create("MappedLabel");
		public static readonly DbObjectType MappedStoredRoutine = DbObjectType.Create("MappedStoredRoutine");
		public static readonly DbObjectType NamedNotation = DbObjectType.Create("NamedNotation");
		public static readonly DbObjectType Queue = DbObjectType.Create("Queue");
		public static readonly DbObjectType Record = DbObjectType.Create("Record");
		public static readonly DbObjectType Rule = DbObjectType.Create("Rule");
		public static readonly DbObjectType SelectListAlias = DbObjectType.Create("SelectListAlias");
		public static readonly DbObjectType Sql92DataType = DbObjectType.Create("Sql92DataType");
		public static readonly DbObjectType Statistic = DbObjectType.Create("Statistic");
		public static readonly DbObjectType SystemDataType = DbObjectType.Create("SystemDataType");
		public static readonly DbObjectType SystemSuperType = DbObjectType.Create("SystemSuperType");
		public static readonly DbObjectType SystemVariable = DbObjectType.Create("SystemVariable");
		public static readonly DbObjectType SystemVariablesModifier = DbObjectType.Create("SystemVariablesModifier");
		public static readonly DbObjectType TableValuedFunction = DbObjectType.Create("TableValuedFunction");
		public static readonly DbObjectType TableVariable = DbObjectType.Create("TableVariable");
		public static readonly DbObjectType UnnamedQuery = DbObjectType.Create("UnnamedQuery");
		public static readonly DbObjectType UserDataType = DbObjectType.Create("UserDataType");
		/// <summary>
		/// Variable also marks object type attributes, which DictionaryLoader reads as Variable
		/// declarations.
		/// </summary>
		public static readonly DbObjectType Variable = DbObjectType.Create("Variable");
		public static readonly DbObjectType XmlSchemaCollection = DbObjectType.Create("XmlSchemaCollection");

		/// <summary>
		/// The user-defined data types.
		/// </summary>
		public static readonly DbObjectType Type = DbObjectType.Type;

		/// <summary>
		/// A declaration of kind Record matches this mask through GetMembersByMask, but not through
		/// GetMembersOfType.
		/// </summary>
		public static readonly DbObjectType UserDataTypes = Type | UserDataType | Record;

		/// <summary>
		/// Every kind that names a data type.
		/// </summary>
		public static readonly DbObjectType AllDataTypes = UserDataTypes | SystemDataType | Sql92DataType | CursorDataType | ClrDataType;

		/// <summary>
		/// CursorDataType is in both CursorTypes and AllDataTypes, so a cursor data type
		/// declaration matches either mask.
		/// </summary>
		public static readonly DbObjectType CursorTypes = Cursor | CursorVariable | CursorDataType;

		/// <summary>
		/// Routine joins Procedure and Function; DictionaryLoader tests it with Contains to pick
		/// out a standalone routine whose parameters it should load.
		/// </summary>
		public static readonly DbObjectType Routine = Procedure | Function;

		/// <summary>
		/// The objects that declare routines (specifications).
		/// </summary>
		public static readonly DbObjectType DeclarationObjects = Package | ObjectType;

		/// <summary>
		/// The objects that define routines and the blocks of their own.
		/// </summary>
		public static readonly DbObjectType DefinitionObjects = PackageBody | ObjectTypeBody | Routine | Trigger;

		/// <summary>
		/// What a package declares.
		/// </summary>
		public static readonly DbObjectType PackageLevelObjects = Routine | Variable | Constant | Cursor | Exception | Record | UserDataType | CollectionType | CursorDataType;

		/// <summary>
		/// What a schema holds.
		/// </summary>
		public static readonly DbObjectType SchemaLevelObjects = Table | View | MaterializedView | Routine | Package | PackageBody | Type | ObjectTypeBody
			| Trigger | Synonym | Sequence | Cluster | DatabaseLink | Index | Queue | XmlSchemaCollection;

		/// <summary>
		/// The object type name of the kind as the dictionary and navigation know it (a combined
		/// kind gives its first), such as "PackageBody".
		/// </summary>
		public static string ToDbObjectConstant(BitSet type)
		{
			// Split breaks the set into single kinds and the first one names the result; a null or
			// empty type gives Unknown's name. For Routine, the answer is whichever of Procedure
			// and Function Split yields first.
			BitSet single = type == null ? null : type.Split().FirstOrDefault();
			return single == null ? DbObjectType.Unknown.ToString() : single.ToString();
		}
	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Shell.Common;

namespace Devart.SytaTor
{
	/// <summary>
	/// The type of a database object. Each type is a bit of its own; a combination (made with |,
	/// such as Type or TableSourceMembers) stands for any of its types. Types order by their bits.
	/// </summary>
	public sealed class DbObjectType : BitSet, IComparable<DbObjectType>
	{
		private static readonly List<DbObjectType> types = new List<DbObjectType>();

		public static readonly DbObjectType Unknown = new DbObjectType("Unknown", 0, 0);
		public static readonly DbObjectType Server = Create("Server");
		public static readonly DbObjectType Database = Create("Database");
		public static readonly DbObjectType Schema = Create("Schema");
		public static readonly DbObjectType Table = Create("Table");
		public static readonly DbObjectType View = Create("View");
		public static readonly DbObjectType MaterializedView = Create("MaterializedView");
		public static readonly DbObjectType MaterializedViewLog = Create("MaterializedViewLog");
		public static readonly DbObjectType Column = Create("Column");
		public static readonly DbObjectType Index = Create("Index");
		public static readonly DbObjectType UniqueKey = Create("UniqueKey");
		public static readonly DbObjectType ForeignKey = Create("ForeignKey");
		public static readonly DbObjectType CheckConstraint = Create("CheckConstraint");
		public static readonly DbObjectType Period = Create("Period");
		public static readonly DbObjectType Trigger = Create("Trigger");
		public static readonly DbObjectType Procedure = Create("Procedure");
		public static readonly DbObjectType Function = Create("Function");
		public static readonly DbObjectType Parameter = Create("Parameter");
		public static readonly DbObjectType Package = Create("Package");
		public static readonly DbObjectType PackageBody = Create("PackageBody");
		public static readonly DbObjectType ObjectType = Create("ObjectType");
		public static readonly DbObjectType ObjectTypeBody = Create("ObjectTypeBody");
		public static readonly DbObjectType CollectionType = Create("CollectionType");
		public static readonly DbObjectType UserTableType = Create("UserTableType");
		public static readonly DbObjectType Synonym = Create("Synonym");
		public static readonly DbObjectType Sequence = Create("Sequence");
		public static readonly DbObjectType Cluster = Create("Cluster");
		public static readonly DbObjectType DatabaseLink = Create("DatabaseLink");
		public static readonly DbObjectType XmlSchema = Create("XmlSchema");
		public static readonly DbObjectType User = Create("User");
		public static readonly DbObjectType DatabaseRole = Create("DatabaseRole");
		public static readonly DbObjectType ServerRole = Create("ServerRole");
		public static readonly DbObjectType Profile = Create("Profile");
		public static readonly DbObjectType Permission = Create("Permission");
		public static readonly DbObjectType DataType = Create("DataType");

		/// <summary>
		/// The user-defined data types.
		/// </summary>
		public static readonly DbObjectType Type = ObjectType | CollectionType | UserTableType;

		/// <summary>
		/// The types that stand under a table source (table, view, record type).
		/// </summary>
		public static readonly DbObjectType TableSourceMembers = Column | Index | UniqueKey | ForeignKey | CheckConstraint | Period | Trigger;

		private readonly string name;

		private DbObjectType(string name, ulong low, ulong high)
			: base(low, high)
		{
			this.name = name;
		}

		/// <summary>
		/// A new single type with a bit of its own (at most 128 in all).
		/// </summary>
		public static DbObjectType Create(string name)
		{
			int index = types.Count;
			DbObjectType type = new DbObjectType(name, index < 64 ? 1UL << index : 0, index < 64 ? 0 : 1UL << (index - 64));
			types.Add(type);
			return type;
		}

		/// <summary>
		/// The type with the given bits: a known single one, else a combination named after its
		/// types.
		/// </summary>
		private static DbObjectType FromBits(ulong low, ulong high)
		{
			return types.FirstOrDefault(t => t.Low == low && t.High == high)
				?? (low == 0 && high == 0 ? Unknown : new DbObjectType(string.Join("|", types.Where(t => ((low & t.Low) | (high & t.High)) != 0).Select(t => t.name)), low, high));
		}

		protected override BitSet Create(ulong low, ulong high)
		{
			return FromBits(low, high);
		}

		/// <summary>
		/// The type named, as ToString gives it (single or combined, case ignored); Unknown for
		/// a name that is none.
		/// </summary>
		public static DbObjectType FromString(string name)
		{
			DbObjectType result = Unknown;
			foreach (string part in (name ?? string.Empty).Split('|'))
			{
				DbObjectType type = types.FirstOrDefault(t => string.Equals(t.name, part.Trim(), StringComparison.OrdinalIgnoreCase));
				if (type == null)
				{
					return Unknown;
				}
				result |= type;
			}
			return result;
		}

		public static DbObjectType operator |(DbObjectType left, DbObjectType right)
		{
			return (DbObjectType)((BitSet)left | right);
		}

		public static DbObjectType operator &(DbObjectType left, DbObjectType right)
		{
			return (DbObjectType)((BitSet)left & right);
		}

		public static bool operator ==(DbObjectType left, DbObjectType right)
		{
			return (object)left == null ? (object)right == null : left.Equals(right);
		}

		public static bool operator !=(DbObjectType left, DbObjectType right)
		{
			return !(left == right);
		}

		public int CompareTo(DbObjectType other)
		{
			return (object)other == null ? 1 : High != other.High ? High.CompareTo(other.High) : Low.CompareTo(other.Low);
		}

		public override bool Equals(object obj)
		{
			return base.Equals(obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name;
		}

		/// <summary>
		/// The type's name; of a combined type with single, its first type's.
		/// </summary>
		public static string ToString(DbObjectType type, bool single)
		{
			return single ? (types.FirstOrDefault(t => type.Contains(t)) ?? type).name : type.name;
		}

		/// <summary>
		/// The single types the type is made of.
		/// </summary>
		public override IEnumerable<BitSet> Split() => types.Where(t => Contains(t));
	}

}

using System.Collections.Generic;
using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// One side's object as a comparison reads it: its owner, name, type ("Table", "View",
	/// "Sequence", "Procedure", …), DDL text and, for a table or view, its columns.
	/// </summary>
	public class ComparedObject
	{
		public string Owner { get; set; }

		public string Name { get; set; }

		public string ObjectType { get; set; }

		public string Ddl { get; set; }

		public IList<DbColumn> Columns { get; set; } = new List<DbColumn>();

		/// <summary>
		/// The primary key's columns of a table, in the key's order; empty when it has none.
		/// </summary>
		public IList<string> KeyColumns { get; set; } = new List<string>();

		public string FullName => Owner == null ? Name : Owner + "." + Name;
	}
}

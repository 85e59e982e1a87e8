using System.Collections;
using System.Collections.Generic;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// A table to fill: its columns, its indexes (the provider's index models, read for the unique
	/// ones), whether it is filled and how many rows it gets.
	/// </summary>
	public class DgTable
	{
		public DgTable(string schema, string name)
		{
			Schema = schema;
			Name = name;
			Columns = new List<DgColumn>();
			Indexes = new ArrayList();
			Checked = true;
			RowsToGenerate = 1000;
		}

		public string Schema { get; }

		public string Name { get; }

		/// <summary>
		/// The quoted name with its schema: "HR"."T".
		/// </summary>
		public string FullName => (string.IsNullOrEmpty(Schema) ? string.Empty : QuoteName(Schema) + ".") + QuoteName(Name);

		public List<DgColumn> Columns { get; }

		public IList Indexes { get; set; }

		public int RowsToGenerate { get; set; }

		public bool Checked { get; set; }

		public override string ToString()
		{
			return FullName;
		}

		internal static string QuoteName(string name)
		{
			return "\"" + name.Replace("\"", "\"\"") + "\"";
		}
	}
}

using System;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// A column of a table to fill: its type, its default and nullability, whether it is filled
	/// (Checked; Supported is false when no generator serves its type), and the generator chosen
	/// for it with that generator's options.
	/// </summary>
	public class DgColumn
	{
		public DgColumn(DgTable table, string name, DgColumnType dataType)
		{
			Table = table;
			Name = name;
			DataType = dataType;
			Supported = true;
			Checked = true;
		}

		public DgTable Table { get; }

		public string Name { get; }

		/// <summary>
		/// The quoted name, as SQL names the column: "NAME".
		/// </summary>
		public string FullName => "\"" + Name.Replace("\"", "\"\"") + "\"";

		public DgColumnType DataType { get; }

		/// <summary>
		/// The column's default as the catalog gives its text; null for none.
		/// </summary>
		public string DefaultValue { get; set; }

		public bool Nullable { get; set; }

		public bool Supported { get; set; }

		public bool Checked { get; set; }

		public Guid GeneratorGuid { get; set; }

		public IGeneratorOptions Options { get; set; }

		public override string ToString()
		{
			return Name;
		}
	}
}

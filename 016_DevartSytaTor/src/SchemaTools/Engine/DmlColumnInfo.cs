using System.Collections.Generic;
using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// A column of the table whose rows the export writes: its name as the INSERT writes it, and
	/// what the provider adds of it (ExtendedProperties: "DataLength", …).
	/// </summary>
	public class DmlColumnInfo
	{
		public DmlColumnInfo(IDbColumn column, string name)
		{
			Column = column;
			Name = name;
		}

		public IDbColumn Column { get; }

		public string Name { get; }

		public IDictionary<string, object> ExtendedProperties { get; } = new Dictionary<string, object>();
	}
}

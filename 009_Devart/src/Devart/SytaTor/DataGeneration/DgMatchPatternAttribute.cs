using System;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// The tables and columns a generator suits: regular expressions matched, whole and without
	/// regard to case, against the table's and the column's names, the least length of the column,
	/// and the rank (Priority) among the generators that match.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class DgMatchPatternAttribute : Attribute
	{
		public string Table { get; set; } = ".*";

		public string Column { get; set; } = ".*";

		public int Priority { get; set; }

		public int MinLen { get; set; }
	}
}

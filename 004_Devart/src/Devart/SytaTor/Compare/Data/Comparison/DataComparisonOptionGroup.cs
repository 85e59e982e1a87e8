using System.ComponentModel;
using Devart.Shell;

namespace Devart.SytaTor.Compare.Data.Comparison
{
	/// <summary>
	/// The options of a data comparison: how two values are taken as equal.
	/// </summary>
	public abstract class DataComparisonOptionGroup : ComparisonOptionGroup
	{
		[Category("Common")]
		[Persistent]
		[DefaultValue(false)]
		public bool IsEmptyStringEqualsNull { get; set; }

		[Category("Common")]
		[Persistent]
		[DefaultValue(false)]
		public bool IgnoreWhiteSpace { get; set; }

		[Category("Common")]
		[Persistent]
		[DefaultValue(false)]
		public bool IgnoreCase { get; set; }

		[Category("Common")]
		[Persistent]
		[DefaultValue(true)]
		public bool IgnoreTemporalTableSysColumns { get; set; }
	}
}

using System.ComponentModel;
using Devart.Shell;
using Devart.SytaTor.Compare.Data.Comparison;

namespace Devart.SytaTor.Compare.Oracle.Data.Comparison
{
	/// <summary>
	/// The Oracle data comparison's options: BFILEs compared by their names only.
	/// </summary>
	[OptionGroup(Name = "OracleDataComparison")]
	public class OracleDataComparisonOptionGroup : DataComparisonOptionGroup
	{
		[Category("Common")]
		[Persistent]
		[DefaultValue(true)]
		public bool CompareNamesOnlyForBFiles { get; set; }
	}
}

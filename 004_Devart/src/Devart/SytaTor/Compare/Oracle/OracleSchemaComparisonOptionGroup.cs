using System.ComponentModel;
using Devart.Shell;

namespace Devart.SytaTor.Compare.Oracle
{
	/// <summary>
	/// The Oracle schema comparison's options: wrapped stored code compared with unwrapped code.
	/// </summary>
	[OptionGroup(Name = "OracleSchemaComparison")]
	public class OracleSchemaComparisonOptionGroup : SchemaComparisonOptionGroup
	{
		[Category("Common")]
		[Persistent]
		[DefaultValue(false)]
		public bool IsCompareWrappedVsUnwrapped { get; set; }
	}
}

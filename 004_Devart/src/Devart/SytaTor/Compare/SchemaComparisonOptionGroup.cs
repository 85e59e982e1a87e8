using System.ComponentModel;
using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The options of a schema comparison: what of the objects' definitions is left out of the
	/// comparison.
	/// </summary>
	public abstract class SchemaComparisonOptionGroup : ComparisonOptionGroup, ISchemaComparisonOptionGroup
	{
		[Category("Common")]
		[Persistent]
		[DefaultValue(true)]
		public bool IgnorePermissions { get; set; }

		[Category("Common")]
		[Persistent]
		[DefaultValue(false)]
		public bool IgnoreObjectNamesInDefinitions { get; set; }

		[Category("Common")]
		[Persistent]
		[DefaultValue(true)]
		public bool IgnoreWhiteSpace { get; set; }

		[Category("Common")]
		[Persistent]
		[DefaultValue(false)]
		public bool IgnoreCase { get; set; }
	}
}

using Devart.Shell;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The settings a schema comparison wizard was finished with: the two sides, the schema mapping
	/// and the options.
	/// </summary>
	public class SchemaComparisonWizardMemento
	{
		public IMetadataProvider SourceProvider { get; set; }

		public IMetadataProvider TargetProvider { get; set; }

		public ISchemaMappingData SchemaMapping { get; set; }

		public IOptionGroup Options { get; set; }
	}
}

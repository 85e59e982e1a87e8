namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The settings a schema comparison had as its wizard started.
	/// </summary>
	public class SchemaComparisonSettingsStorage : ComparisonSettingsStorage
	{
	}
}

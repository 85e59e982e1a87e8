using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The options of a schema comparison, as the provider's container gives them.
	/// </summary>
	public interface ISchemaComparisonOptionGroup : IOptionGroup
	{
	}
}

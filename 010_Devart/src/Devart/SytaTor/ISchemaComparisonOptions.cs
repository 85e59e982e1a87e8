using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// The options of comparing schemas and of the scripts that comparison writes.
	/// </summary>
	public interface ISchemaComparisonOptions : IOptionGroup
	{
	}
}

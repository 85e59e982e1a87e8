using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// The options of comparing schemas and of the scripts that comparison writes.
	/// </summary>
	public interface ISchemaComparisonOptions : IOptionGroup
	{
		/// <summary>
		/// Adds a group whose options these options hold too (a value set here by name wins).
		/// </summary>
		void RegisterOptionGroup(IOptionGroup optionGroup);
	}
}

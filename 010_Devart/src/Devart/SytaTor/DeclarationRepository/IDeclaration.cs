using Devart.SytaTor.SqlComplete.Core;

namespace Devart.SytaTor.DeclarationRepository
{
	/// <summary>
	/// A name completion knows: a database object, a member of one, or a name of the script. Parent
	/// is what holds it (a schema for a table, a table for a column).
	/// </summary>
	public interface IDeclaration : ICompletionItem
	{
		IDeclaration Parent { get; set; }

		PropertyBag Properties { get; }

		DeclarationLocation Location { get; }
	}
}

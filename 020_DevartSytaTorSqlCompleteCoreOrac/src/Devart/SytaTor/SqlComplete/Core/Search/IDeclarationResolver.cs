using System.Collections.Generic;
using System.Drawing;
using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;

namespace Devart.SytaTor.SqlComplete.Core.Search
{
	/// <summary>
	/// Finds the declarations a (qualified) name means, and the completion items for a caret.
	/// </summary>
	public interface IDeclarationResolver
	{
		/// <summary>
		/// names: the qualifiers and the name looked for; an empty or null last part finds every
		/// declaration of the types.
		/// </summary>
		IList<IDeclaration> FindDeclarations(string[] names, Point position, IList<string> scopes, IDefaultNameMap owners, BitSet types,
			IIncompletesStorage loader, ICodeContext context);

		IList<ICompletionItem> GetCompletionItems(EntireContext context, IIncompletesStorage loader);
	}
}

using System.Collections.Generic;
using Devart.SytaTor.DeclarationRepository;

namespace Devart.SytaTor.SqlComplete.Core.Search
{
	/// <summary>
	/// The script declarations around the caret whose members are visible without a qualifier,
	/// innermost first.
	/// </summary>
	public class LocalOwners : List<IDeclaration>
	{
	}
}

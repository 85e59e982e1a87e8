/*
 * Builds a context that offers only synonyms, with schemas as their qualifiers, adding nothing
 * beyond these two sets.
 */
using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Features.Common;

namespace Devart.SytaTor.SqlComplete.Core.Contexts
{
	/// <summary>
	/// A synonym.
	/// </summary>
	public class SynonymCodeContext : CodeContext
	{
		public SynonymCodeContext(CodeContexts id)
			: base(id, DeclarationType.Synonym, DeclarationType.Database)
		{
		}
	}
}

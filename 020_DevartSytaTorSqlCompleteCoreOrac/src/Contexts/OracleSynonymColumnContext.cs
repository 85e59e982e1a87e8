/*
 * Offers columns named through a synonym, accepting synonyms or schemas as qualifiers and only
 * synonyms as local owners.
 */
using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
	/// <summary>
	/// A column reached through a synonym.
	/// </summary>
	public class OracleSynonymColumnContext : CodeContext
	{
		public OracleSynonymColumnContext(CodeContexts name)
			: base(name, DeclarationType.Column, DeclarationType.Synonym | DeclarationType.Database, DeclarationType.Synonym)
		{
		}
	}
}

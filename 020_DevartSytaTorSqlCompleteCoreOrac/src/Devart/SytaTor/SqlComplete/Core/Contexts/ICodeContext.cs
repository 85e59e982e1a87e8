using System;
using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Features.Common;

namespace Devart.SytaTor.SqlComplete.Core.Contexts
{
	/// <summary>
	/// What may be offered in a kind of place: the declaration types listed (TypeFilter), the
	/// types a qualified name may go through (OwnerTypes), the local declarations whose members
	/// are looked in (LocalOwnersTypes), and which keywords.
	/// </summary>
	public interface ICodeContext : ICloneable
	{
		CodeContexts Id { get; }

		BitSet TypeFilter { get; }

		BitSet OwnerTypes { get; }

		BitSet LocalOwnersTypes { get; }

		T GetProperty<T>(string name);

		void SetProperty(string name, object value);

		void AddType(BitSet types, BitSet ownerTypes = null, BitSet localOwnersTypes = null, Predicate<KeywordItem> keywordFilter = null);

		void RemoveTypes(BitSet types, BitSet ownerTypes = null, BitSet localOwnersTypes = null);

		bool DeclarationFilterPredicate(IDeclaration declaration, ISearchStrategyParameters parameters);

		bool IsKeywordAllowed(KeywordItem item);
	}
}

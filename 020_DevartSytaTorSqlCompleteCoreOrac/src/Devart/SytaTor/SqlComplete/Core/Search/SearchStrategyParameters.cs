using System.Collections.Generic;
using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;

namespace Devart.SytaTor.SqlComplete.Core.Search
{
	/// <summary>
	/// What one search runs with: the roots of the legal scopes, the script declarations around
	/// the caret (LocalOwners) and the kinds of them whose members count, the resolver that
	/// resolves typed declarations on the way, and the caret's context.
	/// </summary>
	public class SearchStrategyParameters : ISearchStrategyParameters
	{
		public SearchStrategyParameters()
		{
			Roots = new List<IDeclaration>();
			LocalOwners = new LocalOwners();
		}

		public IList<IDeclaration> Roots { get; set; }

		public LocalOwners LocalOwners { get; set; }

		public BitSet AllowedLocalOwnersTypes { get; set; }

		public ICodeContext CodeContext { get; set; }

		public ISyntaxContext SyntaxContext { get; set; }

		public ScriptScopeType ScopeType { get; set; }

		public IDefaultNameMap DefaultOwners { get; set; }

		public IIncompletesStorage Loader { get; set; }

		public DeclarationResolver Resolver { get; set; }
	}
}

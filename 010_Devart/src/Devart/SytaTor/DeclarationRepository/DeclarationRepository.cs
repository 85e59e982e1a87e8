/*
 * Caches the root declarations of each scope by moniker, under a lock, and fills a missing scope
 * from a DictionaryLoader on its first request.
 */
using System.Collections.Generic;

namespace Devart.SytaTor.DeclarationRepository
{
	internal class DeclarationRepository : IDeclarationRepository
	{
		private readonly Dictionary<string, List<IDeclaration>> scopes = new Dictionary<string, List<IDeclaration>>();

		public IList<IDeclaration> GetScopeRoots(IList<string> scopeMonikers, IIncompletesStorage loader)
		{
			var roots = new List<IDeclaration>();
			foreach (string moniker in scopeMonikers ?? new string[0])
			{
				List<IDeclaration> scope;
				lock (scopes)
				{
					// A null moniker is looked up, and stored by AddScope, under the empty key.
					scopes.TryGetValue(moniker ?? string.Empty, out scope);
				}
				// Only a DictionaryLoader for the same scope may fill it; a scope with no entry
				// and no matching loader adds nothing to the result.
				if (scope == null && loader is DictionaryLoader dictionary && dictionary.ScopeMoniker == moniker)
				{
					AddScope(moniker, dictionary.LoadSchemas());
					lock (scopes)
					{
						scope = scopes[moniker];
					}
				}
				if (scope != null)
				{
					roots.AddRange(scope);
				}
			}
			return roots;
		}

		public void AddScope(string moniker, IEnumerable<IDeclaration> declarations)
		{
			lock (scopes)
			{
				scopes[moniker ?? string.Empty] = new List<IDeclaration>(declarations);
			}
		}

		public IIncompletesStorage CreateLoader(IDataConnectionSupport connectionSupport)
		{
			return new DictionaryLoader(connectionSupport);
		}
	}
}

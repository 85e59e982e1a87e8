using System.Collections.Generic;

namespace Devart.SytaTor.DeclarationRepository
{
	/// <summary>
	/// The names completion offers, by scope: a server's (its schemas, whose objects and members
	/// load on demand) or a script's.
	/// </summary>
	public interface IDeclarationRepository
	{
		/// <summary>
		/// The top declarations of the scopes; a server scope not there yet is read through the
		/// loader when it is the loader's.
		/// </summary>
		IList<IDeclaration> GetScopeRoots(IList<string> scopes, IIncompletesStorage loader);

		/// <summary>
		/// Sets (or replaces) the top declarations of a scope.
		/// </summary>
		void AddScope(string moniker, IEnumerable<IDeclaration> declarations);

		/// <summary>
		/// A loader of the connection's dictionary.
		/// </summary>
		IIncompletesStorage CreateLoader(IDataConnectionSupport connectionSupport);
	}
}

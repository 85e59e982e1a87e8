using System.Linq;
using Devart.Shell;
using Devart.SytaTor.DeclarationRepository;

namespace Devart.SytaTor
{
	public static class SqlCompleteUtils
	{
		/// <summary>
		/// The scope of a connection's names: its provider and server.
		/// </summary>
		public static string GetConnectionScopeMoniker(IDataConnectionSupport connectionSupport) => connectionSupport.Provider.ToString("B") + connectionSupport.ServerIdentity;

		/// <summary>
		/// Makes the schemas of the connection's server a scope that completion offers (read from
		/// the dictionary once; their objects load when first asked for), the database among them.
		/// </summary>
		public static void AddServerScope(IDataConnectionSupport connectionSupport, string database)
		{
			IDeclarationRepository repository = ServiceManager.GetService<IDeclarationRepository>();
			var loader = (DictionaryLoader)repository.CreateLoader(connectionSupport);
			var roots = repository.GetScopeRoots(new[] { loader.ScopeMoniker }, loader);
			if (!string.IsNullOrEmpty(database) && !roots.Any(r => r.Name == database))
			{
				roots.Add(loader.CreateSchema(database));
				repository.AddScope(loader.ScopeMoniker, roots);
			}
		}
	}
}

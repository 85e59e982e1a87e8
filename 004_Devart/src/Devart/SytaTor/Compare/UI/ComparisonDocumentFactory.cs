using System;
using System.Linq;
using Devart.Shell;

namespace Devart.SytaTor.Compare.UI
{
	/// <summary>
	/// Makes a provider's comparison documents of T (schema or data): a new one (its comparison
	/// wizard first; none when the user cancels), or one opened from its file (.scomp, .dcomp),
	/// compared at once, each in a window of its own.
	/// </summary>
	public abstract class ComparisonDocumentFactory<T> : IDocumentFactory where T : IComparisonObject
	{
		protected ComparisonDocumentFactory(Guid provider)
		{
			Provider = provider;
		}

		public Guid Provider { get; }

		/// <summary>
		/// The exported factory of the provider's documents of T.
		/// </summary>
		public static ComparisonDocumentFactory<T> Find(Guid provider)
		{
			return ServiceManager.Exports.Where(t => typeof(ComparisonDocumentFactory<T>).IsAssignableFrom(t))
				.Select(t => (ComparisonDocumentFactory<T>)Activator.CreateInstance(t, true)).First(f => f.Provider == provider);
		}

		public IDocument CreateDocument(string fileName)
		{
			DocumentFactoryExtensionAttribute extension = (DocumentFactoryExtensionAttribute)Attribute.GetCustomAttribute(GetType(), typeof(DocumentFactoryExtensionAttribute));
			string filter = string.Join("|", ((DocumentFactoryFilterAttribute[])Attribute.GetCustomAttributes(GetType(), typeof(DocumentFactoryFilterAttribute))).Select(a => a.Filter));
			var document = new ComparisonDocument<T>(Provider, fileName, filter, extension.Extension);
			ServiceManager.Windows.CreateDocumentWindow(document);
			if (!document.Start())
			{
				return null;
			}
			return document;
		}
	}
}

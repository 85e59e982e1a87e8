using System;
using Devart.Shell;

namespace Devart.SytaTor.Documenter
{
	/// <summary>
	/// Makes the provider's Documenter documents: a new one, or one opened from its project file
	/// (.ddoc), shown in a window of its own.
	/// </summary>
	public abstract class DocumentFactory : IDocumentFactory
	{
		protected DocumentFactory(Guid provider)
		{
			Provider = provider;
		}

		public Guid Provider { get; }

		public IDocument CreateDocument(string fileName)
		{
			var document = new DocumenterDocument(Provider, fileName, DocumentFactories.SaveFilter(GetType()));
			ServiceManager.Windows.CreateDocumentWindow(document);
			document.Start();
			return document;
		}
	}
}

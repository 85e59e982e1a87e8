using System;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// Makes the provider's data generation documents: a new one (its connection and schemas asked
	/// first; none when the user cancels), or one opened from its file (.dgen), shown in a window of
	/// its own.
	/// </summary>
	public abstract class DataGenerationDocumentFactory : IDocumentFactory
	{
		protected DataGenerationDocumentFactory(Guid provider)
		{
			Provider = provider;
		}

		public Guid Provider { get; }

		public IDocument CreateDocument(string fileName)
		{
			var document = new DataGenerationDocument(Provider, fileName, DocumentFactories.SaveFilter(GetType()));
			ServiceManager.Windows.CreateDocumentWindow(document);
			if (!document.Start())
			{
				return null;
			}
			document.Control.FillTables();
			return document;
		}
	}
}

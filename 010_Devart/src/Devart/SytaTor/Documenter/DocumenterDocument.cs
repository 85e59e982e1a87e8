using System;
using System.IO;
using Devart.Shell;
using Devart.Shell.Common.Document;
using Devart.SytaTor.Documenter.ViewModel;

namespace Devart.SytaTor.Documenter
{
	/// <summary>
	/// The Documenter document: a documentation project of the provider's connections, shown by
	/// DocumenterControl over its view model; a new one starts on the Database Explorer's
	/// connection (else the default one), one opened from its file with the project's.
	/// </summary>
	public class DocumenterDocument : Document
	{
		public DocumenterDocument(Guid provider, string fileName, string fileFilter) : base(new DocumentData())
		{
			Provider = provider;
			FileFilter = fileFilter;
			ViewModel = ServiceManager.GetContainer(provider).Resolve<IViewModelFactory>().Create(this);
			if (fileName != null)
			{
				ViewModel.Open(fileName);
			}
			else
			{
				IDataConnection connection = ServiceManager.GetService<IExplorerService>().CurrentConnection
					?? ServiceManager.GetService<IDataConnectionService>().GetDefaultConnection(provider);
				ViewModel.SetConnections(connection == null ? new IDataConnection[0] : new[] { connection });
			}
			SetFileName(fileName);
			var view = new DocumentView(this, "Design", string.Empty, string.Empty, string.Empty, -1);
			view.Control = new DocumenterControl(this);
			RegisterView(view);
			InitialView = view.Name;
		}

		public Guid Provider { get; }

		public string FileName { get; private set; }

		/// <summary>
		/// The save dialog's filter of the document's files.
		/// </summary>
		public string FileFilter { get; }

		public DocumenterViewModel ViewModel { get; }

		public DocumenterControl Control => (DocumenterControl)GetView(InitialView).Control;

		/// <summary>
		/// Reads the servers once the document is shown.
		/// </summary>
		public void Start()
		{
			if (ViewModel.Connections.Length > 0)
			{
				Control.ReadServers(null);
			}
		}

		public void Save(string fileName)
		{
			ViewModel.Save(fileName);
			SetFileName(fileName);
			RecentFiles.Add(fileName);
		}

		private void SetFileName(string fileName)
		{
			FileName = fileName;
			Name = Moniker = fileName != null ? Path.GetFileName(fileName) : ServiceManager.Documents.NewDocumentName(DocumenterSR.DocumentationDocumentName, ".ddoc");
			if (Window != null)
			{
				Window.Caption = Name;
			}
		}
	}
}

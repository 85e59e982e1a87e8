using System.Collections.Generic;
using System.Threading;
using Devart.Shell;
using Devart.SytaTor.CompileManager.Oracle;

namespace Devart.SytaTor.CompileManager
{
	/// <summary>
	/// A compile manager document's model: searches the link's objects and compiles, scripts or
	/// exports them, reporting each object's state to the handler and its errors to the document.
	/// </summary>
	internal class CompileManagerModel
	{
		private readonly CompileManagerDataStore dataStore;
		private ICompileManagerStateHandler stateHandler;
		private IErrorProvider document;

		public CompileManagerModel(CompileManagerLink link)
		{
			dataStore = new CompileManagerDataStore(link);
		}

		/// <summary>
		/// A model over an operation context: its connection, schemas and types, and its error
		/// provider as the document.
		/// </summary>
		public CompileManagerModel(CompileContext context)
			: this(new CompileManagerLink { DataConnection = context.ConnectionInfo.Connection, Owners = context.ConnectionInfo.Schemas, Types = context.ConnectionInfo.ObjectTypes })
		{
			document = context.ErrorProvider;
		}

		public CompileManagerLink GetLink()
		{
			return dataStore.Link;
		}

		public CompileManagerDataStore GetDataSource()
		{
			return dataStore;
		}

		public CompileManagerResults GetResults()
		{
			return dataStore.Storage;
		}

		public void SetStateHandler(ICompileManagerStateHandler handler)
		{
			stateHandler = handler;
		}

		public ICompileManagerStateHandler GetStateHandler()
		{
			return stateHandler;
		}

		public void SetDocument(IErrorProvider errorProvider)
		{
			document = errorProvider;
		}

		public IErrorProvider GetDocument()
		{
			return document;
		}

		/// <summary>
		/// Opens the connection first: the search reads its server's privileges.
		/// </summary>
		public void Search(CancellationToken token)
		{
			if (!dataStore.GetConnection().IsOpen)
			{
				dataStore.GetConnection().Open();
			}
			new ObjectUpdater(dataStore).Update(token);
		}

		public void Compile(IList<CompileObject> objects, CancellationToken token)
		{
			new CompileTarget(this, objects).Execute(token);
		}

		public string GenerateScript(IList<CompileObject> objects, CancellationToken token)
		{
			GenerateTarget target = new GenerateTarget(this, objects);
			target.Execute(token);
			return target.Script;
		}

		public void Export(string fileName, CancellationToken token)
		{
			new ExportTarget(this, fileName).Execute(token);
		}
	}
}

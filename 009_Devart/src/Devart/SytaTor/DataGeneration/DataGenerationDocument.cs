using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Common.Document;
using Devart.SytaTor.DataGeneration.Enums;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Views;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// The data generation document: the tables of a connection's schemas, each with the rows to
	/// generate and its columns' generators and options, shown by DataGenerationControl. A new one
	/// asks its connection and schemas (the provider's PropertiesWizard), one opened from its file
	/// (.dgen) takes them from it. Populate fills the checked tables (the provider's
	/// DataPopulationWizard), GenerateScript writes their rows' script to a SQL document.
	/// </summary>
	public class DataGenerationDocument : Document
	{
		public DataGenerationDocument(Guid provider, string fileName, string fileFilter) : base(new DocumentData())
		{
			Provider = provider;
			FileFilter = fileFilter;
			Container = ServiceManager.GetContainer(provider);
			Registrator = Container.Resolve<DgRegistrator>();
			Options = Container.Resolve<DgDataSynchronizationOptions>();
			if (fileName != null)
			{
				Open(fileName);
			}
			SetFileName(fileName);
			var view = new DocumentView(this, "Design", string.Empty, string.Empty, string.Empty, -1);
			view.Control = new DataGenerationControl(this);
			RegisterView(view);
			InitialView = view.Name;
		}

		public Guid Provider { get; }

		public IIocContainer Container { get; }

		public DgRegistrator Registrator { get; }

		public string FileName { get; private set; }

		/// <summary>
		/// The save dialog's filter of the document's files.
		/// </summary>
		public string FileFilter { get; }

		/// <summary>
		/// The connection and schema the generation works with; null until a connection is chosen.
		/// </summary>
		public DgSettings Settings { get; private set; }

		/// <summary>
		/// The schemas whose tables the document shows.
		/// </summary>
		public string[] Schemas { get; private set; } = new string[0];

		public List<DgTable> Tables { get; } = new List<DgTable>();

		/// <summary>
		/// The population's options.
		/// </summary>
		public DgDataSynchronizationOptions Options { get; private set; }

		public DataGenerationControl Control => (DataGenerationControl)GetView(InitialView).Control;

		/// <summary>
		/// Once the document is shown: a new one asks its connection and schemas (false when the user
		/// cancels: the document is then closed), an opened one reads its tables.
		/// </summary>
		public bool Start()
		{
			if (Settings == null)
			{
				IDataConnection connection = ServiceManager.GetService<IExplorerService>().CurrentConnection
					?? ServiceManager.GetService<IDataConnectionService>().GetDefaultConnection(Provider);
				if (!EditProperties(connection, null))
				{
					ServiceManager.Documents.Close(this);
					return false;
				}
				return true;
			}
			LoadTables();
			return true;
		}

		/// <summary>
		/// Asks the connection and schemas (the provider's PropertiesWizard, starting from the ones
		/// given) and reads their tables; false when the user cancels.
		/// </summary>
		public bool EditProperties(IDataConnection connection, string[] schemas)
		{
			var wizard = Container.Resolve<PropertiesWizard>(Container);
			wizard.ViewModel.DataConnection = connection;
			if (schemas != null)
			{
				wizard.ViewModel.DatabaseName = schemas;
			}
			wizard.ViewModel.ResetModified();
			wizard.Execute();
			if (wizard.DialogResult != DialogResult.OK || wizard.ViewModel.DataConnection == null)
			{
				return false;
			}
			SetConnection(wizard.ViewModel.DataConnection.ConnectionSupport, (string[])wizard.ViewModel.DatabaseName ?? new string[0]);
			LoadTables();
			return true;
		}

		/// <summary>
		/// Works with the connection and the schemas given from now on (the tables are read again by
		/// LoadTables).
		/// </summary>
		public void SetConnection(IDataConnectionSupport connectionSupport, string[] schemas)
		{
			Schemas = schemas;
			Settings = new DgSettings(Container, connectionSupport, schemas.FirstOrDefault() ?? connectionSupport.Database);
		}

		/// <summary>
		/// Reads the schemas' tables. A table or column the document had keeps its check, its rows to
		/// generate, its generator and its options; a new column gets the generator that fits it best
		/// (a column no generator serves is not filled).
		/// </summary>
		public void LoadTables()
		{
			Settings.ConnectionSupport.Open();
			List<DgTable> tables = Container.Resolve<IDgMetadataProvider>().GetTables(Settings, Schemas);
			foreach (DgTable table in tables)
			{
				DgTable known = Tables.FirstOrDefault(t => t.Schema == table.Schema && t.Name == table.Name);
				if (known != null)
				{
					table.Checked = known.Checked;
					table.RowsToGenerate = known.RowsToGenerate;
				}
				foreach (DgColumn column in table.Columns)
				{
					DgColumn knownColumn = known?.Columns.FirstOrDefault(c => c.Name == column.Name);
					GeneratorInfo info = knownColumn != null && knownColumn.GeneratorGuid != Guid.Empty ? Registrator.GetGeneratorInfo(knownColumn.GeneratorGuid) : null;
					if (info != null && knownColumn.Options?.GetType() == info.OptionsType)
					{
						column.Checked = knownColumn.Checked;
						column.GeneratorGuid = info.Guid;
						column.Options = knownColumn.Options;
						((Options.GeneratorOptions)column.Options).Assign(column, Settings);
					}
					else
					{
						SetGenerator(column, (info ?? Registrator.GetGeneratorInfo(column))?.Guid ?? Guid.Empty);
					}
				}
			}
			Tables.Clear();
			Tables.AddRange(tables);
		}

		/// <summary>
		/// Gives the column the generator (by its Guid) with its options for the column; Guid.Empty
		/// (or a generator that is not known) leaves the column unfilled.
		/// </summary>
		public void SetGenerator(DgColumn column, Guid generator)
		{
			GeneratorInfo info = generator == Guid.Empty ? null : Registrator.GetGeneratorInfo(generator);
			column.GeneratorGuid = info?.Guid ?? Guid.Empty;
			column.Options = info?.CreateOptions(Container, column, Settings);
			// Random values come by a seed, so a population and its script give the same rows.
			if (column.Options is IValueDistributionOptions distribution && distribution.ValueDistributionMode == ValueDistributionMode.Random)
			{
				distribution.ValueDistributionMode = ValueDistributionMode.RandomBySeed;
			}
			column.Supported = info != null || Registrator.GetGenerators(column).Any();
			if (info == null)
			{
				column.Checked = false;
			}
		}

		/// <summary>
		/// The first values the column's generator gives (as the population would), each as its
		/// preview formatter shows it.
		/// </summary>
		public IList<object> Preview(DgColumn column, int count)
		{
			var values = new List<object>();
			GeneratorInfo info = column.GeneratorGuid == Guid.Empty ? null : Registrator.GetGeneratorInfo(column.GeneratorGuid);
			if (info == null || column.Options == null)
			{
				return values;
			}
			IDataGenerator generator = info.CreateGenerator(column.Options);
			var formatter = info.PreviewFormatterType == null ? null : (IDgPreviewFormatter)Activator.CreateInstance(info.PreviewFormatterType);
			var context = new DgContext(Settings) { Column = column };
			for (int i = 0; i < count; i++)
			{
				context.RowIndex = i;
				object value = generator.GenerateNext(context);
				values.Add(formatter == null || value == null || value is DBNull ? value : formatter.Format(value));
			}
			(generator as IDisposable)?.Dispose();
			return values;
		}

		/// <summary>
		/// Populates the checked tables as the user chooses in the provider's DataPopulationWizard:
		/// the population run (its output, its file); null when the user cancels or the population fails.
		/// </summary>
		public DataPopulationWizardPresenter Populate()
		{
			var presenter = new DataPopulationWizardPresenter(Container, Settings, Tables, Options);
			var wizard = Container.Resolve<DataPopulationWizard>(presenter);
			wizard.Execute();
			return wizard.Populated ? presenter : null;
		}

		/// <summary>
		/// Opens the script of the checked tables' rows in a new SQL document.
		/// </summary>
		public void GenerateScript()
		{
			var presenter = new DataPopulationWizardPresenter(Container, Settings, Tables, Options) { Output = DataPopulationOutput.OpenInEditor };
			presenter.Execute(CancellationToken.None);
		}

		/// <summary>
		/// Writes the document to its file (.dgen): the connection, the schemas, the options and the
		/// tables with their columns' generators and options.
		/// </summary>
		public void Save(string fileName)
		{
			DocSerializeModel model = DocSerializeModel.FromDocument(Settings.ConnectionSupport.DataConnectionModel, Schemas, Options, Tables);
			using (var writer = new StreamWriter(fileName, false, new System.Text.UTF8Encoding(false)))
			{
				model.Save(writer);
			}
			SetFileName(fileName);
			RecentFiles.Add(fileName);
		}

		private void Open(string fileName)
		{
			System.Xml.Linq.XDocument xml = System.Xml.Linq.XDocument.Load(fileName);
			var converter = Container.Resolve<DgDocumentConverter>();
			if (converter.NeedConvert(xml))
			{
				converter.Convert(xml);
			}
			DocSerializeModel model = DocSerializeModel.Load(xml, Registrator.Generators.Select(g => g.OptionsType).Where(t => t != null).Distinct().ToArray());
			IDataConnectionService connections = ServiceManager.GetService<IDataConnectionService>();
			IDataConnection connection = connections.FirstOrDefault(c => c.ConnectionSupport.DataConnectionModel.Id == model.Connection.Id)
				?? connections.FirstOrDefault(c => c.Name == model.Connection.Name && c.Provider == Provider)
				?? connections.CreateConnection(model.Connection, true);
			SetConnection(connection.ConnectionSupport, model.Schemas.ToArray());
			if (model.SynchronizationOptions != null)
			{
				Options = model.SynchronizationOptions;
			}
			Tables.AddRange(model.ToTables());
		}

		private void SetFileName(string fileName)
		{
			FileName = fileName;
			Name = Moniker = fileName != null ? Path.GetFileName(fileName) : ServiceManager.Documents.NewDocumentName(DataGeneratorSR.DataGenerationDocumentName, ".dgen");
			if (Window != null)
			{
				Window.Caption = Name;
			}
		}
	}
}

using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Views
{
	/// <summary>
	/// A data population of a document's checked tables, as its wizard's pages set it up (Output,
	/// FileName, Options), and its run (Execute).
	/// </summary>
	public class DataPopulationWizardPresenter
	{
		public DataPopulationWizardPresenter(IIocContainer container, DgSettings settings, IEnumerable<DgTable> tables, DgDataSynchronizationOptions options)
		{
			Container = container;
			Settings = settings;
			Tables = tables.Where(t => t.Checked).ToList();
			Options = options;
		}

		public IIocContainer Container { get; }

		/// <summary>
		/// The wizard showing the population, once made.
		/// </summary>
		public DataPopulationWizard Wizard { get; internal set; }

		public DgSettings Settings { get; }

		public IList<DgTable> Tables { get; }

		/// <summary>
		/// The population's options (a copy the wizard's options page edits).
		/// </summary>
		public DgDataSynchronizationOptions Options { get; }

		public DataPopulationOutput Output { get; set; }

		/// <summary>
		/// The script's file, for SaveToFile.
		/// </summary>
		public string FileName { get; set; }

		/// <summary>
		/// The rows the population generated.
		/// </summary>
		public int RowCount => Tables.Sum(t => t.RowsToGenerate);

		/// <summary>
		/// Inserts the rows, or writes their script to a new SQL document or the file.
		/// </summary>
		public void Execute(CancellationToken cancellationToken)
		{
			var population = new DataPopulation(Settings) { Options = Options };
			switch (Output)
			{
				case DataPopulationOutput.Execute:
					population.Populate(Tables, cancellationToken);
					break;
				case DataPopulationOutput.OpenInEditor:
					var script = new StringWriter();
					population.WriteScript(Tables, script);
					Container.Resolve<IOpenDocumentProvider>().OpenSqlDocumentAsync(script.ToString(), Settings.ConnectionSupport.DataConnectionModel, null);
					break;
				case DataPopulationOutput.SaveToFile:
					using (var writer = new StreamWriter(FileName, false, new UTF8Encoding(false)))
					{
						population.WriteScript(Tables, writer);
					}
					break;
			}
		}
	}
}

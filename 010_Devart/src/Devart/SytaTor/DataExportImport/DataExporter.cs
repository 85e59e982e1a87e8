using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Devart.Shell;
using Devart.SytaTor.Data;
using Devart.SytaTor.DataExport;
using Devart.SytaTor.DataExportImport.DataExport.Interfaces;

namespace Devart.SytaTor.DataExportImport.DataExport
{
	/// <summary>
	/// Writes a table's rows (SELECT * FROM the table), or a query's, to a CSV file through the
	/// provider's IDataExportCsv, a value of a type that the registered IValueConverterProvider
	/// serves converted first.
	/// </summary>
	public class DataExporter
	{
		private readonly IDataConnectionSupport connectionSupport;

		public DataExporter(IDataConnectionSupport connectionSupport)
		{
			this.connectionSupport = connectionSupport;
		}

		public string TableName { get; set; }

		public string Query { get; set; }

		/// <summary>
		/// Raised after each row written, with the rows written so far; Cancel ends the export.
		/// </summary>
		public event EventHandler<DataExportProgressEventArgs> Progress;

		/// <summary>
		/// Writes the rows to fileName; returns how many were written.
		/// </summary>
		public int Export(string fileName)
		{
			IIocContainer container = ServiceManager.GetContainer(connectionSupport.Provider);
			IDbConnectionExtension connection = connectionSupport.LockConnection(container.Resolve<LockConnectionContext>().SetDatabase(connectionSupport));
			try
			{
				using (IDbCommandExtension command = connectionSupport.CreateCommand(string.IsNullOrEmpty(Query) ? "SELECT * FROM " + TableName : Query))
				{
					command.Connection = connection;
					using (IDataReader reader = command.ExecuteReader())
					{
						IDataExportCsv csv = container.Resolve<IDataExportCsv>(new object[0]);
						csv.DataSource = reader;
						csv.Columns = new DataExportTableMap();
						for (int i = 0; i < reader.FieldCount; i++)
						{
							csv.Columns.Add(new DataColumnMapping { ExportColumn = true, SourceColumnName = reader.GetName(i), ExportColumnName = reader.GetName(i) });
						}
						csv.ValueConverters = new List<IValueConverterProvider>();
						if (ServiceManager.Container.IsRegistered<IValueConverterProvider>())
						{
							csv.ValueConverters.Add(ServiceManager.Container.Resolve<IValueConverterProvider>());
						}
						int rows = 0;
						csv.RowExporting += (sender, e) =>
						{
							var args = new DataExportProgressEventArgs(rows);
							Progress?.Invoke(this, args);
							if (args.Cancel)
							{
								e.Action = RowExportAction.Abort;
							}
							else
							{
								rows++;
							}
						};
						using (var stream = new FileStream(fileName, FileMode.Create))
						{
							csv.Export(stream);
						}
						return rows;
					}
				}
			}
			finally
			{
				connectionSupport.UnlockConnection(connection);
			}
		}
	}
}

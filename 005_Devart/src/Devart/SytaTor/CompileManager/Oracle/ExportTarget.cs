/*
 * Writes the model's current result objects to a CSV file through the Oracle provider's CSV export
 * service, reading them via CompileObjectDataReader.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Devart.SytaTor;
using Devart.SytaTor.DataExport;
using Devart.Shell;

namespace Devart.SytaTor.CompileManager.Oracle
{
	internal class ExportTarget : CompileTargetBase
	{
		private const RowExportAction AbortAction = (RowExportAction)2;

		private readonly string _fileName;

		public ExportTarget(CompileManagerModel model, string fileName)
			: base(model)
		{
			_fileName = fileName;
		}

		protected override void Perform(CancellationToken token)
		{
			using CompileObjectDataReader dataReader = new CompileObjectDataReader(_model.GetResults().GetObjects());
			IDataExportCsv dataExport = ServiceManager.GetContainer(Constants.OracleProviderId).Resolve<IDataExportCsv>(new object[0]);
			dataExport.DataSource = dataReader;
			dataExport.Columns = BuildColumnMap();
			// Cancellation stops the export by setting the row action instead of throwing; it is
			// checked as each row is exported.
			dataExport.RowExporting += delegate(object sender, RowExportEventArgs e)
			{
				if (token.IsCancellationRequested)
				{
					e.Action = AbortAction;
				}
			};
			using FileStream stream = new FileStream(_fileName, FileMode.Create);
			dataExport.Export(stream);
		}

		/// <summary>
		/// Exports only the properties that carry StringResourceAttribute. The attribute's resolved
		/// text becomes the column header, and the property name is the source column.
		/// </summary>
		private DataExportTableMap BuildColumnMap()
		{
			DataExportTableMap dataExportTableMap = new DataExportTableMap();
			PropertyInfo[] properties = typeof(CompileObject).GetProperties();
			for (int i = 0; i < properties.Length; i++)
			{
				if (properties[i].GetCustomAttributes(true).FirstOrDefault((object a) => a is StringResourceAttribute) is StringResourceAttribute stringResourceAttribute)
				{
					dataExportTableMap.Add(new DataColumnMapping
					{
						ExportColumn = true,
						SourceColumnName = properties[i].Name,
						ExportColumnName = stringResourceAttribute.GetValue()
					});
				}
			}
			return dataExportTableMap;
		}
	}
}

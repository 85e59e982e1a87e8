using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Devart.Shell;
using Devart.Shell.Integration.Interfaces;
using Devart.SytaTor.DataExportImport.DataExport.Interfaces;

namespace Devart.SytaTor.DataExport
{
	/// <summary>
	/// Writes a reader's rows to a stream as CSV: a header line of the exported columns' names, then
	/// a line a row; values with a separator, quote or line break are quoted.
	/// </summary>
	public interface IDataExportCsv
	{
		IDataReader DataSource { get; set; }

		DataExportTableMap Columns { get; set; }

		/// <summary>
		/// Turn a value of a type one of them serves into the value written (its text is written).
		/// </summary>
		IList<IValueConverterProvider> ValueConverters { get; set; }

		/// <summary>
		/// Raised before each row; Abort ends the export there.
		/// </summary>
		event EventHandler<RowExportEventArgs> RowExporting;

		void Export(Stream stream);
	}

	public enum RowExportAction
	{
		Export,
		Skip,
		Abort
	}

	public class RowExportEventArgs : EventArgs
	{
		public RowExportAction Action { get; set; }
	}

	/// <summary>
	/// Which source column goes to the file, under which name.
	/// </summary>
	public class DataColumnMapping
	{
		public bool ExportColumn { get; set; }

		public string SourceColumnName { get; set; }

		public string ExportColumnName { get; set; }
	}

	public class DataExportTableMap : Collection<DataColumnMapping>
	{
	}

	internal class DataExportCsv : IDataExportCsv
	{
		public IDataReader DataSource { get; set; }

		public DataExportTableMap Columns { get; set; }

		public IList<IValueConverterProvider> ValueConverters { get; set; }

		public event EventHandler<RowExportEventArgs> RowExporting;

		public void Export(Stream stream)
		{
			DataColumnMapping[] columns = Columns.Where(c => c.ExportColumn).ToArray();
			int[] ordinals = columns.Select(c => DataSource.GetOrdinal(c.SourceColumnName)).ToArray();
			StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false));
			writer.WriteLine(string.Join(",", columns.Select(c => Quote(c.ExportColumnName))));
			while (DataSource.Read())
			{
				RowExportEventArgs args = new RowExportEventArgs();
				RowExporting?.Invoke(this, args);
				if (args.Action == RowExportAction.Abort)
				{
					break;
				}
				if (args.Action == RowExportAction.Export)
				{
					writer.WriteLine(string.Join(",", ordinals.Select(i => Quote(DataSource.IsDBNull(i) ? string.Empty : Convert.ToString(ConvertValue(DataSource.GetValue(i)))))));
				}
			}
			writer.Flush();
		}

		private object ConvertValue(object value)
		{
			IValueConverter converter = ValueConverters?.Select(p => p.GetConverter(value.GetType())).FirstOrDefault(c => c != null);
			return converter == null ? value : converter.Convert(value);
		}

		private static string Quote(string value)
		{
			return value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? value : "\"" + value.Replace("\"", "\"\"") + "\"";
		}
	}

	internal class DataExportExportModule : IExportModule
	{
		public System.Collections.Generic.IEnumerable<Type> GetExports() => new[] { typeof(DataExportRegistration) };
	}

	[IocRegistration]
	internal class DataExportRegistration : IIocModuleRegistration
	{
		public void Register(IIocContainerBuilder builder)
		{
			builder.CreateContainer(Constants.OracleProviderId).Register<DataExportCsv, IDataExportCsv>();
		}
	}
}

using System.Collections.Generic;
using Devart.Shell;
using Devart.SytaTor.Compare.Report;

namespace Devart.SytaTor.Compare.ConsoleMode
{
	/// <summary>
	/// The options of /schemacompare and /datacompare: the two sides, the schema map, the
	/// comparison's and synchronization's options (and the defaults they are written against),
	/// what is made of the script and where, the comparison file and the report's options.
	/// </summary>
	public class CompareCommandLineParameters : BaseCommandLineParameters
	{
		public ComparisonType ComparisonType { get; set; }

		public IMetadataProvider SourceProvider { get; set; }

		public IMetadataProvider TargetProvider { get; set; }

		public IDictionary<string, IList<SchemaMappingObject>> SchemasMap { get; set; }

		public IOptionGroup ComparisonOptions { get; set; }

		public IOptionGroup SynchronizationOptions { get; set; }

		public IOptionGroup DefaultComparisonOptions { get; set; }

		public IOptionGroup DefaultSynchronizationOptions { get; set; }

		public SynchronizeType SynchronizeType { get; set; }

		public string SyncFile { get; set; }

		public string CompFile { get; set; }

		public ComparisonReportOptionGroup ReportOptionGroup { get; set; }
	}
}

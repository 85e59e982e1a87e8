/*
 * Builds one XML element per compared object with its type, state, and both sides' names and DDL,
 * adds the synchronization script when one was given, and saves the whole tree to the writer.
 * Provider names, object names and DDL texts that are null become empty strings.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Devart.SytaTor.Compare.Report;

namespace Devart.SytaTor.Compare.Oracle
{
	/// <summary>
	/// An Oracle schema comparison's report as XML: the two sides, each object with its type,
	/// names, state and both DDL texts, and the synchronization script.
	/// </summary>
	public class OracleSchemaComparisonXmlReportRenderer : SchemaComparisonReportRenderer
	{
		private readonly SchemaSynchronization synchronization;

		public OracleSchemaComparisonXmlReportRenderer(ComparisonReportOptionGroup options, IStorageComparison comparison, SchemaSynchronization synchronization)
			: base(options, comparison)
		{
			this.synchronization = synchronization;
		}

		public override void Render(TextWriter writer)
		{
			// The null fallbacks keep every attribute value non-null. A null synchronization gives
			// null content, which XElement skips, so the report then has no SynchronizationScript
			// element.
			var report = new XElement("SchemaComparison",
				new XAttribute("Source", Comparison.SourceProvider?.DisplayName ?? string.Empty),
				new XAttribute("Target", Comparison.TargetProvider?.DisplayName ?? string.Empty),
				Objects.Select(o => new XElement("Object",
					new XAttribute("Type", o.ObjectType ?? string.Empty),
					new XAttribute("State", o.State),
					new XElement("Source", new XAttribute("Name", o.Source?.FullName ?? string.Empty), o.SourceDdl ?? string.Empty),
					new XElement("Target", new XAttribute("Name", o.Target?.FullName ?? string.Empty), o.TargetDdl ?? string.Empty))),
				synchronization == null ? null : new XElement("SynchronizationScript", synchronization.BuildScript()));
			// Wrapping the element in an XDocument makes Save write an XML declaration before it.
			new XDocument(report).Save(writer);
		}
	}
}

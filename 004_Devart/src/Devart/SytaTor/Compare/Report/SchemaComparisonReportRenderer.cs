using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor.Compare.Report
{
	/// <summary>
	/// The base of a schema comparison's reports: a row an object, with its type, its source's and
	/// target's names and its state.
	/// </summary>
	public abstract class SchemaComparisonReportRenderer : ReportRenderer
	{
		protected SchemaComparisonReportRenderer(ComparisonReportOptionGroup options, IStorageComparison comparison)
			: base(options)
		{
			Comparison = comparison;
		}

		public IStorageComparison Comparison { get; }

		protected string Title => string.Format(CompareSR.SchemaComparisonReportTitle, Comparison.SourceProvider?.DisplayName, Comparison.TargetProvider?.DisplayName);

		protected IList<string> Header => new[] { CompareSR.Report_ObjectType, CompareSR.Report_Source, CompareSR.Report_Target, CompareSR.Report_State };

		protected IEnumerable<IList<string>> GetRows()
		{
			return Objects.Select(o => (IList<string>)new[] { o.ObjectType, o.Source?.FullName, o.Target?.FullName, o.State.GetText() });
		}

		protected IEnumerable<SchemaComparisonObject> Objects => Comparison.Result?.ComparisonObjects.OfType<SchemaComparisonObject>() ?? Enumerable.Empty<SchemaComparisonObject>();
	}
}

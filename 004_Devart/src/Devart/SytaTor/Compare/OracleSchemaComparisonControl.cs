/*
 * Oracle schema comparison document. It shows the owner column, and fills source and target owners
 * per row, only when the schema mapping includes more than one schema. It chooses renderers for
 * HTML, Excel, XML and XML-for-Excel reports. The constructor attaches a DisabledCellBehavior to
 * the main view that asks RowIsDisabled about the row of each processed cell.
 */
using System.Windows.Forms;
using DevExpress.Utils.Behaviors;
using DevExpress.Utils.Behaviors.Common;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using Devart.Shell;
using Devart.Windows.Forms.XtraGrid.Views.Grid;
using Devart.SytaTor.Compare.Data.Synchronization;
using Devart.SytaTor.Compare.Oracle;
using Devart.SytaTor.Compare.Oracle.Data.Synchronization;
using Devart.SytaTor.Compare.Report;

namespace Devart.SytaTor.Compare
{
	public class OracleSchemaComparisonControl : SchemaComparisonControl
	{
		protected override bool ViewOwnerColumnVisible
		{
			// The comparison must implement ISchemaMappingProvider. The column appears only for
			// two or more included schemas.
			get { return ((ISchemaMappingProvider)Comparison).SchemaMapping.IncludedSchemaCount > 1; }
		}

		public OracleSchemaComparisonControl(IIocContainer container)
			: base(container)
		{
			new BehaviorManager(base.Components).Attach<DisabledCellBehavior>(mainView, delegate(DisabledCellBehavior d) { d.ProcessingCell += delegate(object sender, ProcessCellEventArgs e)	{ e.Disabled = RowIsDisabled(mainView.GetRow(e)); }; });
		}
		
		protected override System.Data.DataRow AddRow(SchemaComparisonObject compObject)
		{
			var row = base.AddRow(compObject);
			// The base may return null, in which case nothing is filled. Each owner is set only
			// when that side exists, so a one-sided object leaves the other owner cell unset.
			if (row != null && ((ISchemaMappingProvider)Comparison).SchemaMapping.IncludedSchemaCount > 1)
			{
				if (compObject.Source != null)
				{
					row["SourceOwner"] = compObject.Source.Owner;
				}
				if (compObject.Target != null)
				{
					row["TargetOwner"] = compObject.Target.Owner;
				}
			}
			return row;
		}
		
		protected override IReportRenderer CreateRenderer(ComparisonReportOptionGroup options)
		{
			switch (options.ReportType)
			{
				case ReportType.Html:
					// Only the HTML and XML renderers receive the synchronization, which must be a
					// SchemaSynchronization. The XLS and XML-for-Excel renderers get only options
					// and comparison.
					return new SchemaComparisonHtmlReportRenderer(options, Comparison, (SchemaSynchronization)Synchronization, Container);

				case ReportType.Xls:
					return new OracleSchemaComparisonXlsReportRenderer(options, Comparison);
				
				case ReportType.Xml:
					return new OracleSchemaComparisonXmlReportRenderer(options, Comparison, (SchemaSynchronization)Synchronization);

				case ReportType.XmlForExcel:
					return new OracleSchemaComparisonXmlForExcelReportRenderer(options, Comparison);

				default:
					return base.CreateRenderer(options);
			}
		}
		
		/// <summary>
		/// Comparison is always allowed, whatever the base would decide.
		/// </summary>
		protected override bool CanCompare()
		{
			return true;
		}
		
		/// <summary>
		/// Returns false for every row, so the attached behavior never disables a cell.
		/// </summary>
		private bool RowIsDisabled(object row)
		{
			return false;
		}
	}
}

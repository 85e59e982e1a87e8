/*
 * Adapts the data comparison document to Oracle. It limits reports to HTML, Excel and CSV, and
 * builds Oracle renderers for them from a serializer and a DML generator resolved from the
 * container. Before synchronizing, it switches off key and check-constraint dropping for targets
 * below a version threshold. Before the results grid is filled, it takes every non-table result
 * out of the script. An OutOfMemoryException flagged as an oversized BLOB is shown as a dedicated
 * error message instead of going to the base handler.
 */
using System;
using System.Windows.Forms;
using Devart.Data.Oracle;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.SytaTor;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.Data.Synchronization;
using Devart.SytaTor.Compare.Oracle.Data.Synchronization;
using Devart.SytaTor.Compare.Cache;
using Devart.SytaTor.Compare.Oracle;
using Devart.SytaTor.Compare.Report;
using Devart.SytaTor.Compare.UI;
using Devart.SytaTor.Compare.UI.Wizards.DatabaseSynchronization;
using Devart.SytaTor.Compare.Wizards;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.Compare.Oracle
{
	internal sealed class OracleDataComparisonControl : DataComparisonControl
	{

		public OracleDataComparisonControl(IIocContainer container) : base(container)
		{
		}

		/// <summary>
		/// The owner column is hidden in the results grid.
		/// </summary>
		protected override bool ShowOwnerColumn => false;

		protected override ComparisonReportOptionGroup CreateComaprisonReportOptions()
		{
			ComparisonReportOptionGroup options = base.CreateComaprisonReportOptions();
			// Replaces whatever report types the base enabled with exactly these three.
			// CreateRenderer below has a case for each of them.
			options.EnabledReports = ReportType.Html | ReportType.Xls | ReportType.Csv;

			return options;
		}
		
		protected override void DoSynchronize(bool execute)
		{
			// 8*10000 + 15*100 is 81500. For a target whose version number is below that, DropKeys
			// and DropCheckConstraints are forced to false before the base synchronization runs.
			if (this.Comparison.TargetProvider.ServerInformation.ServerVersionNumber < 8 * 10000 + 15 * 100)
			{
				DataSynchronizationOptionGroup options = (DataSynchronizationOptionGroup)(this.Synchronization.Options as OracleDataSynchronizationOptionGroup);
				options.DropKeys = options.DropCheckConstraints = false;
			}
			base.DoSynchronize(execute);
		}

		protected override bool IsSyncDataChanged(DatabaseSynchronizationWizard<DataComparisonObject> wizard)
		{
			// Since && binds tighter than ||, the extra condition is this: a document exists, it
			// is not modified, and the wizard reports changed sequence synchronization objects.
			// The wizard must be an OracleDataSynchronizationWizard for that last check.
			return base.IsSyncDataChanged(wizard) || Document != null && !Document.Modified && (wizard as OracleDataSynchronizationWizard).IsSequencesSynchronizationObjectsChanged;
		}

		protected override bool HandleException(object sender, Exception exception)
		{
			Tracer.WriteException(exception);
			// The key is checked for presence first, so the bool cast only ever reads an existing
			// entry. Returning true reports the exception as handled, so the base handler is
			// skipped.
			if (exception is OutOfMemoryException && exception.Data.Contains("TooLargeBlobException") && (bool)exception.Data["TooLargeBlobException"])
			{
				ServiceManager.Messages.ShowError(this, OracleCompareSR.TooLargeValueError);
				return true;
			}
			return base.HandleException(sender, exception);
		}

		protected override void FillResultsGrid()
		{
			// The IncludeInScript flags are changed before base.FillResultsGrid runs. A result
			// whose target ObjectType is "Table" keeps its flag as it was.
			foreach (IComparisonObject comparisonObject in Comparison.Result.ComparisonObjects)
			{
				DataComparisonObject item = (DataComparisonObject)comparisonObject;
				if (item.Target.ObjectType != "Table")
					item.IncludeInScript = false;
			}
			base.FillResultsGrid();
		}

		protected override IReportRenderer CreateRenderer(ComparisonReportOptionGroup options)
		{
			if (this.Document != null)
				Tracer.WriteInfoLine("{0} (OracleDataComparisonControl): Creating renderer...", this.Document.Name);
			// Each renderer gets the options, the comparison cast to DataComparison, and services
			// resolved from the container at the moment of creation. Any other report type falls
			// back to the base.
			switch (options.ReportType)
			{
				case ReportType.Xls:
					return new OracleDataComparisonXlsReportRenderer(options, (DataComparison)this.Comparison, Container.Resolve<IDataSerializer>(), Container.Resolve<IDmlGenerator>());

				case ReportType.Html:
					return new OracleDataComparisonHtmlReportRenderer(options, (DataComparison)this.Comparison, Container.Resolve<IDataSerializer>(), Container.Resolve<IDmlGenerator>());

				case ReportType.Csv:
					return new OracleDataComparisonCsvReportRenderer(options, (DataComparison)this.Comparison, Container.Resolve<IDataSerializer>(), Container.Resolve<IDmlGenerator>());

				default:
					return base.CreateRenderer(options);
			}
		}
	}
}

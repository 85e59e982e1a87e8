/*
 * Sets up the Oracle data comparison wizard. It allows saving to a command line only when a
 * feature check passes, and it registers three pages in order: connections, options and mapping,
 * each with an id, caption, description and help keyword. The ids registered here are the strings
 * other code compares against, such as PageDataComparisonConnections in the controller's
 * IsPageValid.
 */
using Devart.SytaTor.Compare.Oracle.Data;
using Devart.SytaTor.Compare.Oracle.Data.Synchronization;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.Utils;
using Devart.SytaTor.Wizards;
using Devart.Shell;

namespace Devart.SytaTor.Compare.Wizards
{
    /// <summary>
    /// Provides step-by-step procedure to compare the data in two databases under the Oracle data provider. 
    /// </summary>
    public class OracleDataComparisonWizard : DataComparisonWizard
    {

        /// <summary>
        /// OracleDataComparisonWizard class constructor.
        /// </summary>
        public OracleDataComparisonWizard(IIocContainer container)
            : base(container)
        {
            
        }

        /// <summary>
        /// Command-line saving is offered only while the DataComparerCommandLine feature is
        /// reported available by the shell's feature service.
        /// </summary>
        protected override bool AllowSaveToCommandLine
        {
            get { return ServiceManager.Features.IsAvailable("DataComparerCommandLine"); }
        }

        /// <summary>
        /// The registration order sets the page order; only the connections page uses an
        /// Oracle-specific description.
        /// </summary>
        protected override void RegisterPages()
        {
            #region Source/Target
            RegisterPage(typeof(OracleDataComparisonConnectionsPage), "PageDataComparisonConnections", CompareSR.ComparisonSourceTargetPageCaption,
                OracleCompareSR.ComparisonSourceTargetPageDescription, DbHelpKeywords.DataComparisonConnectionsPage);
            #endregion Source/Target

            #region Options
            RegisterPage(typeof(OracleDataComparisonOptionsPage), "PageDataComparisonOptions", CompareSR.DataComparisonOptionsPage_Caption,
                CompareSR.DataComparisonOptionsPage_Description, DbHelpKeywords.DataComparisonOptionsPage);
            #endregion Options

            #region Mapping
            RegisterPage(typeof(OracleDataComparisonMappingPage), "PageComparisonMapping", CompareSR.DataComparisonMappingPage_Caption, CompareSR.DataComparisonMappingPage_Description, DbHelpKeywords.DataComparisonMappingPage);
            #endregion Mapping
        }
    }
}

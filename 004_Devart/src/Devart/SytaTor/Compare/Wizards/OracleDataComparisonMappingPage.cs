using Devart.Shell;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.Compare.Wizards
{
    /// <summary>
    /// Provides configuration for the Data Comparison Mapping settings in OracleDataComparisonWizard.
    /// </summary>
    public class OracleDataComparisonMappingPage : DataComparisonMappingPage
    {
        /// <summary>
        /// OracleDataComparisonMappingPage class constructor.
        /// </summary>
        public OracleDataComparisonMappingPage(IWizard wizard) : base(wizard)
        {
        }

        /// <summary>
        /// Supplies Oracle-specific label texts to the base mapping page.
        /// </summary>
        protected override string ObjectsNotFoundLabelText
        {
            get { return OracleCompareSR.DataComparisonMappingPage_lbLoading_Text; }
        }

        protected override string ManualMapLabelText
        {
            get { return OracleCompareSR.YouCanMapManually; }
        }
    }
}

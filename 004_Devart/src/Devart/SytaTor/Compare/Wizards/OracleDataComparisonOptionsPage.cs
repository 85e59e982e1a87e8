using System;
using Devart.SytaTor.Compare.Oracle.Data.Comparison;
using Devart.Shell;

namespace Devart.SytaTor.Compare.Wizards
{
    /// <summary>
    /// Provides access to Data Comparison advanced options.
    /// </summary>
    public class OracleDataComparisonOptionsPage : DataComparisonOptionsPage
    {
        /// <summary>
        /// OracleDataComparisonOptionsPage class constructor.
        /// </summary>
        public OracleDataComparisonOptionsPage(IWizard wizard) : base(wizard)
        {
        }

        /// <summary>
        /// This key selects which set of comparison options the page loads.
        /// </summary>
        protected override string OptionsId
        {
            get
            {
                return "OracleDataComparison";
            }
        }
    }
}

/*
 * Adds Oracle rules to the data comparison wizard controller. The connections page cannot be left
 * until at least one schema mapping is included, and changes to certain Oracle options mark which
 * comparison stages must run again. Each Has...Changes override adds one option to the base
 * checks: IgnoreIdentityColumns for mapping, CompareMViews for describe and
 * CompareNamesOnlyForBFiles for compare.
 */
using System.Collections.Generic;
using Devart.SytaTor.Compare.Oracle.Data;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.Utils;
using Devart.Shell;

namespace Devart.SytaTor.Compare.Wizards
{
    /// <summary>
    /// Provides controls of actions that can be performed with OracleDataComparison.
    /// </summary>
    public class OracleDataComparisonWizardController : DataComparisonWizardController
    {
        /// <summary>
        /// OracleDataComparisonWizardController class constructor.
        /// </summary>
        public OracleDataComparisonWizardController(IIocContainer container) : base(container)
        {
        }

        public override bool IsPageValid(string pageId)
        {
            // Base validation runs first; if it fails, false is returned before the schema check
            // and no error is shown here.
            if (!base.IsPageValid(pageId))
            {
                return false;
            }

            if (pageId == "PageDataComparisonConnections")
            {
                OracleDataComparison dataComparison = (OracleDataComparison)DataComparison;
                // With no included schema, an error is shown and false keeps the wizard on the
                // connections page.
                if (!HasMappedSchemas(dataComparison.SchemaMapping))
                {
                    ServiceManager.Messages.ShowError(WizardWindow, OracleCompareSR.DataComparisonNoSchemas);
                    return false;
                }
            }
            return true;
        }

        public override void UpdateCompareChanges(DataComparison dataComparison)
        {
            base.UpdateCompareChanges(dataComparison);

            IOptionGroup current = dataComparison.Options;
            IOptionGroup previous = ComparisonSettingsStorage.Options;

            // When IgnoreIdentityColumns differs between the stored settings and the current
            // options, schema and data comparison are both OR-ed into the pending operations.
            if (OptionIsChanged<bool>("IgnoreIdentityColumns", previous, current))
            {
                CompareOperations |= CompareOperationType.SchemaCompare;
                CompareOperations |= CompareOperationType.DataCompare;
            }
        }

        protected override bool HasMappingOptionsChanges(DataComparison dataComparison, IOptionGroup options1, IOptionGroup options2)
        {
            return base.HasMappingOptionsChanges(dataComparison, options1, options2)
                || OptionIsChanged<bool>("IgnoreIdentityColumns", options1, options2);
        }

        protected override bool HasDescribeOptionsChanges(IOptionGroup options1, IOptionGroup options2)
        {
            if (OptionIsChanged<bool>("CompareMViews", options1, options2))
            {
                return true;
            }
            return base.HasDescribeOptionsChanges(options1, options2);
        }

        protected override bool HasCompareOptionsChanges(IOptionGroup options1, IOptionGroup options2)
        {
            if (OptionIsChanged<bool>("CompareNamesOnlyForBFiles", options1, options2))
            {
                return true;
            }
            return base.HasCompareOptionsChanges(options1, options2);
        }

        /// <summary>
        /// Returns true at the first Included entry in any list and false for an empty map. Unlike
        /// HasMultipleSchemas in the synchronization controller, every element of each list is
        /// checked.
        /// </summary>
        private bool HasMappedSchemas(ISchemaMapping mapping)
        {
            foreach (IList<SchemaMappingObject> schemaMappingObjects in mapping.MappingData.SchemasMap.Values)
            {
                foreach (SchemaMappingObject schemaMapping in schemaMappingObjects)
                {
                    if (schemaMapping.Included)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}

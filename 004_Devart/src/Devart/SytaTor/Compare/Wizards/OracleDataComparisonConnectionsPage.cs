/*
 * Adapts the data comparison connections page to Oracle schemas. It creates an Oracle
 * source/target control, fills each destination's schema from its provider or from the
 * comparison's schema mapping, and writes the chosen schemas back into that mapping when state is
 * saved. Two modes run through the same methods, chosen by whether the control has a
 * SchemaMappingControl. Without one, SaveState rebuilds a single schema pair from the
 * destinations' Schema properties. With one, the control's own mapping edits are accepted and the
 * wizard controller is flagged to describe objects again. SetTargetToSourceDirection and SaveState
 * dereference the field that CreateSourceTargetControl assigns.
 */
using System;
using Devart.SytaTor;
using Devart.SytaTor.Compare.MetadataProviders;
using Devart.SytaTor.Compare.Oracle;
using Devart.SytaTor.Compare.Oracle.Data;
using Devart.SytaTor.Controls;
using Devart.SytaTor.Wizards;
using Devart.Shell;
using Devart.Shell.Common;


namespace Devart.SytaTor.Compare.Wizards
{
    /// <summary>
    /// Provides configuration for the Data Comparison wizard connection settings.
    /// </summary>
    public class OracleDataComparisonConnectionsPage : DataComparisonConnectionsPage
    {
        /// <summary>
        /// Assigned only in CreateSourceTargetControl; it is held with its Oracle type so that
        /// SchemaMappingControl, MappingChanged and AcceptChanges are reachable.
        /// </summary>
        private OracleSourceTargetControl oracleSourceTargetControl;

        /// <summary>
        /// OracleDataComparisonConnectionsPage class constructor.
        /// </summary>
        public OracleDataComparisonConnectionsPage(IWizard wizard) : base(wizard)
        {
        }

        protected override void SetTargetToSourceDirection()
        {
            base.SetTargetToSourceDirection();
            // The mapping control is asked to swap only when it exists; in single-schema mode the
            // base swap is all that happens.
            if (oracleSourceTargetControl.SchemaMappingControl != null)
            {
                oracleSourceTargetControl.SetTargetToSourceDirection();
            }
        }

        public override void SaveState()
        {
            base.SaveState();
            if (oracleSourceTargetControl.SchemaMappingControl == null)
            {
                Tracer.WriteInfoLine("OracleDataComparisonConnectionsPage: Save state.");
                string schema1 = (string)SourceTargetControl.SourceDestination.GetProperty(DestinationProperty.Schema);
                string schema2 = (string)SourceTargetControl.TargetDestination.GetProperty(DestinationProperty.Schema);
                // If either destination has no schema, nothing is written and the existing mapping
                // is kept.
                if (schema1 == null || schema2 == null)
                    return;
                // Names are upper-cased before they are compared with the mapped schemas, so a
                // destination schema "hr" matches a stored "HR" and counts as unchanged.
                schema1 = schema1.ToUpper();
                schema2 = schema2.ToUpper();

                OracleDataComparison oracleDataComparison = (OracleDataComparison)dataComparison;
                SchemaMapping<DataComparisonObject> mapping = (SchemaMapping<DataComparisonObject>)oracleDataComparison.SchemaMapping;
                string schema1Old = OracleComparisonUtils.GetMappedSchema(true, mapping);
                string schema2Old = OracleComparisonUtils.GetMappedSchema(false, mapping);

                // A change on either side clears the comparison's collected objects before the
                // mapping is rebuilt for the new pair, so objects found for the old pair are
                // discarded.
                if (schema1Old != schema1 || schema2Old != schema2)
                {
                    ComparisonResult result = oracleDataComparison.Result;
                    result.ClearComparisonObjects();
                    OracleComparisonUtils.CreateSchemaMapping(schema1, schema2, mapping);
                }

                oracleDataComparison.SchemaMapping = mapping;
            }
            else
            {
                // Only a changed mapping is committed. DescribeObjects is OR-ed into the pending
                // operations, so flags that are already set stay set, and IsMappingChanged tells
                // the controller the mapping was edited.
                if (oracleSourceTargetControl.MappingChanged)
                {
                    oracleSourceTargetControl.AcceptChanges();
                    OracleDataComparison oracleDataComparison = (OracleDataComparison)dataComparison;
                    var controller = ((DataComparisonWizard)Wizard).Controller;
                    controller.CompareOperations |= CompareOperationType.DescribeObjects;
                    controller.IsMappingChanged = true;
                }
            }
        }

        protected override SourceTargetControl CreateSourceTargetControl()
        {
            DataComparisonWizard wizard = (DataComparisonWizard)Wizard;
            oracleSourceTargetControl = new OracleSourceTargetControl(SupportedTypes, wizard.Container);
            oracleSourceTargetControl.Options = wizard.Controller.DataComparison.Options;
            // In multi-schema mode the control also receives the comparison and its mapping;
            // otherwise it gets only the options.
            if (oracleSourceTargetControl.SchemaMappingControl != null)
            {
                oracleSourceTargetControl.Comparison = wizard.Controller.DataComparison;
                oracleSourceTargetControl.SchemaMapping = (ISchemaMapping)((OracleDataComparison)wizard.Controller.DataComparison).SchemaMapping;
            }

            return oracleSourceTargetControl;
        }

        protected override void UpdateMetadataProvider(IDestination destination, IMetadataProvider provider)
        {
            // The destination first takes the provider's connection support and, if set, the
            // provider's schema name. A non-empty schema from the comparison's mapping then
            // overrides it; the source or target side is chosen by whether this provider is the
            // comparison's SourceProvider.
            DatabaseMetadataProvider databaseProvider = (DatabaseMetadataProvider)provider;
            string schemaName = databaseProvider.SchemaName;
            destination.SetProperty(DestinationProperty.ConnectionSupport, databaseProvider.ConnectionSupport);
            if (!string.IsNullOrEmpty(schemaName))
                destination.SetProperty(DestinationProperty.Schema, schemaName);

            OracleDataComparison dataComparison = (OracleDataComparison)((DataComparisonWizard)Wizard).Controller.DataComparison;
            schemaName = OracleComparisonUtils.GetMappedSchema(provider == dataComparison.SourceProvider, dataComparison.SchemaMapping);
            if (!string.IsNullOrEmpty(schemaName))
                destination.SetProperty(DestinationProperty.Schema, schemaName);
        }
        protected override IMetadataProvider CreateMetadataProvider(IDestination destination)
        {
            IDataConnectionSupport connSupport = (IDataConnectionSupport)destination.GetProperty(DestinationProperty.ConnectionSupport);
            // The provider is built from an empty string and the connection support stored on the
            // destination by UpdateMetadataProvider.
            return new OracleDatabaseMetadataProvider(string.Empty, connSupport);
        }
    }
}

/*
 * Converts the schemas-map setting of a compare command line between its stored form, its
 * command-line text and an editing dialog for the command-line settings editor. GetValueFromModel
 * renders the map through the resolved command-line generator and strips the switch prefix,
 * leaving only the value text. SetValueToModel writes a dictionary back onto the model's
 * parameters. GetDialogValue seeds a schema-mapping form with the current map and a comparison
 * built from the model's options and providers. It returns the edited map only when the dialog
 * closes with OK.
 */
using Devart.Shell;
using Devart.SytaTor.Compare.ConsoleMode;
using Devart.SytaTor.Compare.Wizards;
using Devart.SytaTor.UI.CommandLineSettingsEditor;
using Devart.SytaTor.UI.CommandLineSettingsEditor.Interfaces;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Devart.SytaTor.Compare.CommadLineSettingsEditor
{
    public class SchemasMapAttributeDialogValueConverter : IAttributeDialogValueConverter
    {
        public object GetValueFromModel(CmdEditorBuilderModel model)
        {
            var baseParameters = ((CompareCommandLineParameters)model.Parameters);
            var commandParameters = new List<string> { "schemas" };

            // A new parameters object carrying only SchemasMap means the generator renders the
            // "schemas" switch from the map alone, not from the rest of the model's settings.
            var parameters = new CompareCommandLineParameters { SchemasMap = baseParameters.SchemasMap };
            parameters.NeedAssemblyName = false;

            var handler = model.Container.Resolve<CompareCommandLineGenerator>(model.Container, parameters);
            // The "/schemas:" prefix is removed and the result trimmed, so a generated "/schemas:X
            // " becomes "X".
            return handler.GetCommandLineText(commandParameters).Replace(string.Format("/{0}:", "schemas"), string.Empty).Trim();
        }

        /// <summary>
        /// The value is cast with "as", so anything that is not an IDictionary&lt;string,
        /// IList&lt;SchemaMappingObject&gt;&gt;, including null, sets SchemasMap to null.
        /// </summary>
        public void SetValueToModel(CmdEditorBuilderModel model, object value)
        {
            ((CompareCommandLineParameters)model.Parameters).SchemasMap = (value as IDictionary<string, IList<SchemaMappingObject>>);
        }

        public bool GetDialogValue(out object newValue, CmdEditorBuilderModel model)
        {
            var parameters = ((CompareCommandLineParameters)model.Parameters);
            var schemaMappingForm = new SchemaMappingForm(model.Container);

            var comparison = GetStorage(model.Container, parameters);
            var schemaMapping = new OracleSchemaMapping<SchemaComparisonObject>(model.Container)
            {
                IncludeSchemasByDefault = false,
                DatabaseComparison = (DatabaseComparison)comparison
            };

            // needRemap stays true when there is no saved map, so the form builds the mapping
            // itself; a non-empty saved map is loaded as it is and not remapped.
            var needRemap = true;
            if (parameters.SchemasMap != null && parameters.SchemasMap.Count > 0)
            {
                // Each key's value list must hold at least one entry, because item.Value[0]
                // supplies the source and target schema recorded for that key.
                foreach (var item in parameters.SchemasMap)
                {
                    schemaMapping.MappingData.SchemasMap.Add(item.Key, item.Value);
                    schemaMapping.MappingData.SourceSchemas[item.Key] = item.Value[0].SourceSchema;
                    schemaMapping.MappingData.TargetSchemas[item.Key] = item.Value[0].TargetSchema;
                }
                needRemap = false;
            }

            schemaMappingForm.Initialize(comparison, schemaMapping, needRemap);

            // Any result other than OK leaves the model alone, giving null and false.
            if (schemaMappingForm.ShowDialog() == DialogResult.OK)
            {
                newValue = schemaMappingForm.SchemaMapping.MappingData.SchemasMap;
                return true;
            }

            newValue = null;
            return false;
        }

        /// <summary>
        /// Copies the options and both providers from the command-line parameters onto the resolved
        /// comparison, so the form works against the endpoints the command line names.
        /// </summary>
        private IStorageComparison GetStorage(IIocContainer container, CompareCommandLineParameters compareCommandLineParameters)
        {
            var comparison = container.Resolve<ISchemaComparison>();
            comparison.Options = compareCommandLineParameters.ComparisonOptions;
            comparison.SourceProvider = compareCommandLineParameters.SourceProvider;
            comparison.TargetProvider = compareCommandLineParameters.TargetProvider;

            return comparison;
        }
    }
}

/*
 * Drives the Oracle schema synchronization options. TreatErrorsAsWarnings gets its own dialog,
 * which edits the ErrorsAsWarnings pattern list, and a display text that shows that list.
 * UseSchemaNamePrefix is enabled only for a single included schema outside Script mode.
 * PurgeRecycleBin and RestoreSessionParameters are shown only when the server information reports
 * the matching property. The context may be an OracleSchemaSynchronization or an
 * OracleSchemaComparison, and GetOptions reads the option group from either one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Controls;
using Devart.SytaTor.Compare.UI.Wizards.DatabaseSynchronization;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.Compare.Oracle;

namespace Devart.SytaTor.Compare
{
    public class OracleSchemaSynchronizationOptionGroupController : DatabaseSynchronizationOptionGroupController
    {
        public override bool Edit(object context, IOptionGroup group, string name, IList<string> optionsToRefresh)
        {
            if (name == "TreatErrorsAsWarnings")
            {
                // The stored patterns are joined with semicolons to form the editor's starting
                // text.
                var source = group.GetValue<string[]>("ErrorsAsWarnings");
                using (var editor = new CustomValueEditor(string.Join(";", source), OracleCompareSR.SchemaSynchronizationOptions_TreatErrorsAsWarnings))
                {
                    if (editor.ShowDialog(ServiceManager.Windows.DialogOwner) == DialogResult.OK)
                    {
                        // Commas and semicolons both separate entries, and each entry is trimmed,
                        // with blanks dropped. Example: "A1, ;B2" splits into "A1", " ", "B2" and
                        // becomes ["A1", "B2"].
                        var patterns = editor.Result.ToString().Split(new[] {',', ';'}).Select(r => r.Trim()).Where(r => !r.IsNullOrEmpty()).ToArray();
                        group.SetValue("ErrorsAsWarnings", patterns);
                        // The flag follows the list: it is true exactly when at least one pattern
                        // remains, so clearing the text turns it off.
                        group.SetValue("TreatErrorsAsWarnings", patterns.Any());
                    }
                }
                // Returns true even when the dialog is cancelled, and in that case neither value
                // is changed.
                return true;
            }
            // Only TreatErrorsAsWarnings has an editor here, matching HasSpecialEditor. Any other
            // name throws.
            throw new System.NotImplementedException();
        }

        public override string GetDisplayText(object context, IOptionGroup group, string name)
        {
            if (name == "TreatErrorsAsWarnings")
            {
                var errorsAsWarnings = group.GetValue<string[]>("ErrorsAsWarnings");
                // With no patterns, only the label is shown. Otherwise the patterns are appended,
                // e.g. label + ": A1;B2".
                if (errorsAsWarnings.IsNullOrEmpty())
                    return OracleCompareSR.SchemaSynchronizationOptions_TreatErrorsAsWarnings;
                else
                    return OracleCompareSR.SchemaSynchronizationOptions_TreatErrorsAsWarnings + ": " + string.Join(";", errorsAsWarnings);
            }
            // Every other option gets null display text.
            return null;
        }

        public override bool HasSpecialEditor(object context, IOptionGroup group, string name)
        {
            return name == "TreatErrorsAsWarnings";
        }

        public override bool IsEnabled(object context, IOptionGroup group, string name)
        {
            bool result;
            // Disabled when the mapping has more than one included schema or when SynchronizeType
            // is Script. A context without readable options counts as single-schema.
            if (name == "UseSchemaNamePrefix")
                result = !HasMultipleSchemas(GetOptions(context)) && ((SynchronizeType)group.GetValue("SynchronizeType")) != SynchronizeType.Script;
            else
                result = base.IsEnabled(context, group, name);
            return result;
        }

        public override bool IsVisible(object context, IOptionGroup group, string name)
        {
            IMetadataProvider provider = GetMetadataProvider(context);
            bool result;
            switch (name)
            {
                case "PurgeRecycleBin":
                    // A missing provider or missing server information turns the null-conditional
                    // chain into null, which GetValueOrDefault makes false, hiding the option.
                    result = (provider?.ServerInformation?.IsPropertySupported("SupportsRecycleBin")).GetValueOrDefault();
                    break;
                case "RestoreSessionParameters":
                    result = (provider?.ServerInformation?.IsPropertySupported("SupportsSessionRestore")).GetValueOrDefault();
                    break;
                default:
                    result = base.IsVisible(context, group, name);
                    break;
            }
            return result;
        }

        private IOptionGroup GetOptions(object context)
        {
            // A synchronization context is tried first, then a comparison. Any other context gives
            // null.
            var context1 = context as OracleSchemaSynchronization;
            if (context1 == null)
            {
                var context2 = context as OracleSchemaComparison;
                if (context2 == null)
                    return null;
                else
                    return context2.Options;
            }
            else
                return context1.Options;
        }

        /// <summary>
        /// Counts mapping entries whose first row is Included and stops once the count passes one.
        /// Example: Included flags true, false, true reach 2 at the third entry and give true. Null
        /// options or a null mapping give false.
        /// </summary>
        private bool HasMultipleSchemas(IOptionGroup options)
        {
            int count = 0;
            if (options != null)
            {
                var mapping = (ISchemaMapping)options.GetValue("SchemaMapping");
                if (mapping != null)
                {
                    foreach (var schemaRow in mapping.MappingData.SchemasMap.Values)
                    {
                        if (schemaRow[0].Included)
                            count++;
                        if (count > 1)
                            break;
                    }
                }
            }
            return count > 1;
        }
    }
}

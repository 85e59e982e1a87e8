/*
 * Decides how Oracle data synchronization options appear in the options UI: which are visible,
 * which are enabled given the connected server and other options, what label each shows, and how
 * two of them are edited through a folder alias and path dialog. GetDisplayText, HasSpecialEditor
 * and Edit work together on SynchronizeViaFiles and CopyBFiles. HasSpecialEditor reports a custom
 * editor for exactly those two names. Edit opens OracleAliasAndPathForm and writes the chosen
 * alias and path into the option group, and GetDisplayText appends the stored values to the option
 * label. Names not handled here fall through to the base controller, except in IsVisible, which
 * hides every unlisted option.
 */
using Devart.SytaTor;
using Devart.SytaTor.Compare.Oracle.Data.Synchronization;
using Devart.SytaTor.Oracle;
using Devart.Shell;
using System.Collections.Generic;
using System.Windows.Forms;
using Devart.SytaTor.Compare.Oracle;

namespace Devart.SytaTor.Compare
{
    /// <summary>
    /// Provides configuration options for data synchronization in OracleDataSynchronization.
    /// </summary>
    public sealed partial class OracleDataSynchronizationOptionGroupController : DatabaseSynchronizationOptionGroupController
    {
        /// <summary>
        /// OracleDataSynchronizationOptionGroupController class constructor.
        /// </summary>
        public OracleDataSynchronizationOptionGroupController()
        {
        }

        /// <summary>
        /// Returns the text displayed for the options.
        /// </summary>
        public override string GetDisplayText(object context, IOptionGroup group, string name)
        {
            // Only the two file-based options get an extended label, and only when an alias or a
            // path is stored; the format string then receives both values, even if one of them is
            // null or empty.
            switch (name)
            {
                case "SynchronizeViaFiles":
                    string alias = group.GetValue<string>("BlobFolderAlias");
                    // The blob path is obtained through GetFileStoragePath, not by a direct key
                    // lookup; Edit stores the path under the FileStoragePath key.
                    string path = GetFileStoragePath(group, context);
                    if (!string.IsNullOrEmpty(alias) || !string.IsNullOrEmpty(path))
                    {
                        return OracleCompareSR.DataSynchronizationOptions_SynchronizeViaFiles + " " + string.Format(OracleCompareSR.DataSynchronizationOptions_FolderAliasAndPathInfo, alias, path);
                    }
                    return OracleCompareSR.DataSynchronizationOptions_SynchronizeViaFiles;
                case "CopyBFiles":
                    alias = group.GetValue<string>("BFileFolderAlias");
                    // BFile settings are read directly from the same group keys that Edit writes
                    // for CopyBFiles.
                    path = group.GetValue<string>("BFileFolderPath");
                    if (!string.IsNullOrEmpty(alias) || !string.IsNullOrEmpty(path))
                    {
                        return OracleCompareSR.DataSynchronizationOptions_CopyBFiles + " " + string.Format(OracleCompareSR.DataSynchronizationOptions_FolderAliasAndPathInfo, alias, path);
                    }
                    return OracleCompareSR.DataSynchronizationOptions_CopyBFiles;
                default:
                    break;
            }
            // Any other option name gets its label from the base controller.
            return base.GetDisplayText(context, group, name);
        }

        /// <summary>
        /// Indicates whether the option can be visible.
        /// </summary>
        public override bool IsVisible(object context, IOptionGroup group, string name)
        {
            // This is a whitelist of eighteen names; any other name returns false and stays
            // hidden, even if the base controller knows that option.
            switch (name)
            {
                case "DisableForeignKeys":
                case "DisableDmlTriggers":
                case "RollbackOnError":
                case "DisableTriggers":
                case "ExcludeComments":
                case "SynchronizeViaFiles":
                case "UseSchemaNamePrefix":
                case "CopyBFiles":
                case "LobsViaFiles":
                case "CompileMViews":
                case "DropKeys":
                case "DropCheckConstraints":
                case "IncludePrintComments":
                case "SynchronizeSequences":
                case "UseSqlExtensionCommands":
                case "CheckConcurrencyUpdates":
                case "RestoreSessionParameters":
                case "ReseedIdentityColumns":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Indicates whether the option can be enabled.
        /// </summary>
        public override bool IsEnabled(object context, IOptionGroup group, string name)
        {
            // Each server-dependent case fetches the metadata provider from the context and
            // returns false when there is none, so these options stay disabled until a provider is
            // available.
            IMetadataProvider provider;
            switch (name)
            {
                case "DropKeys":
                case "DropCheckConstraints":
                case "CompileMViews":
                    {
                        provider = GetMetadataProvider(context);
                        // This is a plain numeric comparison: a server version number of 79999
                        // disables these three options, and 80000 or more enables them.
                        return provider != null && provider.ServerInformation.ServerVersionNumber >= 80000;
                    }
                case "RestoreSessionParameters":
                    {
                        provider = GetMetadataProvider(context);
                        return provider != null && provider.ServerInformation.IsPropertySupported("SupportsSessionRestore");
                    }
                case "SynchronizeSequences":
                    {
                        provider = GetMetadataProvider(context);
                        // This also depends on another option in the same group:
                        // SynchronizeSequences is enabled only while DisableDmlTriggers is on, so
                        // toggling that option changes this one's state.
                        return provider != null && provider.ServerInformation.IsPropertySupported("SupportsSynchronizeSequences") && group.GetValue<bool>("DisableDmlTriggers");
                    }
                case "CopyBFiles":
                    {
                        var options = GetOptions(context);
                        // This reads the comparison's Options through GetOptions instead of the
                        // synchronization group. The option is disabled when the context is not an
                        // OracleDataSynchronization, or while CompareNamesOnlyForBFiles is set.
                        return options != null && !options.GetValue<bool>("CompareNamesOnlyForBFiles");
                    }
                case "UseSchemaNamePrefix":
                    {
                        // Enabled only when HasMultipleSchemas finds at most one included schema
                        // and the synchronization type is not DataOnly. For a non-synchronization
                        // context GetOptions yields null, HasMultipleSchemas returns false, and
                        // only the type check applies.
                        return !HasMultipleSchemas(GetOptions(context)) && group.GetValue<SynchronizeType>("SynchronizeType") != SynchronizeType.DataOnly;
                    }
                default:
                    return base.IsEnabled(context, group, name);
            }
        }

        /// <summary>
        /// Indicates whether the option has a special editor.
        /// </summary>
        public override bool HasSpecialEditor(object context, IOptionGroup group, string name)
        {
            // These two names must stay in step with the cases that Edit handles with its own
            // dialog.
            if (name == "SynchronizeViaFiles" || name == "CopyBFiles")
            {
                return true;
            }
            return base.HasSpecialEditor(context, group, name);
        }

        /// <summary>
        /// Edits the specified option.
        /// </summary>
        public override bool Edit(object context, IOptionGroup group, string name, IList<string> optionsToRefresh)
        {
            string alias;
            string path;
            switch (name)
            {
                case "SynchronizeViaFiles":
                    alias = group.GetValue<string>("BlobFolderAlias");
                    path = GetFileStoragePath(group, context);
                    // The dialog starts with the current alias and path. The provider is cast with
                    // as to DatabaseMetadataProvider to reach its ConnectionSupport.
                    using (var dialog = new OracleAliasAndPathForm((GetMetadataProvider(context) as MetadataProviders.DatabaseMetadataProvider).ConnectionSupport, alias, path,
                        OracleCompareSR.DataSynchOptionDesc_SyncLobs_Alias,
                        OracleCompareSR.DataSynchOptionDesc_SyncLobs_Path))
                    {
                        // Cancelling leaves the group untouched and returns false.
                        if (dialog.ShowDialog(ServiceManager.Windows.DialogOwner) != DialogResult.OK)
                        {
                            return false;
                        }
                        // Accepting also switches the option on, then stores the alias under
                        // BlobFolderAlias (read back by GetDisplayText) and the path under
                        // FileStoragePath.
                        group.SetValue("SynchronizeViaFiles", true);
                        group.SetValue("BlobFolderAlias", dialog.GetDirectoryAlias());
                        group.SetValue("FileStoragePath", dialog.GetDirectoryPath());
                        return true;
                    }
                case "CopyBFiles":
                    alias = group.GetValue<string>("BFileFolderAlias");
                    path = group.GetValue<string>("BFileFolderPath");
                    using (var dialog = new OracleAliasAndPathForm((GetMetadataProvider(context) as MetadataProviders.DatabaseMetadataProvider).ConnectionSupport, alias, path,
                        OracleCompareSR.DataSynchOptionDesc_SyncBFiles_Alias,
                        OracleCompareSR.DataSynchOptionDesc_SyncBFiles_Path))
                    {
                        if (dialog.ShowDialog(ServiceManager.Windows.DialogOwner) != DialogResult.OK)
                        {
                            return false;
                        }
                        // Same pattern for BFiles, except that both values go to keys
                        // GetDisplayText reads directly: BFileFolderAlias and BFileFolderPath.
                        group.SetValue("CopyBFiles", true);
                        group.SetValue("BFileFolderAlias", dialog.GetDirectoryAlias());
                        group.SetValue("BFileFolderPath", dialog.GetDirectoryPath());
                        return true;
                    }
                default:
                    return base.Edit(context, group, name, optionsToRefresh);
            }
        }

        /// <summary>
        /// Returns the Options group of an OracleDataSynchronization context, or null for any other
        /// context, including null.
        /// </summary>
        private IOptionGroup GetOptions(object context)
        {
            OracleDataSynchronization sync = context as OracleDataSynchronization;
            if (sync != null)
            {
                return sync.Options;
            }
            return null;
        }

        /// <summary>
        /// Counts mapping entries marked Included and stops once the count passes one. For example,
        /// entries that are included, excluded, included count 1, then 1, then 2; the loop breaks
        /// and the result is true. Null options or a null mapping give 0, so the result is false.
        /// </summary>
        private bool HasMultipleSchemas(IOptionGroup options)
        {
            int result = 0;
            if (options != null)
            {
                ISchemaMapping mapping = (ISchemaMapping)options.GetValue("SchemaMapping");
                if (mapping != null)
                {
                    foreach (IList<SchemaMappingObject> list in mapping.MappingData.SchemasMap.Values)
                    {
                        // Only the first element of each schema's list is checked; the other
                        // elements in that list do not affect the count.
                        SchemaMappingObject obj = list[0];
                        if (obj.Included)
                        {
                            result++;

                        }
                        if (result > 1)
                        {
                            break;
                        }
                    }
                }
            }
            return result > 1;
        }
    }
}

/*
 * Holds the persisted synchronization settings for Oracle data generation and exposes them by
 * string name through GetValue, SetValue and IsOptionSupported, passing unknown names to the base
 * class. Attributes on each property supply category, sort order, default value and resource keys
 * for display. OracleDataSyncronizationOptionGroupController adjusts editing: it gives
 * BackupDatabase a folder-browser editor that writes BackupPathName, and it asks for
 * CreateBackupFolder to be refreshed when BackupDatabase changes. Equals layers a comparison of
 * every declared option over base equality, and GetHashCode reuses the base hash.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Devart.SytaTor;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.MetadataProviders;
using Devart.SytaTor.Oracle;
using Devart.Shell;
using Devart.Shell.Common.OptionGroup;
using Devart.Shell.Controls;

namespace Devart.SytaTor.DataGeneration.Oracle.Options
{
	[OptionGroup(Feature = "DataGenerator", Name = "OracleDataGenerationSync")]
	[OptionGroupController(typeof(OracleDataSyncronizationOptionGroupController))]
	[CategoryInfo("Common", typeof(CompareSR), "Synchronization_CategoryCommonOptions", "Synchronization_CategoryCommonDescription", -1, 1)]
	[CategoryInfo("ScriptComments", typeof(CompareSR), "Synchronization_CategoryScriptCommentsOptions", "Synchronization_CategoryScriptCommentsDescription", -1, 2)]
	[Serializable]
	public class OracleDataSynchronizationOptions : DgDataSynchronizationOptions
	{
		#region Options

		/// <summary>
		/// SetDefaults from the base runs on every construction, so initial values come from it
		/// rather than staying at false and null.
		/// </summary>
		public OracleDataSynchronizationOptions()
		{
			SetDefaults();
		}

		[Category("Common")]
		[SortOrder(3)]
		[DefaultValue(true)]
		[Persistent]
		public bool ExecuteAsSingleTransaction { get; set; }
		
		[Category("Common")]
		[Name(typeof(CompareSR), "DataSynchronizationOptions_ExcludeComments")]
		[FullDescription(typeof(DataGeneratorSR), "DataGenerationOptionDesc_ExcludeComments")]
		[SortOrder(1)]
		[Persistent]
		[DefaultValue(false)]
		public bool ExcludeComments { get; set; }
		
		[FullDescription(typeof(OracleCompareSR), "DataSynchOptionDesc_RollbackOnError")]
		[Persistent]
		[SortOrder(20)]
		[DefaultValue(false)]
		public bool RollbackOnError { get; set; }
		
		[Category("Common")]
		[Name(typeof(CompareSR), "DataSynchronizationOptions_DisableForeignKeys")]
		[FullDescription(typeof(DataGeneratorSR), "DataGenerationOptionDesc_DisableForeignKeys")]
		[Persistent]
		[SortOrder(30)]
		[DefaultValue(false)]
		public bool DisableForeignKeys { get; set; }
		
		[Category("Common")]
		[Name(typeof(OracleCompareSR), "DataSynchronizationOptions_DropKeys")]
		[FullDescription(typeof(OracleDataGeneratorSR), "DataGenerationOptionDesc_DropKeys")]
		[Persistent]
		[SortOrder(40)]
		[DefaultValue(false)]
		public bool DropKeys { get; set; }
		
		[Category("Common")]
		[Name(typeof(CompareSR), "DataSynchronizationOptions_DropCheckConstraints")]
		[FullDescription(typeof(DataGeneratorSR), "DataGenerationOptionDesc_DropCheckConstraints")]
		[Persistent]
		[SortOrder(41)]
		[DefaultValue(false)]
		public bool DropCheckConstraints { get; set; }
		
		[Category("Common")]
		[Name(typeof(CompareSR), "DataSynchronizationOptions_DisableDmlTrigger")]
		[FullDescription(typeof(OracleDataGeneratorSR), "DataGenerationOptionDesc_DisableDmlTriggers")]
		[Persistent]
		[SortOrder(50)]
		[DefaultValue(true)]
		public bool DisableDmlTriggers { get; set; }

		[Name(typeof(CompareSR), "DataSynchronizationOptions_DisableDdlTrigger")]
		[FullDescription(typeof(DataGeneratorSR), "DataGenerationOptionDesc_DisableDdlTriggers")]
		[SortOrder(60)]
		[Persistent]
		[DefaultValue(false)]
		public bool RestoreSessionParameters { get; set; }
		
		[Category("Common")]
		[SortOrder(70)]
		[Persistent]
		[DefaultValue(true)]
		public bool UseSchemaNamePrefix { get; set; }

		[Persistent]
		[SortOrder(80)]
		[DefaultValue(true)]
		public bool UseSqlExtensionCommands { get; set; }
		
		[Category("ScriptComments")]
		[Name(typeof(CompareSR), "DataSynchronizationOptions_IncludePrintComments")]
		[FullDescription(typeof(CompareSR), "DataSynchronizationOptions_IncludePrintCommentsDesc")]
		[SortOrder(100)]
		[Persistent]
		[DefaultValue(false)]
		public bool IncludePrintComments { get; set; }
		

		[Category("Common")]
		[Name(typeof(CompareSR), "DataSynchronizationOptions_SyncLobsViaFiles")]
		[FullDescription(typeof(CompareSR), "DataSynchronizationOptionDesc_SynchronizeViaFiles")]
		[DefaultValue(false)]
		[Persistent]
		[SortOrder(110)]
		public bool SynchronizeViaFiles { get; set; }

		
		/// <summary>
		/// SortOrder(-1) is the lowest sort order in this class; the other Common options use
		/// values from 1 to 110.
		/// </summary>
		[Category("Common")]
		[Name(typeof(OracleCompareSR), "DataSynchronizationOptions_ReseedIdentityColumns")]
		[FullDescription(typeof(OracleCompareSR), "DataSynchronizationOptionDesc_ReseedIdentityColumns")]
		[DefaultValue(false)]
		[Persistent]
		[SortOrder(-1)]
		public bool ReseedIdentityColumns { get; set; }

		/// <summary>
		/// BackupDatabase, BackupPathName, CheckConcurrencyUpdates and CompareNamesOnlyForBFiles
		/// are hidden by Browsable(false). They are still persisted and reachable by name, and the
		/// controller's folder browser sets BackupPathName.
		/// </summary>
		[Category("Common")]
		[Persistent]
		[DefaultValue(false)]
		[Browsable(false)]
		public bool BackupDatabase { get; set; }

		[Persistent]
		[DefaultValue("")]
		[Browsable(false)]
		public string BackupPathName { get; set; }

		[Category("Common")]
		[Persistent]
		[DefaultValue(false)]
		[Browsable(false)]
		public bool CheckConcurrencyUpdates { get; set; }
		
		[Category("ComparisonOptions")]
		[SortOrder(20)]
		[Persistent]
		[DefaultValue(true)]
		[Browsable(false)]
		public bool CompareNamesOnlyForBFiles { get; set; }

		[Persistent]
		[DefaultValue(false)]
		public bool CopyBFiles { get; set; }

		/// <summary>
		/// FileStoragePath and the BFile path and alias strings carry no DefaultValue attribute.
		/// </summary>
		[Persistent]
		public string FileStoragePath { get; set; }

		[Persistent]
		public string BFileFolderPath { get; set; }

		[Persistent]
		public string BFileFolderAlias { get; set; }
		
		/// <summary>
		/// BlobFolderAlias is a public field rather than a property. Like the properties around it,
		/// it is persisted, read and written by name, and compared in Equals.
		/// </summary>
		[Persistent]
		public string BlobFolderAlias;
		#endregion Options

		#region OptionGroup members

		/// <summary>
		/// Matches the Name given in the OptionGroup attribute on this class.
		/// </summary>
		public override string OptionsId
		{
			get { return "OracleDataGenerationSync"; }
		}

		/// <summary>
		/// Returns the current value for an option name as a boxed object. Any name not listed here
		/// falls through to the base class.
		/// </summary>
		public override object GetValue(string optionName)
		{
			switch (optionName)
			{
				case "BackupPathName":
					return BackupPathName;
				case "BackupDatabase":
					return BackupDatabase;
				case "ExecuteAsSingleTransaction":
					return ExecuteAsSingleTransaction;
				// UseSubSchemaNamePrefix reads the same property as UseSchemaNamePrefix, so both
				// names always report the same value.
				case "UseSubSchemaNamePrefix":
					return UseSchemaNamePrefix;
				case "SynchronizeType":
					return SynchronizeType;
				case "UseSchemaNamePrefix":
					return UseSchemaNamePrefix;
					
				case "IncludePrintComments":
					return IncludePrintComments;
				case "ExcludeComments":
					return ExcludeComments;
				case "DisableForeignKeys":
					return DisableForeignKeys;
				case "DisableDmlTriggers":
					return DisableDmlTriggers;
				case "DropCheckConstraints":
					return DropCheckConstraints;
				case "DropKeys":
					return DropKeys;
				case "CheckConcurrencyUpdates":
					return CheckConcurrencyUpdates;
				case "FileStoragePath":
					return FileStoragePath;
				// These two names are accepted but always read as false; SetValue rejects writes
				// to them with NotSupportedException.
				case "DropDefaultConstraints":
				case "DropNotNullConstraints":
					return false;
				case "SynchronizeViaFiles":
					return SynchronizeViaFiles;
				case "ReseedIdentityColumns":
					return ReseedIdentityColumns;
				case "CopyBFiles":
					return CopyBFiles;
				case "BlobFolderAlias":
					return BlobFolderAlias;
				case "BFileFolderPath":
					return BFileFolderPath;
				case "BFileFolderAlias":
					return BFileFolderAlias;
				case "RollbackOnError":
					return RollbackOnError;
				case "CompareNamesOnlyForBFiles":
					return CompareNamesOnlyForBFiles;
				case "RestoreSessionParameters":
					return RestoreSessionParameters;
				case "UseSqlExtensionCommands":
					return UseSqlExtensionCommands;
				// SchemaMapping always reads as null here, while a write to it goes to the base
				// SetValue.
				case "SchemaMapping":
					return null;
				default:
					return base.GetValue(optionName);
			}
		}

		/// <summary>
		/// Unboxes value to the option's type, so a value of the wrong type raises
		/// InvalidCastException and null for a bool option raises NullReferenceException. String
		/// options accept null. Names not listed are passed to the base class.
		/// </summary>
		public override void SetValue(string optionName, object value)
		{
			switch (optionName)
			{
				case "BackupPathName":
					BackupPathName = (string)value;
					break;
				case "BackupDatabase":
					BackupDatabase = (bool)value;
					break;
				case "ExecuteAsSingleTransaction":
					ExecuteAsSingleTransaction = (bool)value;
					break;
				// Writes the same property as UseSchemaNamePrefix, so whichever of the two names
				// is set last decides the value.
				case "UseSubSchemaNamePrefix":
					UseSchemaNamePrefix = (bool)value;
					break;
				case "SynchronizeType":
					SynchronizeType = (SynchronizeType)value;
					break;
				case "UseSchemaNamePrefix":
					UseSchemaNamePrefix = (bool)value;
					break;
				case "IncludePrintComments":
					IncludePrintComments = (bool)value;
					break;
				case "ExcludeComments":
					ExcludeComments = (bool)value;
					break;
				case "DisableForeignKeys":
					DisableForeignKeys = (bool)value;
					break;
				case "DisableDmlTriggers":
					DisableDmlTriggers = (bool)value;
					break;
				case "DropKeys":
					DropKeys = (bool)value;
					break;
				case "DropCheckConstraints":
					DropCheckConstraints = (bool)value;
					break;
				case "CheckConcurrencyUpdates":
					CheckConcurrencyUpdates = (bool)value;
					break;
				case "FileStoragePath":
					FileStoragePath = (string)value;
					break;
				case "SynchronizeViaFiles":
					SynchronizeViaFiles = (bool)value;
					break;
				case "ReseedIdentityColumns":
					ReseedIdentityColumns = (bool)value;
					break;
				case "CopyBFiles":
					CopyBFiles = (bool)value;
					break;
				case "BFileFolderPath":
					BFileFolderPath = (string)value;
					break;
				case "BFileFolderAlias":
					BFileFolderAlias = (string)value;
					break;
				case "BlobFolderAlias":
					BlobFolderAlias = (string)value;
					break;
				case "RollbackOnError":
					RollbackOnError = (bool)value;
					break;
				case "CompareNamesOnlyForBFiles":
					CompareNamesOnlyForBFiles = (bool)value;
					break;
				case "RestoreSessionParameters":
					RestoreSessionParameters = (bool)value;
					break;
				case "UseSqlExtensionCommands":
					UseSqlExtensionCommands = (bool)value;
					break;
				case "DropNotNullConstraints":
				case "DropDefaultConstraints":
					throw new NotSupportedException("This option is readonly.");
				default:
					base.SetValue(optionName, value);
					break;
			}
		}

		/// <summary>
		/// SynchronizeViaFiles answers false even though it is stored, read, written and compared
		/// like the others. IncludeUseDatabase answers false without a property here.
		/// BackupDatabase and BackupPathName are not listed, so their answer comes from the base.
		/// </summary>
		public override bool IsOptionSupported(string optionName)
		{
			switch (optionName)
			{
				case "ExecuteAsSingleTransaction":
				case "UseSubSchemaNamePrefix":
				case "DropNotNullConstraints":
				case "DropDefaultConstraints":
				case "SynchronizeType":
				case "ExcludeComments":
				case "FileStoragePath":
				case "BFileFolderPath":
				case "BlobFolderAlias":
				case "RollbackOnError":
				case "UseSchemaNamePrefix":
				case "IncludePrintComments":
				case "DropCheckConstraints":
				case "DisableForeignKeys":
				case "DisableDmlTriggers":
				case "DropKeys":
				case "CheckConcurrencyUpdates":
				case "UseSqlExtensionCommands":
				case "ReseedIdentityColumns":
				case "CopyBFiles":
				case "BFileFolderAlias":
				case "CompareNamesOnlyForBFiles":
				case "RestoreSessionParameters":
					return true;
				case "SynchronizeViaFiles":
				case "IncludeUseDatabase":
					return false;
				default:
					return base.IsOptionSupported(optionName);
			}
		}

		#endregion OptionGroup members

		#region Object members

		/// <summary>
		/// Path and alias strings compare case-insensitively under the current culture, so
		/// "C:\Data" equals "c:\data". State beyond the listed fields is not compared here.
		/// </summary>
		public override bool Equals(object obj)
		{
			// With as, an instance of a subclass also passes this check, while null or any other
			// type returns false.
			OracleDataSynchronizationOptions options = obj as OracleDataSynchronizationOptions;

			if (options == null)
				return false;

			// base.Equals is checked first and short-circuits the rest. BackupPathName uses ==, an
			// ordinal, case-sensitive comparison, unlike the four path and alias strings at the
			// end.
			return base.Equals(obj)
				&& SynchronizeType == options.SynchronizeType
				&& BackupDatabase == options.BackupDatabase
				&& BackupPathName == options.BackupPathName
				&& UseSchemaNamePrefix == options.UseSchemaNamePrefix
				&& ExcludeComments == options.ExcludeComments
				&& IncludePrintComments == options.IncludePrintComments
				&& DisableForeignKeys == options.DisableForeignKeys
				&& DisableDmlTriggers == options.DisableDmlTriggers
				&& SynchronizeViaFiles == options.SynchronizeViaFiles
				&& DropKeys == options.DropKeys
				&& CheckConcurrencyUpdates == options.CheckConcurrencyUpdates
				&& CompareNamesOnlyForBFiles == options.CompareNamesOnlyForBFiles
				&& RestoreSessionParameters == options.RestoreSessionParameters
				&& UseSqlExtensionCommands == options.UseSqlExtensionCommands
				&& ReseedIdentityColumns == options.ReseedIdentityColumns
				&& ExecuteAsSingleTransaction == options.ExecuteAsSingleTransaction
				&& RollbackOnError == options.RollbackOnError
				&& DropCheckConstraints == options.DropCheckConstraints
				&& CopyBFiles == options.CopyBFiles
				&& string.Equals(BFileFolderPath, options.BFileFolderPath, StringComparison.CurrentCultureIgnoreCase)
				&& string.Equals(BFileFolderAlias, options.BFileFolderAlias, StringComparison.CurrentCultureIgnoreCase)
				&& string.Equals(BlobFolderAlias, options.BlobFolderAlias, StringComparison.CurrentCultureIgnoreCase)
				&& string.Equals(FileStoragePath, options.FileStoragePath, StringComparison.CurrentCultureIgnoreCase);
		}

		/// <summary>
		/// Equal objects have already passed base.Equals, so reusing the base hash gives equal
		/// instances equal hashes as long as the base hash follows base equality. Instances that
		/// differ only in options compared here share a hash.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		#endregion Object members
	}

	/// <summary>
	/// Customizes how the option group UI handles these options. It returns null for names, display
	/// text and descriptions, and true for enabled, visible and value-changing checks on every
	/// option. Only BackupDatabase gets special handling.
	/// </summary>
	internal class OracleDataSyncronizationOptionGroupController : IOptionGroupController
	{

		#region IOptionGroupController Members

		public string GetName(object context, IOptionGroup group, string name)
		{
			return null;
		}

		public string GetDisplayText(object context, IOptionGroup group, string name)
		{
			return null;
		}

		public string GetDescription(object context, IOptionGroup group, string name)
		{
			return null;
		}

		public bool IsEnabled(object context, IOptionGroup group, string name)
		{
			return true;
		}

		public bool IsVisible(object context, IOptionGroup group, string name)
		{
			return true;
		}

		/// <summary>
		/// Only BackupDatabase gets a special editor, the folder browser opened by Edit.
		/// </summary>
		public bool HasSpecialEditor(object context, IOptionGroup group, string name)
		{
			return name == "BackupDatabase" ? true : false;
		}

		public object GetValue(object context, IOptionGroup group, string name)
		{
			return group.GetValue(name);
		}

		/// <summary>
		/// For these four names the reported default is the current value, so a reset to defaults
		/// leaves them unchanged; every other name takes the group's own default.
		/// </summary>
		public object GetDefaultValue(object context, IOptionGroup group, string name)
		{
			if (name == "SynchronizeType" || name == "OpenScriptInEditor" || name == "SynchronizationEditorFileName" || name == "SynchronizationFileName")
			{
				return group.GetValue(name);
			}
			else
			{
				return group.GetDefaultValue(name);
			}
		}

		/// <summary>
		/// A BackupDatabase change also asks the UI to refresh CreateBackupFolder, a name not
		/// declared in this class. When group is an OracleDataSynchronizationOptions, writes to the
		/// two read-only names throw NotSupportedException out of this method before it can return
		/// true.
		/// </summary>
		public bool SetValue(object context, IOptionGroup group, string name, object value, IList<string> optionsToRefresh)
		{
			if (name == "BackupDatabase")
				optionsToRefresh.Add("CreateBackupFolder");
			group.SetValue(name, value);
			return true;
		}

		/// <summary>
		/// Opens a folder browser seeded with the current BackupPathName. The browser uses the
		/// file-system browser that the Oracle provider's container resolves for the connection
		/// chosen by GetConnectionSupport. Only OK on a BackupDatabase edit stores the chosen
		/// folder in BackupPathName and returns true; cancel or any other name returns false. The
		/// BackupDatabase flag itself is not changed here.
		/// </summary>
		public bool Edit(object context, IOptionGroup group, string name, IList<string> optionsToRefresh)
		{
			if (name == "BackupDatabase")
			{
				var pathName = (string)group.GetValue("BackupPathName");
				var browserForm = new FolderBrowserForm(ServiceManager.GetContainer(Constants.OracleProviderId).Resolve<IFileSystemBrowserProvider>(GetConnectionSupport(context)), pathName);
				browserForm.IsReadOnlySelectedPath = true;
				if (browserForm.ShowDialog() == DialogResult.OK)
				{
					group.SetValue("BackupPathName", browserForm.SelectedPath);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Never vetoes a change, for any option.
		/// </summary>
		public bool OnValueChanging(object context, IOptionGroup group, string name, object newValue, IList<string> optionsToRefresh)
		{
			return true;
		}

		/// <summary>
		/// context must be an IDataSynchronization whose selected provider is a
		/// DatabaseMetadataProvider. Otherwise a cast throws InvalidCastException, and a null
		/// context throws NullReferenceException at the direction check.
		/// </summary>
		private static Devart.SytaTor.IDataConnectionSupport GetConnectionSupport(object context)
		{
			var dataSync = (IDataSynchronization)context;
			// When SourceToTargetDirection is true the target provider is used, otherwise the
			// source provider, so the browser lists folders through that side's connection.
			var provider = dataSync.SourceToTargetDirection ? dataSync.TargetProvider : dataSync.SourceProvider;
			return ((DatabaseMetadataProvider)provider).ConnectionSupport;
		}

		#endregion
	}
}

using System.ComponentModel;
using Devart.Shell;
using Devart.SytaTor.Compare.Data.Synchronization;

namespace Devart.SytaTor.Compare.Oracle.Data.Synchronization
{
	/// <summary>
	/// The Oracle data synchronization's options: LOBs and BFILEs passed through server
	/// directories (alias and path), materialized views compiled, Oracle's own commands in the
	/// script.
	/// </summary>
	[OptionGroup(Name = "OracleDataSynchronization")]
	public class OracleDataSynchronizationOptionGroup : DataSynchronizationOptionGroup
	{
		[Category("Common")]
		[Persistent]
		[DefaultValue(false)]
		public bool SynchronizeViaFiles { get; set; }

		[Persistent]
		[DefaultValue("")]
		public string BlobFolderAlias { get; set; }

		[Persistent]
		[DefaultValue("")]
		public string FileStoragePath { get; set; }

		[Category("Common")]
		[Persistent]
		[DefaultValue(false)]
		public bool LobsViaFiles { get; set; }

		[Category("Common")]
		[Persistent]
		[DefaultValue(false)]
		public bool CopyBFiles { get; set; }

		[Persistent]
		[DefaultValue("")]
		public string BFileFolderAlias { get; set; }

		[Persistent]
		[DefaultValue("")]
		public string BFileFolderPath { get; set; }

		[Category("Common")]
		[Persistent]
		[DefaultValue(false)]
		public bool CompileMViews { get; set; }

		[Category("Common")]
		[Persistent]
		[DefaultValue(true)]
		public bool UseSqlExtensionCommands { get; set; }
	}
}

using System.ComponentModel;
using Devart.Shell;

namespace Devart.SytaTor.Compare.Data.Synchronization
{
	/// <summary>
	/// The options of a data synchronization: the foreign keys and triggers disabled around the
	/// changes, the transaction rolled back on an error, PROMPT lines in the script, and what is
	/// done with the keys, constraints, sequences and identity columns of the tables changed.
	/// </summary>
	public abstract class DataSynchronizationOptionGroup : DatabaseSynchronizationOptionGroup
	{
		[Category("Common")]
		[Persistent]
		[DefaultValue(false)]
		public bool DisableForeignKeys { get; set; }

		[Category("Common")]
		[Persistent]
		[DefaultValue(false)]
		public bool DisableDmlTriggers { get; set; }

		[Category("Common")]
		[Persistent]
		[DefaultValue(false)]
		public bool DisableTriggers { get; set; }

		[Category("Common")]
		[Persistent]
		[DefaultValue(false)]
		public bool RollbackOnError { get; set; }

		[Category("Common")]
		[Persistent]
		[DefaultValue(false)]
		public bool DropKeys { get; set; }

		[Category("Common")]
		[Persistent]
		[DefaultValue(false)]
		public bool DropCheckConstraints { get; set; }

		[Category("Common")]
		[Persistent]
		[DefaultValue(false)]
		public bool CheckConcurrencyUpdates { get; set; }

		[Category("Common")]
		[Persistent]
		[DefaultValue(false)]
		public bool ReseedIdentityColumns { get; set; }

		[Category("Common")]
		[Persistent]
		[DefaultValue(false)]
		public bool SynchronizeSequences { get; set; }

		[Category("ScriptComments")]
		[Persistent]
		[DefaultValue(false)]
		public bool IncludePrintComments { get; set; }
	}
}

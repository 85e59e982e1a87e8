using System.ComponentModel;
using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The options of a schema synchronization: whether the objects only on the changed side are
	/// dropped.
	/// </summary>
	public abstract class SchemaSynchronizationOptionGroup : DatabaseSynchronizationOptionGroup
	{
		[Category("Common")]
		[Persistent]
		[DefaultValue(true)]
		public bool DropObjectsOnlyInTarget { get; set; }
	}
}

using System.Collections.Generic;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// A synchronization that rebuilds the sequences of the tables it changes.
	/// </summary>
	public interface ISequencesSynchronizationProvider
	{
		List<SequencesSynchronizationObject> SequencesSynchronizationObjects { get; }
	}
}

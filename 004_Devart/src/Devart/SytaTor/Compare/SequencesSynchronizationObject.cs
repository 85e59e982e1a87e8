using System;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// A sequence of a table a data synchronization changes, and whether it is rebuilt after the
	/// rows are (Include).
	/// </summary>
	public class SequencesSynchronizationObject : ICloneable
	{
		public SequencesSynchronizationObject(SequenceInfo sourceSequence)
		{
			SourceSequence = sourceSequence;
			Include = true;
		}

		public SequenceInfo SourceSequence { get; }

		public bool Include { get; set; }

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}

using System;

namespace Devart.SytaTor.Snapshot
{
	/// <summary>
	/// A file read as a snapshot is none (or not one this program wrote).
	/// </summary>
	public class InvalidSnapshotException : Exception
	{
		public InvalidSnapshotException(string path, Exception innerException)
			: base(string.Format(CompareSR.Snapshot_Invalid, path), innerException)
		{
		}
	}
}

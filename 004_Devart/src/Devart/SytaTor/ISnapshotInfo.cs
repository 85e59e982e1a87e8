using System;

namespace Devart.SytaTor
{
	/// <summary>
	/// What a snapshot file says of itself: where it was taken from, the server's version and when.
	/// </summary>
	public interface ISnapshotInfo
	{
		string FileName { get; }

		string SourceDescription { get; }

		string ServerVersion { get; }

		DateTime Created { get; }
	}
}

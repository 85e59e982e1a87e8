using System;

namespace Devart.SytaTor
{
	/// <summary>
	/// Named properties of a server or connection; GetProperty gives null for one not supported.
	/// </summary>
	public interface IPropertyProvider
	{
		object GetProperty(string name);
		bool IsPropertySupported(string name);
	}

	/// <summary>
	/// The server a connection is open to. ServerVersionNumber encodes the version as
	/// major * 10000 + minor * 1000 + patch * 100 (9.2 = 92000, 8.1.5 = 81500);
	/// GetServerVersionNumber encodes a version text ("19.0.0.0") so.
	/// </summary>
	public interface IServerInformation : IPropertyProvider
	{
		Guid Provider { get; }
		string ServerVersion { get; }
		int ServerVersionNumber { get; }
		int GetServerVersionNumber(string version);
	}
}

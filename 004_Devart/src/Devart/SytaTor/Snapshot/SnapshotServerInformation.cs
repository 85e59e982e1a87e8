using System;

namespace Devart.SytaTor.Snapshot
{
	/// <summary>
	/// The server a snapshot was taken from, as far as the snapshot tells: its provider and version
	/// (encoded as the provider's server information encodes versions).
	/// </summary>
	public class SnapshotServerInformation : IServerInformation
	{
		private readonly IServerInformation provider;

		public SnapshotServerInformation(string serverVersion, IServerInformation provider)
		{
			this.provider = provider;
			ServerVersion = serverVersion;
			ServerVersionNumber = provider.GetServerVersionNumber(serverVersion);
		}

		public Guid Provider => provider.Provider;

		public string ServerVersion { get; }

		public int ServerVersionNumber { get; }

		public int GetServerVersionNumber(string version) => provider.GetServerVersionNumber(version);

		public object GetProperty(string name) => null;

		public bool IsPropertySupported(string name) => false;
	}
}

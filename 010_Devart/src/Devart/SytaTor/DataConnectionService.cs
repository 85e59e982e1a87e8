/*
 * Keeps the user's saved connections in memory and in the settings file's Connections section. The
 * constructor reads each Connection element and the Default id. CreateConnection appends a
 * non-temporary connection, makes it the default when there is none, and rewrites the whole
 * section through Save, which also raises Changed. GetDefaultConnection finds a connection by
 * provider and prefers the stored default.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// The user's connections, kept in the settings file's "Connections" section (read when the
	/// service is made, written on each change). A new connection becomes the default when there is
	/// none.
	/// </summary>
	public class DataConnectionService : IDataConnectionService
	{
		private readonly List<IDataConnection> _connections = new List<IDataConnection>();
		/// <summary>
		/// Null until a default is read or a first connection is created.
		/// </summary>
		private IDataConnection _default;

		public DataConnectionService()
		{
			XElement section = SettingsFile.Read("Connections");
			if (section == null)
				return;
			foreach (XElement element in section.Elements("Connection"))
			{
				// Id and Provider use XAttribute's explicit Guid conversion, which throws when the
				// attribute is missing; a missing Name or ConnectionString becomes null instead.
				_connections.Add(new DataConnection(new DataConnectionModel
				{
					Id = (Guid)element.Attribute("Id"),
					Name = (string)element.Attribute("Name"),
					Provider = (Guid)element.Attribute("Provider"),
					ConnectionString = (string)element.Attribute("ConnectionString")
				}));
			}
			// A missing or unmatched Default attribute leaves _default null.
			_default = _connections.Cast<DataConnection>().FirstOrDefault(c => c.Model.Id == (Guid?)section.Attribute("Default"));
		}

		public int Count => _connections.Count;

		public event EventHandler Changed;

		/// <summary>
		/// The default wins only when it has the requested provider; otherwise the first connection
		/// of that provider is returned, or null when there is none.
		/// </summary>
		public IDataConnection GetDefaultConnection(Guid provider) =>
			_default?.Provider == provider ? _default : _connections.FirstOrDefault(c => c.Provider == provider);

		public IDataConnection CreateConnection(DataConnectionModel model, bool temporary)
		{
			var connection = new DataConnection(model);
			// Temporary connections are returned without being listed, saved or made the default.
			if (!temporary)
			{
				_connections.Add(connection);
				if (_default == null)
					_default = connection;
				Save();
			}
			return connection;
		}

		public IDataConnection CreateConnection(DataConnectionModel model, bool temporary, System.Windows.Forms.IWin32Window owner, bool silent) => CreateConnection(model, temporary);

		public IEnumerator<IDataConnection> GetEnumerator() => _connections.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		/// <summary>
		/// Rewrites the whole section from the list, writing null names and connection strings as
		/// empty attributes.
		/// </summary>
		private void Save()
		{
			SettingsFile.Write(new XElement("Connections",
				new XAttribute("Default", (_default as DataConnection)?.Model.Id ?? Guid.Empty),
				_connections.Cast<DataConnection>().Select(c => new XElement("Connection",
					new XAttribute("Id", c.Model.Id), new XAttribute("Name", c.Model.Name ?? ""),
					new XAttribute("Provider", c.Model.Provider), new XAttribute("ConnectionString", c.Model.ConnectionString ?? "")))));
			Changed?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// A connection of the user's; its support comes from its provider's container.
	/// </summary>
	public class DataConnection : IDataConnection
	{
		private IDataConnectionSupport _connectionSupport;

		public DataConnection(DataConnectionModel model)
		{
			Model = model;
		}

		public DataConnectionModel Model { get; }

		public Guid Id => Model.Id;

		public string Name => Model.Name;

		public Guid Provider => Model.Provider;

		/// <summary>
		/// Resolved from the provider's container on first read and kept for later reads.
		/// </summary>
		public IDataConnectionSupport ConnectionSupport =>
			_connectionSupport ?? (_connectionSupport = ServiceManager.GetContainer(Provider).Resolve<IDataConnectionSupport>(this, Model));
	}
}

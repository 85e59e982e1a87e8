using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// The user's connections, kept in SettingsFile (read when the service is made, written on
	/// each change). A new connection becomes the default when there is none.
	/// </summary>
	public class DataConnectionService : IDataConnectionService
	{
		private readonly List<IDataConnection> _connections = new List<IDataConnection>();
		private readonly string _file = SettingsFile;
		private IDataConnection _default;

		public DataConnectionService()
		{
			if (!File.Exists(_file))
				return;
			XElement root = XDocument.Load(_file).Root;
			foreach (XElement element in root.Elements("connection"))
			{
				_connections.Add(new DataConnection(new DataConnectionModel
				{
					Id = (Guid)element.Attribute("id"),
					Name = (string)element.Attribute("name"),
					Provider = (Guid)element.Attribute("provider"),
					ConnectionString = (string)element.Attribute("connectionString")
				}));
			}
			_default = _connections.Cast<DataConnection>().FirstOrDefault(c => c.Model.Id == (Guid?)root.Attribute("default"));
		}

		/// <summary>
		/// The settings file of the services made from now on.
		/// </summary>
		public static string SettingsFile { get; set; } =
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SytaTor", "connections.xml");

		public int Count => _connections.Count;

		public event EventHandler Changed;

		public IDataConnection GetDefaultConnection(Guid provider) =>
			_default?.Provider == provider ? _default : _connections.FirstOrDefault(c => c.Provider == provider);

		public IDataConnection CreateConnection(DataConnectionModel model, bool temporary)
		{
			var connection = new DataConnection(model);
			if (!temporary)
			{
				_connections.Add(connection);
				if (_default == null)
					_default = connection;
				Save();
			}
			return connection;
		}

		public IEnumerator<IDataConnection> GetEnumerator() => _connections.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		private void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(_file));
			new XDocument(new XElement("connections",
				new XAttribute("default", (_default as DataConnection)?.Model.Id ?? Guid.Empty),
				_connections.Cast<DataConnection>().Select(c => new XElement("connection",
					new XAttribute("id", c.Model.Id), new XAttribute("name", c.Model.Name ?? ""),
					new XAttribute("provider", c.Model.Provider), new XAttribute("connectionString", c.Model.ConnectionString ?? ""))))).Save(_file);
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

		public string Name => Model.Name;

		public Guid Provider => Model.Provider;

		public IDataConnectionSupport ConnectionSupport =>
			_connectionSupport ?? (_connectionSupport = ServiceManager.GetContainer(Provider).Resolve<IDataConnectionSupport>(this, Model));
	}
}

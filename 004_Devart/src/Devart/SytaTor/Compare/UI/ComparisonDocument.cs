using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Devart.Shell;
using Devart.Shell.Common.Document;
using Devart.Shell.Common.OptionGroup;
using Devart.SytaTor.Compare.MetadataProviders;

namespace Devart.SytaTor.Compare.UI
{
	/// <summary>
	/// A comparison document (.scomp for schemas, .dcomp for data): the provider's
	/// ComparisonControl of T showing its comparison. A new one asks its comparison (the wizard), one
	/// opened from its file takes the comparison's settings from it: the two sides (a connection and
	/// schema, or a snapshot file), the schema mapping, the options and the synchronization's options;
	/// Save writes them.
	/// </summary>
	public class ComparisonDocument<T> : Document where T : IComparisonObject
	{
		private bool modified;

		public ComparisonDocument(Guid provider, string fileName, string fileFilter, string extension) : base(new DocumentData())
		{
			Provider = provider;
			FileFilter = fileFilter;
			Extension = extension;
			Container = ServiceManager.GetContainer(provider);
			Control = Container.Resolve<ComparisonControl<T>>(Container);
			Control.Document = this;
			if (fileName != null)
			{
				Open(fileName);
			}
			SetFileName(fileName);
			var view = new DocumentView(this, "Comparison", string.Empty, string.Empty, string.Empty, -1);
			view.Control = Control;
			RegisterView(view);
			InitialView = view.Name;
		}

		public Guid Provider { get; }

		public IIocContainer Container { get; }

		public ComparisonControl<T> Control { get; }

		public string FileName { get; private set; }

		/// <summary>
		/// The save dialog's filter of the document's files.
		/// </summary>
		public string FileFilter { get; }

		public string Extension { get; }

		/// <summary>
		/// Whether the comparison's settings changed since the document was opened or saved.
		/// </summary>
		public bool Modified
		{
			get => modified;
			set
			{
				modified = value;
				if (Window != null)
				{
					Window.Caption = Name + (modified ? "*" : string.Empty);
				}
			}
		}

		/// <summary>
		/// Once the document is shown: a new one asks its comparison (false when the user cancels:
		/// the document is then closed) and compares, an opened one compares.
		/// </summary>
		public bool Start()
		{
			if (FileName == null)
			{
				if (!Control.NewComparison())
				{
					ServiceManager.Documents.Close(this);
					return false;
				}
				return true;
			}
			Control.Compare();
			return true;
		}

		/// <summary>
		/// Writes the comparison's settings to the file (null: the one the user chooses; nothing when
		/// the user cancels).
		/// </summary>
		public void Save(string fileName)
		{
			if (fileName == null)
			{
				using (var dialog = new SaveFileDialog { Filter = FileFilter, DefaultExt = Extension, FileName = Name })
				{
					if (dialog.ShowDialog(Control) != DialogResult.OK)
					{
						return;
					}
					fileName = dialog.FileName;
				}
			}
			IStorageComparison comparison = Control.Comparison;
			var root = new XElement("Comparison",
				WriteSide("Source", comparison.SourceProvider),
				WriteSide("Target", comparison.TargetProvider));
			ISchemaMapping mapping = (comparison as ISchemaMappingProvider)?.SchemaMapping;
			if (mapping != null)
			{
				root.Add(new XElement("SchemaMapping",
					new XAttribute("SourceDefault", mapping.MappingData.SourceDefaultSchema ?? string.Empty),
					new XAttribute("TargetDefault", mapping.MappingData.TargetDefaultSchema ?? string.Empty),
					mapping.Items.Select(p => new XElement("Pair", new XAttribute("Source", p.SourceSchema ?? string.Empty),
						new XAttribute("Target", p.TargetSchema ?? string.Empty), new XAttribute("Included", p.Included)))));
			}
			root.Add(WriteOptions("Options", comparison.Options), WriteOptions("SynchronizationOptions", Control.Synchronization.Options));
			new XDocument(root).Save(fileName);
			SetFileName(fileName);
			Modified = false;
			RecentFiles.Add(fileName);
		}

		private void Open(string fileName)
		{
			XElement root = XDocument.Load(fileName).Root;
			IStorageComparison comparison = Control.CreateNewComparison();
			comparison.SourceProvider = ReadSide(root.Element("Source"));
			comparison.TargetProvider = ReadSide(root.Element("Target"));
			ISchemaMapping mapping = (comparison as ISchemaMappingProvider)?.SchemaMapping;
			XElement pairs = root.Element("SchemaMapping");
			if (mapping != null && pairs != null)
			{
				mapping.MappingData.SourceDefaultSchema = NullIfEmpty((string)pairs.Attribute("SourceDefault"));
				mapping.MappingData.TargetDefaultSchema = NullIfEmpty((string)pairs.Attribute("TargetDefault"));
				mapping.MappingData.SchemasMap.Clear();
				foreach (XElement pair in pairs.Elements("Pair"))
				{
					var item = new SchemaMappingObject(NullIfEmpty((string)pair.Attribute("Source")), NullIfEmpty((string)pair.Attribute("Target"))) { Included = (bool)pair.Attribute("Included") };
					if (!mapping.MappingData.SchemasMap.TryGetValue(item.SourceSchema ?? string.Empty, out IList<SchemaMappingObject> list))
					{
						mapping.MappingData.SchemasMap[item.SourceSchema ?? string.Empty] = list = new List<SchemaMappingObject>();
					}
					list.Add(item);
				}
			}
			ReadOptions(root.Element("Options"), comparison.Options);
			Control.Comparison = comparison;
			ReadOptions(root.Element("SynchronizationOptions"), Control.Synchronization.Options);
			RecentFiles.Add(fileName);
		}

		/// <summary>
		/// The values of the option group's options (none for a group of another kind).
		/// </summary>
		private static XElement WriteOptions(string name, IOptionGroup group)
		{
			var element = new XElement(name);
			if (group is OptionGroupBase options)
			{
				element.Add(OptionGroupInfo.FromType(options.GetType()).Options.Select(o => new XElement("Option",
					new XAttribute("Name", o.Id), TypeDescriptor.GetConverter(o.Type).ConvertToInvariantString(options.GetValue(o.Id)) ?? string.Empty)));
			}
			return element;
		}

		private static void ReadOptions(XElement element, IOptionGroup group)
		{
			if (element == null || !(group is OptionGroupBase options))
			{
				return;
			}
			foreach (OptionInfo option in OptionGroupInfo.FromType(options.GetType()).Options)
			{
				XElement value = element.Elements("Option").FirstOrDefault(e => (string)e.Attribute("Name") == option.Id);
				if (value != null)
				{
					options.SetValue(option.Id, TypeDescriptor.GetConverter(option.Type).ConvertFromInvariantString(value.Value));
				}
			}
		}

		/// <summary>
		/// A side: a database (its connection, by id and name, and its schema) or a snapshot file.
		/// </summary>
		private static XElement WriteSide(string name, IMetadataProvider provider)
		{
			var side = new XElement(name);
			if (provider is DatabaseMetadataProvider database)
			{
				DataConnectionModel connection = database.ConnectionSupport.DataConnectionModel;
				side.Add(new XAttribute("Connection", connection.Id),
					new XAttribute("ConnectionName", connection.Name ?? string.Empty), new XAttribute("Schema", database.SchemaName ?? string.Empty));
			}
			else if (provider is SnapshotMetadataProvider snapshot)
			{
				side.Add(new XAttribute("Path", snapshot.SnapshotPath),
					new XAttribute("Schema", snapshot.SchemaName ?? string.Empty));
			}
			return side;
		}

		private IMetadataProvider ReadSide(XElement side)
		{
			string schema = NullIfEmpty((string)side?.Attribute("Schema"));
			if ((string)side?.Attribute("Path") is string path)
			{
				var snapshot = Container.Resolve<SnapshotMetadataProvider>(Container, path);
				snapshot.SchemaName = schema;
				return snapshot;
			}
			if ((string)side?.Attribute("Connection") is string id)
			{
				string name = (string)side.Attribute("ConnectionName");
				IDataConnectionService connections = ServiceManager.GetService<IDataConnectionService>();
				IDataConnection connection = connections.FirstOrDefault(c => c.Id == new Guid(id))
					?? connections.FirstOrDefault(c => c.Name == name && c.Provider == Provider);
				if (connection == null)
				{
					throw new InvalidOperationException(string.Format(CompareSR.ComparisonDocument_NoConnection, name));
				}
				// The arguments go as one array: a string first would be taken for a registration's name.
				var database = Container.Resolve<DatabaseMetadataProvider>(new object[] { schema ?? string.Empty, connection.ConnectionSupport });
				database.SchemaName = schema;
				return database;
			}
			return null;
		}

		private static string NullIfEmpty(string text)
		{
			return string.IsNullOrEmpty(text) ? null : text;
		}

		private void SetFileName(string fileName)
		{
			FileName = fileName;
			string prefix = typeof(T) == typeof(SchemaComparisonObject) ? CompareSR.SchemaComparisonDocumentName : CompareSR.DataComparisonDocumentName;
			Name = Moniker = fileName != null ? Path.GetFileName(fileName) : ServiceManager.Documents.NewDocumentName(prefix, "." + Extension);
			if (Window != null)
			{
				Window.Caption = Name;
			}
		}
	}
}

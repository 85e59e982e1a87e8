using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using Devart.SytaTor.DataGeneration.Options;
using Devart.SytaTor.DataGeneration.Serialization;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// A .dgen document: its version, the connection and schemas, the population options and the
	/// tables with their columns' generators (by Guid) and options. The options are written with
	/// their class's name as xsi:type; reading them needs those classes as extra types.
	/// </summary>
	[XmlRoot("DataGenerationDocument")]
	public class DocSerializeModel
	{
		/// <summary>
		/// The version of the documents this program writes.
		/// </summary>
		public const string DgenVersion = "6.0";

		private static readonly Dictionary<string, XmlSerializer> serializers = new Dictionary<string, XmlSerializer>();

		[XmlAttribute]
		public string Version { get; set; } = DgenVersion;

		public DataConnectionModel Connection { get; set; }

		public List<string> Schemas { get; set; } = new List<string>();

		public DgDataSynchronizationOptions SynchronizationOptions { get; set; }

		[XmlArrayItem("Table")]
		public List<DocTableModel> Tables { get; set; } = new List<DocTableModel>();

		/// <summary>
		/// The document of a data generation: its connection, schemas, options and tables.
		/// </summary>
		public static DocSerializeModel FromDocument(DataConnectionModel connection, string[] schemas, DgDataSynchronizationOptions options, IEnumerable<DgTable> tables)
		{
			return new DocSerializeModel
			{
				Connection = connection,
				Schemas = schemas.ToList(),
				SynchronizationOptions = options,
				Tables = tables.Select(t => new DocTableModel
				{
					Schema = t.Schema,
					Name = t.Name,
					Checked = t.Checked,
					RowsToGenerate = t.RowsToGenerate,
					Columns = t.Columns.Select(c => new DocColumnModel
					{
						Name = c.Name,
						Checked = c.Checked,
						Generator = c.GeneratorGuid,
						GeneratorOptions = c.Options as GeneratorOptions
					}).ToList()
				}).ToList()
			};
		}

		/// <summary>
		/// The document's tables. Their columns carry no type: the database's columns give it, and
		/// the options are given their column again (Assign) when matched with them.
		/// </summary>
		public List<DgTable> ToTables()
		{
			var tables = new List<DgTable>();
			foreach (DocTableModel model in Tables)
			{
				var table = new DgTable(model.Schema, model.Name) { Checked = model.Checked, RowsToGenerate = model.RowsToGenerate };
				table.Columns.AddRange(model.Columns.Select(c => new DgColumn(table, c.Name, null)
				{
					Checked = c.Checked,
					GeneratorGuid = c.Generator,
					Options = c.GeneratorOptions
				}));
				tables.Add(table);
			}
			return tables;
		}

		/// <summary>
		/// Reads a document; the extra types are the classes of its generators' options (those of
		/// its population options are found here).
		/// </summary>
		public static DocSerializeModel Load(XDocument document, Type[] extraTypes)
		{
			Type[] synchronizationTypes = typeof(DgDataSynchronizationOptions).Assembly.GetTypes()
				.Where(t => !t.IsAbstract && typeof(DgDataSynchronizationOptions).IsAssignableFrom(t)).ToArray();
			using (var reader = document.CreateReader())
			{
				return (DocSerializeModel)GetSerializer(extraTypes.Concat(synchronizationTypes)).Deserialize(reader);
			}
		}

		/// <summary>
		/// Writes the document; the classes of its options are the serializer's extra types.
		/// </summary>
		public void Save(TextWriter writer)
		{
			IEnumerable<Type> extraTypes = Tables.SelectMany(t => t.Columns).Where(c => c.GeneratorOptions != null).Select(c => c.GeneratorOptions.GetType())
				.Concat(SynchronizationOptions == null ? Enumerable.Empty<Type>() : new[] { SynchronizationOptions.GetType() });
			GetSerializer(extraTypes).Serialize(writer, this);
		}

		/// <summary>
		/// A serializer of the extra types, made once for each set of them (a serializer with extra
		/// types builds an assembly each time it is made).
		/// </summary>
		private static XmlSerializer GetSerializer(IEnumerable<Type> extraTypes)
		{
			Type[] types = extraTypes.Distinct().OrderBy(t => t.FullName).ToArray();
			string key = string.Join(";", types.Select(t => t.FullName));
			lock (serializers)
			{
				XmlSerializer serializer;
				if (!serializers.TryGetValue(key, out serializer))
				{
					serializer = new XmlSerializer(typeof(DocSerializeModel), types);
					serializers.Add(key, serializer);
				}
				return serializer;
			}
		}
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;
using Devart.SytaTor.DataGeneration.Options;
using Devart.SytaTor.DataGeneration.Oracle.Options;
using Devart.SytaTor.DataGeneration.Serialization;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// A .dgen document: its version, the connection and schemas, the population options and the
	/// tables with their columns' generators (by Guid) and options. The options are written with
	/// their class's name as xsi:type; reading them needs those classes as extra types. A TimeSpan
	/// or DateTimeOffset in an option of type object is written as its SerializedValue.
	/// </summary>
	[XmlRoot("DataGenerationDocument")]
	public class DocSerializeModel
	{
		/// <summary>
		/// The version of the documents this program writes.
		/// </summary>
		public const string DgenVersion = "6.0";

		private static readonly Dictionary<string, XmlSerializer> serializers = new Dictionary<string, XmlSerializer>();

		/// <summary>
		/// The stand-ins of the values XmlSerializer can't write.
		/// </summary>
		private static readonly Type[] serializedValueTypes = { typeof(TimeSpanValue), typeof(DateTimeOffsetValue) };

		/// <summary>
		/// Left out of the document: the interval's bounds, which its days, time and fraction keep
		/// (their setters take a TimeSpan only).
		/// </summary>
		private static readonly (Type Type, string Name)[] ignoredOptions =
		{
			(typeof(DSIntervalGeneratorOptions), nameof(DSIntervalGeneratorOptions.MinValue)),
			(typeof(DSIntervalGeneratorOptions), nameof(DSIntervalGeneratorOptions.MaxValue))
		};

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
				var model = (DocSerializeModel)GetSerializer(extraTypes.Concat(synchronizationTypes)).Deserialize(reader);
				var seen = new HashSet<object>();
				foreach (DocColumnModel column in model.Tables.SelectMany(t => t.Columns))
				{
					ReplaceValues(column.GeneratorOptions, value => (value as SerializedValue)?.GetValue(), null, null, seen);
				}
				return model;
			}
		}

		/// <summary>
		/// Writes the document; the classes of its options are the serializer's extra types.
		/// </summary>
		public void Save(TextWriter writer)
		{
			IEnumerable<Type> extraTypes = Tables.SelectMany(t => t.Columns).Where(c => c.GeneratorOptions != null).Select(c => c.GeneratorOptions.GetType())
				.Concat(SynchronizationOptions == null ? Enumerable.Empty<Type>() : new[] { SynchronizationOptions.GetType() });
			var restore = new List<Action>();
			var valueTypes = new HashSet<Type>();
			try
			{
				var seen = new HashSet<object>();
				foreach (DocColumnModel column in Tables.SelectMany(t => t.Columns))
				{
					ReplaceValues(column.GeneratorOptions, SerializedValue.Create, restore, valueTypes, seen);
				}
				GetSerializer(extraTypes.Concat(valueTypes)).Serialize(writer, this);
			}
			finally
			{
				restore.ForEach(r => r());
			}
		}

		/// <summary>
		/// Puts replace(value) in the place of each value of an option of type object (in the
		/// options' items and lists too) that replace gives one for; restore is told how to put the
		/// values back, types the classes of the other values (which the serializer must know).
		/// </summary>
		private static void ReplaceValues(object item, Func<object, object> replace, List<Action> restore, HashSet<Type> types, HashSet<object> seen)
		{
			if (item == null || !seen.Add(item))
			{
				return;
			}
			if (item is IList list)
			{
				for (int i = 0; i < list.Count; i++)
				{
					object value = list[i];
					object replacement = list is IList<object> ? replace(value) : null;
					if (replacement != null)
					{
						int index = i;
						list[index] = replacement;
						restore?.Add(() => list[index] = value);
					}
					else
					{
						ReplaceValues(value, replace, restore, types, seen);
					}
				}
				return;
			}
			if (item.GetType().Namespace?.StartsWith(typeof(DocSerializeModel).Namespace, StringComparison.Ordinal) != true)
			{
				return;
			}
			foreach (PropertyInfo property in item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (!property.CanRead || !property.CanWrite && !typeof(IList).IsAssignableFrom(property.PropertyType) || property.GetIndexParameters().Length > 0
					|| property.IsDefined(typeof(XmlIgnoreAttribute), true) || ignoredOptions.Contains((property.DeclaringType, property.Name)))
				{
					continue;
				}
				object value = property.GetValue(item);
				object replacement = property.PropertyType == typeof(object) ? replace(value) : null;
				if (replacement != null)
				{
					property.SetValue(item, replacement);
					restore?.Add(() => property.SetValue(item, value));
				}
				else
				{
					if (property.PropertyType == typeof(object) && value != null && value.GetType().IsClass && !(value is string) && !(value is IEnumerable))
					{
						types?.Add(value.GetType());
					}
					ReplaceValues(value, replace, restore, types, seen);
				}
			}
		}

		/// <summary>
		/// A serializer of the extra types, made once for each set of them (a serializer with extra
		/// types builds an assembly each time it is made).
		/// </summary>
		private static XmlSerializer GetSerializer(IEnumerable<Type> extraTypes)
		{
			Type[] types = extraTypes.Concat(serializedValueTypes).Distinct().OrderBy(t => t.FullName).ToArray();
			string key = string.Join(";", types.Select(t => t.FullName));
			lock (serializers)
			{
				XmlSerializer serializer;
				if (!serializers.TryGetValue(key, out serializer))
				{
					var overrides = new XmlAttributeOverrides();
					foreach ((Type type, string name) in ignoredOptions)
					{
						overrides.Add(type, name, new XmlAttributes { XmlIgnore = true });
					}
					serializer = new XmlSerializer(typeof(DocSerializeModel), overrides, types, null, null);
					serializers.Add(key, serializer);
				}
				return serializer;
			}
		}
	}
}

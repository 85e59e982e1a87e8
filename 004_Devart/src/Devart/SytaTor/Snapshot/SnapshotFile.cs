/*
 * Writes and reads the snapshot format. Save builds one XML tree from the properties and writes
 * it, gzipped or not; Load detects compression itself, parses the tree and rebuilds the objects. A
 * column's type travels only as its name, so Load needs createDataType to turn names back into
 * types. Values that Save writes as empty strings come back empty, not null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Devart.SytaTor.Compare;
using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor.Snapshot
{
	/// <summary>
	/// A snapshot file: XML (gzipped when compressed) of where it was taken from, the server's
	/// version, when, and the objects read (ComparedObject: owner, name, type, DDL, columns, key).
	/// A column's type is kept by its name (DbColumn.DataType is the reader's to make again).
	/// </summary>
	public class SnapshotFile
	{
		/// <summary>
		/// The root element's name; Load rejects any document whose root differs.
		/// </summary>
		private const string RootName = "Snapshot";

		public string SourceDescription { get; set; }

		public string ServerVersion { get; set; }

		public DateTime Created { get; set; }

		public List<ComparedObject> Objects { get; set; } = new List<ComparedObject>();

		public void Save(string path, bool compress)
		{
			// A null Owner, Ddl, source, server version or type name is written as empty text,
			// while a null Default adds no attribute at all because XElement skips null content,
			// so only Default reads back as null. Name must not be null, since XAttribute refuses
			// a null value.
			var root = new XElement(RootName,
				new XAttribute("Source", SourceDescription ?? string.Empty),
				new XAttribute("ServerVersion", ServerVersion ?? string.Empty),
				new XAttribute("Created", Created.ToString("o", CultureInfo.InvariantCulture)),
				Objects.Select(o => new XElement("Object",
					new XAttribute("Owner", o.Owner ?? string.Empty),
					new XAttribute("Name", o.Name),
					new XAttribute("Type", o.ObjectType),
					new XElement("Ddl", o.Ddl ?? string.Empty),
					o.Columns.Select(c => new XElement("Column",
						new XAttribute("Name", c.Name),
						new XAttribute("DataType", c.DataType?.Name ?? string.Empty),
						new XAttribute("TypeText", c.TypeText ?? string.Empty),
						new XAttribute("Length", c.Length),
						new XAttribute("Precision", c.Precision),
						new XAttribute("Scale", c.Scale),
						new XAttribute("Nullable", c.Nullable),
						c.DefaultValue == null ? null : new XAttribute("Default", c.DefaultValue))),
					o.KeyColumns.Select(k => new XElement("Key", new XAttribute("Column", k))))));
			// File.Create replaces an existing file; the inner using closes the gzip stream first,
			// so its end is written before the file closes.
			using (Stream file = File.Create(path))
			using (Stream stream = compress ? new GZipStream(file, CompressionMode.Compress) : file)
			{
				new XDocument(root).Save(stream);
			}
		}

		/// <summary>
		/// The snapshot of the file (compressed or not), its columns' types made by createDataType
		/// of their names; InvalidSnapshotException when it is none.
		/// </summary>
		public static SnapshotFile Load(string path, Func<string, IDbDataType> createDataType)
		{
			XElement root;
			try
			{
				using (Stream file = File.OpenRead(path))
				{
					// Every gzip stream begins with the byte 0x1F, so one byte picks the reader;
					// the position goes back to 0 so that neither reader misses that byte. An
					// empty file reads -1, is taken as plain XML and fails to parse.
					bool compressed = file.ReadByte() == 0x1F;
					file.Position = 0;
					using (Stream stream = compressed ? new GZipStream(file, CompressionMode.Decompress) : file)
					{
						root = XDocument.Load(stream).Root;
					}
				}
			}
			catch (Exception e) when (e is XmlException || e is InvalidDataException || e is IOException || e is UnauthorizedAccessException)
			{
				// Read and parse failures become InvalidSnapshotException with the cause kept; any
				// other exception passes through unchanged.
				throw new InvalidSnapshotException(path, e);
			}
			if (root == null || root.Name != RootName)
			{
				throw new InvalidSnapshotException(path, null);
			}
			// Created is parsed with RoundtripKind, so the Kind written by the "o" format comes
			// back as well.
			return new SnapshotFile
			{
				SourceDescription = (string)root.Attribute("Source"),
				ServerVersion = (string)root.Attribute("ServerVersion"),
				Created = DateTime.Parse((string)root.Attribute("Created"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind),
				Objects = root.Elements("Object").Select(o => new ComparedObject
				{
					Owner = (string)o.Attribute("Owner"),
					Name = (string)o.Attribute("Name"),
					ObjectType = (string)o.Attribute("Type"),
					Ddl = (string)o.Element("Ddl"),
					Columns = o.Elements("Column").Select(c => new DbColumn
					{
						Name = (string)c.Attribute("Name"),
						DataType = createDataType((string)c.Attribute("DataType")),
						TypeText = (string)c.Attribute("TypeText"),
						Length = (int)c.Attribute("Length"),
						Precision = (int)c.Attribute("Precision"),
						Scale = (int)c.Attribute("Scale"),
						Nullable = (bool)c.Attribute("Nullable"),
						DefaultValue = (string)c.Attribute("Default")
					}).ToList(),
					KeyColumns = o.Elements("Key").Select(k => (string)k.Attribute("Column")).ToList()
				}).ToList()
			};
		}
	}
}

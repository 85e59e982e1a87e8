/*
 * Serializes one table of a .dgen document through XmlSerializer: four attributes, then its
 * columns.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Devart.SytaTor.DataGeneration.Serialization
{
	/// <summary>
	/// A table of a .dgen document.
	/// </summary>
	public class DocTableModel
	{
		[XmlAttribute]
		public string Schema { get; set; }

		[XmlAttribute]
		public string Name { get; set; }

		[XmlAttribute]
		public bool Checked { get; set; }

		[XmlAttribute]
		public int RowsToGenerate { get; set; }

		/// <summary>
		/// Each column is written as its own Column element directly inside the table, with no
		/// wrapping list element, and the initializer keeps the list non-null when a table has
		/// none.
		/// </summary>
		[XmlElement("Column")]
		public List<DocColumnModel> Columns { get; set; } = new List<DocColumnModel>();
	}
}

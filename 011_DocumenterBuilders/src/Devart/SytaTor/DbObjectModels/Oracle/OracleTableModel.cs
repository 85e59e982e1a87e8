/*
 * Extends the Oracle base table with nested-table and XMLType storage, backup, flashback archive,
 * result cache and attribute clustering details.
 */
namespace Devart.SytaTor.DbObjectModels.Oracle
{
	public class OracleTableModel : OracleBaseTableModel
	{
		public OracleTableModel(ObjectModelName name, ILocation location)
			: base(name, location)
		{
		}

		public string NestedTableName { get; set; }

		public bool IsXmlTypeTable { get; set; }

		public string ElementName { get; set; }

		public string StorageType { get; set; }

		public bool IsBackedUp { get; set; }

		public string FlashbackArchiveName { get; set; }

		public string ResultCache { get; set; }

		public bool IsAttributeClustered { get; set; }

		/// <summary>
		/// Always present, even when IsAttributeClustered is false, so callers can fill it without
		/// a null check.
		/// </summary>
		public OracleAttributeClusteredClause AttributeClusteredClause { get; } = new OracleAttributeClusteredClause();
	}
}

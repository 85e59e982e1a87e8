/*
 * Extends the generic index with Oracle storage and kind settings: bitmap, reverse, partitioning,
 * compression, physical options, and domain index type and parameters. It also links to the unique
 * key the index serves. That link goes through the base class's SetReference and is the
 * counterpart of OracleUniqueKeyModel.RelatedIndex.
 */
namespace Devart.SytaTor.DbObjectModels.Oracle
{
	public class OracleIndexModel : IndexModel
	{
		/// <summary>
		/// Set only through RelatedKey's setter.
		/// </summary>
		private IDbObjectReference relatedKey;

		public OracleIndexModel(ObjectModelName name, ILocation location)
			: base(name, location)
		{
		}

		/// <summary>
		/// The unique key (of the same name) that the index serves.
		/// </summary>
		public IDbObjectReference RelatedKey
		{
			get
			{
				return relatedKey;
			}
			set
			{
				SetReference(ref relatedKey, value);
			}
		}

		public bool IsBitmap { get; set; }

		public bool IsReverse { get; set; }

		public bool IsUnsorted { get; set; }

		public bool IsGenerated { get; set; }

		/// <summary>
		/// Nullable, so an unset value stays distinct from false.
		/// </summary>
		public bool? IsVisible { get; set; }

		public string TablespaceName { get; set; }

		public string Logging { get; set; }

		public string Degree { get; set; }

		public string Instances { get; set; }

		public bool IsPartitioned { get; set; }

		public string Status { get; set; }

		public string CompressionState { get; set; }

		public int? Compress { get; set; }

		public PhysicalOptions PhysicalOptions { get; set; }

		public string IndexTypeOwner { get; set; }

		public string IndexTypeName { get; set; }

		public string Parameters { get; set; }

		public bool IsJsonSearch { get; set; }
	}
}

/*
 * Adds Oracle-only column details to the generic column model: data type owner, identity, virtual
 * and hidden settings, nested table and XML storage, and in-memory options. Most are plain
 * settable properties. The sequence default goes through the base class's SetReference rather than
 * a direct field write.
 */
namespace Devart.SytaTor.DbObjectModels.Oracle
{
	public class OracleColumnModel : ColumnModel
	{
		/// <summary>
		/// Written only through SequenceAsDefaultValue's setter, which passes it to SetReference.
		/// </summary>
		private IDbObjectReference sequenceAsDefaultValue;

		public OracleColumnModel(ObjectModelName name, ILocation location)
			: base(name, location)
		{
		}

		public string DataTypeOwner { get; set; }

		public string CharUsed { get; set; }

		public bool IsReference { get; set; }

		public bool? IsDefaultOnNulls { get; set; }

		/// <summary>
		/// The sequence whose NEXTVAL or CURRVAL is the column's default, or null.
		/// </summary>
		public IDbObjectReference SequenceAsDefaultValue
		{
			get
			{
				return sequenceAsDefaultValue;
			}
			set
			{
				SetReference(ref sequenceAsDefaultValue, value);
			}
		}

		/// <summary>
		/// Created along with the column and never replaced, so callers fill it in place.
		/// </summary>
		public InMemoryObjectOptions InMemoryObjectOptions { get; } = new InMemoryObjectOptions();

		public bool IsVirtual { get; set; }

		public string ComputeExpression { get; set; }

		public bool IsHidden { get; set; }

		public OracleIdentityOptions IdentityOptions { get; set; }

		public bool IsNestedTable { get; set; }

		public string NestedTableName { get; set; }

		public string NestedTableStorageSpec { get; set; }

		public string NestedTableReturnAs { get; set; }

		public string XmlSchema { get; set; }

		public string ElementName { get; set; }

		public string StorageType { get; set; }

		public bool IsPrimary { get; set; }
	}
}

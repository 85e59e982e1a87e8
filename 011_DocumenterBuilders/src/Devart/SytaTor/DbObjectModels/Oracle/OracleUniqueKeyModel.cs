/*
 * Extends the generic unique key with Oracle constraint state and a reference to the index that
 * enforces it, the counterpart of OracleIndexModel.RelatedKey.
 */
using System;

namespace Devart.SytaTor.DbObjectModels.Oracle
{
	public class OracleUniqueKeyModel : UniqueKeyModel
	{
		/// <summary>
		/// Set only through RelatedIndex's setter, which passes it to the base class's
		/// SetReference.
		/// </summary>
		private IDbObjectReference relatedIndex;

		public OracleUniqueKeyModel(ObjectModelName name, ILocation location)
			: base(name, location)
		{
		}

		/// <summary>
		/// The index that enforces the key.
		/// </summary>
		public IDbObjectReference RelatedIndex
		{
			get
			{
				return relatedIndex;
			}
			set
			{
				SetReference(ref relatedIndex, value);
			}
		}

		public bool IsEnabled { get; set; }

		public bool IsValidate { get; set; }

		public bool IsRely { get; set; }

		public string Deferrable { get; set; }

		public string Deferred { get; set; }

		public bool IsBad { get; set; }

		public string Generated { get; set; }

		public DateTime Modified { get; set; }
	}
}

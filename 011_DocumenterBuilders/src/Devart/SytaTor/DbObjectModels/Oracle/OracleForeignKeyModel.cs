/*
 * Extends the generic foreign key with Oracle's delete rule and the name of the constraint it
 * references. It also carries the same constraint state flags, deferral texts and modification
 * time as the Oracle check and unique key models.
 */
using System;

namespace Devart.SytaTor.DbObjectModels.Oracle
{
	public class OracleForeignKeyModel : ForeignKeyModel
	{
		public OracleForeignKeyModel(ObjectModelName name, ILocation location)
			: base(name, location)
		{
		}

		public string DeleteRule { get; set; }

		public string ReferencedConstraintName { get; set; }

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

/*
 * An Oracle sequence. Generic sequence settings live in SequenceBaseInfo, which is created once
 * with the model, beside Oracle-only session and keep-values flags, status and dates.
 */
using System;

namespace Devart.SytaTor.DbObjectModels.Oracle
{
	public class OracleSequenceModel : DbObjectModel
	{
		public OracleSequenceModel(ObjectModelName name, ILocation location)
			: base(name, location, DbObjectType.Sequence)
		{
		}

		public SequenceInfo SequenceBaseInfo { get; } = new SequenceInfo();

		public bool IsSession { get; set; }

		public bool IsKeepValues { get; set; }

		public string Status { get; set; }

		public DateTime CreateDate { get; set; }

		public DateTime ModifyDate { get; set; }
	}
}

using System;

namespace Devart.SytaTor.DbObjectModels.Oracle
{
	public class OracleSynonymModel : DbObjectModel
	{
		private IDbObjectReference baseObject;

		public OracleSynonymModel(ObjectModelName name, ILocation location)
			: base(name, location, DbObjectType.Synonym)
		{
		}

		/// <summary>
		/// The object the synonym stands for; its parent is the object's schema.
		/// </summary>
		public IDbObjectReference BaseObject
		{
			get
			{
				return baseObject;
			}
			set
			{
				SetReference(ref baseObject, value);
			}
		}

		public string DbLink { get; set; }

		public string Status { get; set; }

		public DateTime CreateDate { get; set; }

		public DateTime ModifyDate { get; set; }
	}
}

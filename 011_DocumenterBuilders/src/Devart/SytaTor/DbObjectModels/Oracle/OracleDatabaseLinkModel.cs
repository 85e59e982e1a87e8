/*
 * A database link object with its connect-to value, service name and creation date, registered as
 * DbObjectType.DatabaseLink.
 */
using System;

namespace Devart.SytaTor.DbObjectModels.Oracle
{
	public class OracleDatabaseLinkModel : DbObjectModel
	{
		public OracleDatabaseLinkModel(ObjectModelName name, ILocation location)
			: base(name, location, DbObjectType.DatabaseLink)
		{
		}

		public string ConnectTo { get; set; }

		public string ServiceName { get; set; }

		public DateTime CreateDate { get; set; }
	}
}

using System.Collections.Generic;
using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// What a script of objects is written from: the objects, the database they go to (null: their
	/// own), the options, and the grants of the source's users and roles on them.
	/// </summary>
	public interface IComparisonServiceParameters
	{
		IList<IDbObject> Objects { get; }

		DbDatabase TargetDatabase { get; }

		ISchemaComparisonOptions Options { get; }

		/// <summary>
		/// The users and roles whose object privileges on the objects are scripted; null for none.
		/// </summary>
		IList<DbPrincipal> SourceSecurity { get; set; }
	}
}

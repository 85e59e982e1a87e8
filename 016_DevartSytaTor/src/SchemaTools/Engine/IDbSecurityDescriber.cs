using System.Collections.Generic;
using Devart.SytaTor.Data;
using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor
{
	/// <summary>
	/// Reads who is granted what on a database's objects (resolved with the container and the
	/// connection).
	/// </summary>
	public interface IDbSecurityDescriber
	{
		/// <summary>
		/// The users and roles granted privileges on the database's objects, their grants read;
		/// command is the export's.
		/// </summary>
		IList<DbPrincipal> Describe(string database, IDbCommandExtension command);
	}
}

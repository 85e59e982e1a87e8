using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor.DbObjectModels.Oracle
{
	/// <summary>
	/// A package: its body, when it has one, and its routines.
	/// </summary>
	public class OraclePackageModel : OracleSourceObjectModel
	{
		public OraclePackageModel(ObjectModelName name, ILocation location)
			: base(name, location, DbObjectType.Package)
		{
		}

		public OraclePackageBodyModel Body { get; set; }

		/// <summary>
		/// The references to the package's procedures and functions (each bound to its routine's
		/// model), in the order they were added.
		/// </summary>
		public IEnumerable<IDbObjectReference> ProcAndFunc
		{
			get
			{
				return References.Where(r => r.ObjectType == DbObjectType.Procedure || r.ObjectType == DbObjectType.Function).ToList();
			}
		}
	}
}

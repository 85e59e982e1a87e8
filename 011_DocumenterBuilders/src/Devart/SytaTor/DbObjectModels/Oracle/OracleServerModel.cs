/*
 * The Oracle server model, built from a location only and given no name.
 */
namespace Devart.SytaTor.DbObjectModels.Oracle
{
	public class OracleServerModel : ServerModel
	{
		public OracleServerModel(ILocation location)
			: base(location)
		{
		}
	}
}

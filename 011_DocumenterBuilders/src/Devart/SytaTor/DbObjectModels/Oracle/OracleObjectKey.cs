namespace Devart.SytaTor.DbObjectModels.Oracle
{
	/// <summary>
	/// The keys of the Oracle models' further properties (IDbObjectModel.Properties).
	/// </summary>
	public static class OracleObjectKey
	{
		public const string IsWrapped = "IsWrapped";
	}
}

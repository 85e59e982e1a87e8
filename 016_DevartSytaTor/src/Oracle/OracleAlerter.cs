namespace Devart.SytaTor.Oracle
{
	/// <summary>
	/// The provider's alerter on a connection of the program: ConnectionSupport is the connection
	/// that its Connection is locked from.
	/// </summary>
	internal class OracleAlerter : Devart.Data.Oracle.OracleAlerter
	{
		public IDataConnectionSupport ConnectionSupport { get; set; }
	}
}

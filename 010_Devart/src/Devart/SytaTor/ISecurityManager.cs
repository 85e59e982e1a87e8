namespace Devart.SytaTor
{
	public interface ISecurityManager
	{
		/// <summary>
		/// The connection's security object (an ISecurityObject), one for each connection.
		/// </summary>
		object GetSecurityObject(IDataConnectionSupport connectionSupport);
	}
}

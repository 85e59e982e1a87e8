namespace Devart.SytaTor
{
	/// <summary>
	/// Where models are read from: the connection of their server.
	/// </summary>
	public interface ILocation
	{
		IDataConnectionSupport FindConnectionSupport();
	}
}

namespace Devart.SytaTor
{
	/// <summary>
	/// The Database Explorer: CurrentConnection is the connection of the selected node.
	/// </summary>
	public interface IExplorerService
	{
		IDataConnection CurrentConnection { get; }
	}
}

namespace Devart.SytaTor
{
	/// <summary>
	/// The categories (environments) of the connections.
	/// </summary>
	public interface ICategoryService
	{
	}
}

namespace Devart.SytaTor
{
	/// <summary>
	/// An object with children that DbObjectManager.CreateChildren reads: a schema, a folder of
	/// objects.
	/// </summary>
	public interface IContainerObject
	{
	}
}

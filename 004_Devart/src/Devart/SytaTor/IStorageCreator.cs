namespace Devart.SytaTor
{
	/// <summary>
	/// Writes a store (a snapshot file) of what a describer read.
	/// </summary>
	public interface IStorageCreator
	{
		void Create();
	}
}

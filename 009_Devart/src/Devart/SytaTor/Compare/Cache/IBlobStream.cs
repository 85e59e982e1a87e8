namespace Devart.SytaTor.Compare.Cache
{
	/// <summary>
	/// A large binary value kept as a stream rather than as bytes: written to its column as it
	/// stands, never cut to a length.
	/// </summary>
	public interface IBlobStream
	{
	}
}

namespace Devart.SytaTor
{
	/// <summary>
	/// The identifier of the object a reference names, as the object's model has it.
	/// </summary>
	public interface IDbObjectUIDGenerator
	{
		string Generate(IDbObjectReference reference);
	}
}

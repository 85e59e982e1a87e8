namespace Devart.SytaTor.Copilot.Metadata
{
	/// <summary>
	/// The object type a tool's argument names.
	/// </summary>
	public interface IDbObjectTypeConverter
	{
		DbObjectType FromString(string name);
	}
}

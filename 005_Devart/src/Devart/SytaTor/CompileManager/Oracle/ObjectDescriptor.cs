namespace Devart.SytaTor.CompileManager.Oracle
{
	/// <summary>
	/// Describes the database object behind a compile object row.
	/// </summary>
	internal class ObjectDescriptor
	{
	}
}

namespace Devart.SytaTor.Security
{
	/// <summary>
	/// What the security manager's right side shows: nothing, one object's editor, or a folder's
	/// summary.
	/// </summary>
	public enum DbSecurityManagerModes
	{
		None,
		SingleEditing,
		ViewOperations
	}
}

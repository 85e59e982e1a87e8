namespace Devart.SytaTor.Copilot.Oracle
{
	/// <summary>
	/// The assistant's shortcuts in Visual C++ 6's keyboard scheme. The shell keeps no keyboard schemes
	/// (IShortcutManager has no members), so the scheme binds no key.
	/// </summary>
	public static class Vc6Shortcuts
	{
	}
}

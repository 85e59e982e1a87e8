namespace Devart.SytaTor.Copilot.Oracle
{
	/// <summary>
	/// The assistant's shortcuts in Oracle SQL Developer's keyboard scheme. The shell keeps no keyboard schemes
	/// (IShortcutManager has no members), so the scheme binds no key.
	/// </summary>
	public static class OracleSqlDeveloperShortcuts
	{
	}
}

namespace Devart.SytaTor.Security
{
	/// <summary>
	/// The control that sums up a folder of the security manager (all users, roles, ...).
	/// </summary>
	public interface IDbObjectCollectionViewer
	{
		string HelpKeyword { get; }

		void Reload(IDbObjectCollection collection);
	}
}

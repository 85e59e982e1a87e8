namespace Devart.SytaTor.Copilot.Resources
{
	/// <summary>
	/// The words of the assistant's window that depend on the provider.
	/// </summary>
	public interface IUiResources
	{
		/// <summary>
		/// What the provider calls a database.
		/// </summary>
		string Database { get; }
	}
}

namespace Devart.SytaTor.Copilot.History
{
	/// <summary>
	/// What opening the chat history came to.
	/// </summary>
	public enum ChatHistoryStatus
	{
		Opened,

		/// <summary>
		/// The store's file can't be opened (in use, or not a store).
		/// </summary>
		Unavailable
	}
}

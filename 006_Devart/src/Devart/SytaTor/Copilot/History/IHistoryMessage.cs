using Devart.SytaTor.Copilot.Data.Chat;

namespace Devart.SytaTor.Copilot.History
{
	/// <summary>
	/// A message of a chat session as the history keeps it.
	/// </summary>
	public interface IHistoryMessage
	{
		ChatMessageRole Role { get; }

		string Text { get; }
	}
}

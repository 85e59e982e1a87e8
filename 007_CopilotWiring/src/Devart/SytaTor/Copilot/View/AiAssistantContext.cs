namespace Devart.SytaTor.Copilot.View
{
	/// <summary>
	/// The shortcut context of the assistant's window: the keyboard schemes' assistant shortcuts
	/// apply while it has the focus.
	/// </summary>
	public static class AiAssistantContext
	{
		public const string Name = "AiAssistant";
	}
}

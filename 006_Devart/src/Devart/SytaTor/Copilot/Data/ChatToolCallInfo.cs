using Devart.SytaTor.Copilot.History;

namespace Devart.SytaTor.Copilot.Data
{ ///<summary> /// Сведения о вызове инструмента чата. ///</summary>
	public class ChatToolCallInfo
	{
		///<summary>Инструмент чата.</summary>
		private readonly ICopilotChatTool tool;

		///<summary> /// Конструктор класса. ///</summary>
		public ChatToolCallInfo(Devart.SytaTor.Copilot.History.ICopilotChatTool chatTool)
		{
			// A null tool is accepted as is; nothing here checks it.
			tool = chatTool;
		}

		///<summary>Имя инструмента.</summary>
		public string Name
		{
			get
			{
				// Name is null when no tool was given.
				return Tool?.Name;
			}
		}

		///<summary>Инструмент чата.</summary>
		public Devart.SytaTor.Copilot.History.ICopilotChatTool Tool
		{
			get
			{
				return tool;
			}
		}
	}
}

/*
 * Right-docked Copilot tool window, 500 wide, with its caption from CopilotSR. It is built on the
 * container for Constants.OracleProviderId.
 */
using Devart.Shell;

namespace Devart.SytaTor.Copilot.View
{
	[ToolWindow(Id = "24807753-6BA9-4D2C-817C-B960D91B4B30", Name = "CopilotWindowCaption", Resource = typeof(CopilotSR), ImageId = 4700)]
	[ToolWindowLayout(Width = 500, DockingSide = DockingSide.Right)]
	public class OracleCopilotToolWindow : CopilotToolWindow
	{
		public OracleCopilotToolWindow()
			: base(ServiceManager.Container[Constants.OracleProviderId])
		{
		}
	}
}

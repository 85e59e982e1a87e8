using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Devart.Shell;
using Devart.Shell.Controls;

namespace Devart.SytaTor.Controls
{
	/// <summary>
	/// A provider's tool window working on a connection: a tool bar, a standalone bar place under
	/// it (BarDockControl) and the content (PanelContent). Setting ConnectionSupport to another
	/// connection calls SetConnectionSupport, which reloads the window.
	/// </summary>
	public class ConnectableToolWindowControl : ToolWindowControl, IConnectable
	{
		private IDataConnectionSupport connectionSupport;

		public ConnectableToolWindowControl(Guid provider)
		{
			Provider = provider;
			PanelContent = new Panel { Name = "PanelContent", Dock = DockStyle.Fill };
			BarDockControl = new StandaloneBarDockControl { Name = "BarDockControl", Dock = DockStyle.Top };
			ToolBar = new Bar { BarName = "Tools", DockStyle = BarDockStyle.Top };
			Controls.Add(PanelContent);
			Controls.Add(BarDockControl);
			BarManager.Bars.Add(ToolBar);
			BarManager.Form = this;
			Load += (s, e) =>
			{
				InitializeToolbar();
				OnVisualStyleChanged(ServiceManager.VisualStyle);
			};
		}

		public Guid Provider { get; }

		public IDataConnectionSupport ConnectionSupport
		{
			get => connectionSupport;
			set
			{
				if (connectionSupport != value)
				{
					SetConnectionSupport(value, true);
				}
			}
		}

		public string HelpKeyword { get; set; }

		protected BarManager BarManager { get; } = new BarManager();

		protected Bar ToolBar { get; }

		/// <summary>
		/// Where the window's standalone bars are shown, under the tool bar.
		/// </summary>
		protected StandaloneBarDockControl BarDockControl { get; }

		protected Panel PanelContent { get; }

		/// <summary>
		/// Takes the connection (isUserConnection: the user chose it) and reloads the window.
		/// </summary>
		protected virtual void SetConnectionSupport(IDataConnectionSupport value, bool isUserConnection)
		{
			connectionSupport = value;
			Reload();
		}

		/// <summary>
		/// Reads the window's content again for the connection; the base has none.
		/// </summary>
		protected virtual void Reload()
		{
		}

		/// <summary>
		/// Gives the bars' items their images, as the window is loaded.
		/// </summary>
		protected virtual void InitializeToolbar()
		{
			BarManager.Images = ServiceManager.Images.ImageList;
		}

		protected virtual void OnVisualStyleChanged(IVisualStyleService service)
		{
			PanelContent.BackColor = service.GetColor(SkinColors.ControlBackColor);
		}

		protected override void OnHelpRequested(HelpEventArgs hevent)
		{
			if (!string.IsNullOrEmpty(HelpKeyword))
			{
				ServiceManager.Help.ShowHelpFromF1Keyword(HelpKeyword, FindForm());
				hevent.Handled = true;
			}
			base.OnHelpRequested(hevent);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				BarManager.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}

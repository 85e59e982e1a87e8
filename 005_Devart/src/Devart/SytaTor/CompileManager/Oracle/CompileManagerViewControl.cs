/*
 * Hosts a CompileManagerControl that fills the whole tool window and exposes it together with its
 * document view and shortcut context. The window never reports changes or data to save, and XML
 * loading and saving both throw NotSupportedException.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using Devart.Shell;
using Devart.Shell.Controls;

namespace Devart.SytaTor.CompileManager.Oracle
{
	internal class CompileManagerViewControl : ToolWindowControl, IDocumentViewControl, IDisposable
	{
		private readonly CompileManagerControl _vw;

		private readonly IDocumentView _documentView;

		public CompileManagerControl CompileManagerView => _vw;

		public override string ShortcutContext => CompileManagerView.ShortcutContext;

		public IDocumentView DocumentView => _documentView;

		public bool HasDataToSerialize => false;

		/// <summary>
		/// The getter always returns false and the setter ignores its value, so the host never
		/// treats this view as having unsaved edits.
		/// </summary>
		public bool Modified
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		public event EventHandler ModifiedChanged;

		public CompileManagerViewControl(IDocumentView documentView)
		{
			_documentView = documentView;
			CompileManagerControl control = new CompileManagerControl();
			control.Dock = DockStyle.Fill;
			_vw = control;
			base.Controls.Add(CompileManagerView);
		}

		public void LoadFromXml(XmlReader reader)
		{
			throw new NotSupportedException();
		}

		public void SaveToXml(XmlWriter writer, bool force = false)
		{
			throw new NotSupportedException();
		}
	}
}

/*
 * Drop-down editor for choosing compile object types. Its popup hosts a checklist control, and the
 * editor's SelectedTypes stay separate from the popup's checked nodes until a selection is
 * applied. Each time the popup opens, its checks are reset from SelectedTypes. On OK, or when the
 * popup closes by Cancel or ButtonClick mode, the checked types replace SelectedTypes, and
 * ObjectTypesChanged fires only if the set differs. The text is empty, a comma-separated list of
 * captions, or "All types".
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Devart.Shell;
using Wintellect.PowerCollections;

namespace Devart.SytaTor.CompileManager.Oracle
{
	internal class CompileObjectTypesEdit : PopupContainerEdit
	{
		private CompileObjectTypesPopupControl popupControl = new CompileObjectTypesPopupControl();

		public CompileObjectTypesEdit()
		{
			popupControl.Dock = DockStyle.Fill;
			popupControl.OkClicked += OnPopupOk;
			popupControl.CancelClicked += OnPopupCancel;
			popupControl.Padding = new Padding(8, 8, 8, 0);
			base.Properties.PopupControl = new PopupContainerControl();
			base.Properties.PopupFormMinSize = new Size(250, 300);
			base.Properties.PopupControl.Controls.Add(popupControl);
			base.Properties.ShowPopupCloseButton = false;
			base.Properties.NullValuePrompt = Devart.SytaTor.Oracle.OracleCompileManagerSR.SelectObjectTypes;
			base.Properties.NullValuePromptShowForEmptyValue = true;
			UpdateText();
			base.QueryPopUp += OnQueryPopUp;
		}

		[Browsable(true)]
		public event EventHandler ObjectTypesChanged;

		public string[] SelectedTypes
		{
			get
			{
				return popupControl.SelectedTypes;
			}
			set
			{
				popupControl.SelectedTypes = value;
				popupControl.UpdateCheckedNodes();
				UpdateText();
			}
		}

		public string[] CheckedTypes
		{
			get
			{
				return popupControl.CheckedTypes;
			}
		}

		private string[] CheckedTypeCaptions
		{
			get
			{
				return popupControl.CheckedTypeCaptions;
			}
		}

		protected override void OnPopupClosed(PopupCloseMode closeMode)
		{
			base.OnPopupClosed(closeMode);
			if (closeMode == PopupCloseMode.Cancel || closeMode == PopupCloseMode.ButtonClick)
			{
				ApplySelection();
			}
		}

		private void ApplySelection()
		{
			// This compares sets, so order and repeated entries are ignored, and a null selection
			// counts as empty. For example, null versus no checked nodes returns early without
			// raising the event.
			if (Algorithms.EqualSets(SelectedTypes ?? new string[0], CheckedTypes))
			{
				return;
			}
			SelectedTypes = CheckedTypes;
			if (ObjectTypesChanged != null)
			{
				ObjectTypesChanged(this, EventArgs.Empty);
			}
		}

		private void UpdateText()
		{
			if (SelectedTypes == null || SelectedTypes.Count() == 0)
			{
				base.Text = string.Empty;
			}
			else
			{
				// The count comes from SelectedTypes, but the captions come from the popup's
				// checked nodes. For example, with two types checked the text is "A, B". When the
				// count equals CompileObjectTypes.Length the text reads "All types".
				base.Text = ((SelectedTypes.Count() != CompileManagerViewModel.CompileObjectTypes.Length) ? string.Join(", ", CheckedTypeCaptions) : "All types");
			}
			base.ToolTip = string.Join(Environment.NewLine, CheckedTypeCaptions);
		}

		private void OnQueryPopUp(object sender, CancelEventArgs e)
		{
			// Checks are rebuilt from the applied selection on every open, so changes left
			// unapplied in an earlier popup are dropped.
			popupControl.SelectedTypes = SelectedTypes;
			popupControl.UpdateCheckedNodes();
		}

		private void OnPopupCancel(object sender, EventArgs e)
		{
			ClosePopup();
		}

		private void OnPopupOk(object sender, EventArgs e)
		{
			ClosePopup();
			ApplySelection();
		}
	}
}

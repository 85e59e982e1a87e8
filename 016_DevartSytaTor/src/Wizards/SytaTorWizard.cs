using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Wizards;

namespace Devart.SytaTor.Wizards
{
	/// <summary>
	/// A wizard's window: the registered pages shown one at a time with Back, Next and Cancel.
	/// Going forward, a page is shown when CanShowPage allows it; the base allows the pages already
	/// shown in this sequence (ChangeSequence forgets those after the current one) and those whose
	/// step has ShowOnNext (ShowOnBack going back, ShowOnStart for the first), so a wizard whose
	/// other pages are to be shown says so in CanShowPage. On the last page before the work (see
	/// UISequenceSteps; else the page before a LastBlockPage or the last page) Next is the action
	/// button: it runs DoExecuteInternal on the LastBlockPage, then AfterWork, and shows the next
	/// page (the finish page) or closes. IsPageValid is asked, once the page has saved its state, before it is left forward.
	/// </summary>
	public class SytaTorWizard : Form, IWizard
	{
		private readonly List<PageInfo> pages = new List<PageInfo>();
		private readonly List<int> sequence = new List<int>();
		private readonly Label lbCaption = new Label { Name = "lbCaption", Dock = DockStyle.Top, Height = 22, Font = new Font(Control.DefaultFont, FontStyle.Bold) };
		private readonly Label lbDescription = new Label { Name = "lbDescription", Dock = DockStyle.Fill };
		private readonly Panel pnContent = new Panel { Name = "pnContent", Dock = DockStyle.Fill, Padding = new Padding(8) };
		private readonly Button btBack = new Button { Name = "btBack", AutoSize = true };
		private readonly Button btNext = new Button { Name = "btNext", AutoSize = true };
		private readonly Button btCancel = new Button { Name = "btCancel", AutoSize = true };
		private bool pagesRegistered;
		private int current = -1;
		private bool backRequested = true;
		private bool nextRequested = true;
		private bool cancelRequested = true;
		private bool working;
		private bool done;

		/// <summary>
		/// The text of the action button (Next on the last page before the work).
		/// </summary>
		protected string actionText;

		public SytaTorWizard(IIocContainer container)
		{
			Container = container;
			IsModal = true;
			Size = new Size(600, 460);
			MinimumSize = new Size(480, 380);
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
			MinimizeBox = false;
			KeyPreview = true;

			var header = new Panel { Dock = DockStyle.Top, Height = 60, Padding = new Padding(12, 8, 12, 4), BackColor = SystemColors.Window };
			header.Controls.Add(lbDescription);
			header.Controls.Add(lbCaption);
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(8, 6, 8, 6) };
			buttons.Controls.AddRange(new Control[] { btCancel, btNext, btBack });
			Controls.Add(pnContent);
			Controls.Add(new Label { Dock = DockStyle.Top, Height = 2, BorderStyle = BorderStyle.Fixed3D });
			Controls.Add(header);
			Controls.Add(new Label { Dock = DockStyle.Bottom, Height = 2, BorderStyle = BorderStyle.Fixed3D });
			Controls.Add(buttons);
			btBack.Text = GlossaryRes.BackButton;
			btCancel.Text = GlossaryRes.CancelButton;
			btBack.Click += (s, e) => MoveBack();
			btNext.Click += (s, e) => MoveNext();
			btCancel.Click += (s, e) => CancelOrClose();
			AcceptButton = btNext;
		}

		public new IIocContainer Container { get; }

		public virtual IDataConnectionSupport ConnectionSupport { get; set; }

		/// <summary>
		/// Whether Execute shows the wizard as a dialog (and returns when it is closed).
		/// </summary>
		public bool IsModal { get; set; }

		public string Caption
		{
			get => Text;
			set => Text = value;
		}

		/// <summary>
		/// The owner of the wizard's messages.
		/// </summary>
		public IWin32Window Window => this;

		/// <summary>
		/// Set once Abort has run.
		/// </summary>
		public bool Aborted { get; private set; }

		/// <summary>
		/// Shows the first page the wizard allows; without one, runs the work at once.
		/// </summary>
		public void Execute()
		{
			EnsurePagesRegistered();
			int first = FindPage(true);
			if (first >= 0)
			{
				ShowPage(first);
			}
			else
			{
				Shown += (s, e) => RunWork();
			}
			if (IsModal)
			{
				using (this)
				{
					ShowDialog(ServiceManager.MainWindow);
				}
			}
			else
			{
				Show(ServiceManager.MainWindow);
			}
		}

		/// <summary>
		/// Sets the public or non-public property of that name.
		/// </summary>
		public virtual void SetProperty(string propertyName, object value)
		{
			PropertyInfo property = GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (property == null || !property.CanWrite)
			{
				throw new ArgumentException(propertyName, nameof(propertyName));
			}
			property.SetValue(this, value);
		}

		public void SetButtonsState(WizardButtons buttons, bool enabled)
		{
			if ((buttons & WizardButtons.Back) != 0)
			{
				backRequested = enabled;
			}
			if ((buttons & WizardButtons.Next) != 0)
			{
				nextRequested = enabled;
			}
			if ((buttons & WizardButtons.Cancel) != 0)
			{
				cancelRequested = enabled;
			}
			UpdateButtonStates();
		}

		/// <summary>
		/// Stops the work: the base only notes it (Aborted); the work itself watches for it.
		/// </summary>
		public virtual void Abort()
		{
			Aborted = true;
		}

		protected virtual void RegisterPages()
		{
		}

		/// <summary>
		/// The page of that id, once it has been shown (else null).
		/// </summary>
		public WizardPage GetPage(string id)
		{
			return pages.Find(p => p.Id == id)?.Page;
		}

		/// <summary>
		/// Adds a page, after those registered before it; the page type has a constructor taking the
		/// wizard.
		/// </summary>
		protected void RegisterPage(Type pageType, string id, string caption, string description, string helpKeyword)
		{
			pages.Add(new PageInfo { Type = pageType, Id = id, Caption = caption, Description = description, HelpKeyword = helpKeyword });
		}

		protected virtual bool CanShowPage(bool forward, string currentPageId, string id)
		{
			int index = pages.FindIndex(p => p.Id == id);
			if (sequence.Contains(index))
			{
				return true;
			}
			UISequenceSteps step = GetUISequenceStep(id);
			if (currentPageId == null)
			{
				return (step & UISequenceSteps.ShowOnStart) != 0;
			}
			return (step & (forward ? UISequenceSteps.ShowOnNext : UISequenceSteps.ShowOnBack)) != 0;
		}

		protected virtual UISequenceSteps GetUISequenceStep(string id)
		{
			return UISequenceSteps.None;
		}

		protected virtual bool IsPageValid(string id)
		{
			return true;
		}

		/// <summary>
		/// The wizard's work, run on the UI thread once the last page before it is left.
		/// </summary>
		protected virtual void DoExecuteInternal()
		{
		}

		/// <summary>
		/// Runs after the work; successfuly is false when it threw or was aborted.
		/// </summary>
		protected virtual void AfterWork(bool successfuly)
		{
		}

		/// <summary>
		/// Forgets the pages shown after the current one: going on, CanShowPage decides again.
		/// </summary>
		protected void ChangeSequence()
		{
			int position = sequence.IndexOf(current);
			if (position >= 0)
			{
				sequence.RemoveRange(position + 1, sequence.Count - position - 1);
			}
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (working)
			{
				e.Cancel = true;
				Abort();
			}
			base.OnFormClosing(e);
		}

		protected override void OnHelpRequested(HelpEventArgs hevent)
		{
			if (current >= 0 && !string.IsNullOrEmpty(pages[current].HelpKeyword))
			{
				ServiceManager.Help.ShowHelpFromF1Keyword(pages[current].HelpKeyword, this);
				hevent.Handled = true;
			}
			base.OnHelpRequested(hevent);
		}

		private void EnsurePagesRegistered()
		{
			if (!pagesRegistered)
			{
				pagesRegistered = true;
				RegisterPages();
			}
		}

		private string CurrentId => current >= 0 ? pages[current].Id : null;

		/// <summary>
		/// The index of the next page that may be shown that way from the current one, or -1.
		/// </summary>
		private int FindPage(bool forward)
		{
			string currentId = CurrentId;
			for (int i = forward ? current + 1 : current - 1; i >= 0 && i < pages.Count; i += forward ? 1 : -1)
			{
				if (CanShowPage(forward, currentId, pages[i].Id))
				{
					return i;
				}
			}
			return -1;
		}

		private UISequenceSteps GetStep(int index) => index >= 0 ? GetUISequenceStep(pages[index].Id) : UISequenceSteps.None;

		/// <summary>
		/// Whether Next on the current page runs the work.
		/// </summary>
		private bool IsLastInputPage
		{
			get
			{
				if ((GetStep(current) & UISequenceSteps.LastIterationOfBeforeLastBlockPage) != 0)
				{
					return true;
				}
				int next = FindPage(true);
				return next < 0 || (GetStep(next) & UISequenceSteps.LastBlockPage) != 0;
			}
		}

		private void ShowPage(int index)
		{
			PageInfo info = pages[index];
			if (info.Page == null)
			{
				info.Page = (WizardPage)Activator.CreateInstance(info.Type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { this }, null);
				info.Page.Dock = DockStyle.Fill;
				info.Page.Visible = false;
				pnContent.Controls.Add(info.Page);
			}
			if (current >= 0 && current != index)
			{
				pages[current].Page.Visible = false;
			}
			bool reload = sequence.Contains(index);
			if (!reload)
			{
				sequence.Add(index);
			}
			current = index;
			lbCaption.Text = info.Caption;
			lbDescription.Text = info.Description;
			info.Page.Visible = true;
			backRequested = nextRequested = cancelRequested = true;
			info.Page.LoadState(reload);
			UpdateButtonStates();
		}

		private void UpdateButtonStates()
		{
			if (current < 0)
			{
				return;
			}
			if (done)
			{
				btBack.Enabled = btNext.Enabled = false;
				btNext.Visible = false;
				btCancel.Text = GlossaryRes.CloseButton;
				btCancel.Enabled = true;
				return;
			}
			bool lastInput = IsLastInputPage;
			btNext.Text = lastInput ? (string.IsNullOrEmpty(actionText) ? GlossaryRes.FinishButton : actionText) : GlossaryRes.NextButton;
			btBack.Enabled = !working && backRequested && FindPage(false) >= 0;
			btNext.Enabled = !working && nextRequested;
			btCancel.Enabled = cancelRequested;
		}

		private void MoveBack()
		{
			int previous = FindPage(false);
			if (previous >= 0)
			{
				ShowPage(previous);
			}
		}

		private void MoveNext()
		{
			if (working || done || current < 0 || !btNext.Enabled)
			{
				return;
			}
			// The pages hand their values to the wizard in SaveState, which IsPageValid checks.
			pages[current].Page.SaveState();
			if (!IsPageValid(CurrentId))
			{
				return;
			}
			bool lastInput = IsLastInputPage;
			if (lastInput)
			{
				RunWork();
				return;
			}
			int next = FindPage(true);
			if (next >= 0)
			{
				ShowPage(next);
			}
		}

		private void RunWork()
		{
			working = true;
			int progress = FindPage(true);
			if (progress >= 0 && (GetStep(progress) & UISequenceSteps.LastBlockPage) != 0)
			{
				ShowPage(progress);
			}
			UpdateButtonStates();
			bool success = false;
			try
			{
				DoExecuteInternal();
				success = !Aborted;
			}
			catch (OperationCanceledException)
			{
			}
			catch (Exception exception)
			{
				ServiceManager.Messages.ShowError(this, exception);
			}
			finally
			{
				working = false;
			}
			AfterWork(success);
			done = true;
			int finish = FindPage(true);
			if (finish >= 0)
			{
				ShowPage(finish);
			}
			else
			{
				DialogResult = success ? DialogResult.OK : DialogResult.Cancel;
				Close();
			}
		}

		private void CancelOrClose()
		{
			if (working)
			{
				Abort();
				return;
			}
			DialogResult = done ? DialogResult.OK : DialogResult.Cancel;
			Close();
		}

		private class PageInfo
		{
			public Type Type;
			public string Id;
			public string Caption;
			public string Description;
			public string HelpKeyword;
			public WizardPage Page;
		}
	}
}

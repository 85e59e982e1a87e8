/*
 * Hosts the invalid-object compile view as a shell document and serves as its command target,
 * shortcut context and error provider. The constructor builds one "Design" view around a
 * CompileManagerViewControl. It also subscribes to the view's link changes and to the shared
 * Oracle category helper, and Dispose removes the category subscription. When the view reports a
 * new link, OnLinkChanged gives the document the first unused window title for that connection and
 * updates its category and caption. Commands and the shortcut context are forwarded to the view.
 * Errors are added to the shell's error list under this document's Moniker and navigate back
 * through the view model.
 */
using System;
using System.ComponentModel;

using Devart.ComponentModel;
using Devart.Shell;
using Devart.SytaTor.CompileManager;
using Devart.SytaTor.CompileManager.Oracle;
using Devart.Shell.Common.Document;
using Devart.Shell.Core.Interfaces.Services.Command;

using Devart.SytaTor;

namespace Devart.SytaTor.CompileManager.Oracle
{
	internal class CompileManagerDocument : Document, ICommandTarget, IShortcutContextProvider, IErrorProvider
	{
		private CompileManagerViewControl documentViewControl;

		public CompileManagerDocument(string name, IDocumentData data) : base(data)
		{
			// Name and Moniker start as the passed name, and OnLinkChanged later replaces both.
			this.Name = Moniker = name;
			Devart.Shell.ServiceManager.Analytics.TrackFeature("Oracle.InvalidObjectManager");
			DocumentView view = new DocumentView(this, "Design", string.Empty, string.Empty, string.Empty, -1);
			documentViewControl = new CompileManagerViewControl(view);
			documentViewControl.Padding = Devart.Windows.Forms.Paddings.DefaultPadding;
			documentViewControl.CompileManagerView.AddLinkChangedHandler(new Action<object, CompileManagerLink>(OnLinkChanged));
			view.Control = documentViewControl;
			RegisterView(view);
			InitialView = view.Name;

			// The helper instance is shared and static, so this subscription must be removed in
			// Dispose, or the helper keeps a reference to this document.
			CategoryHelper.Instances[Constants.OracleProviderId].Changed += new EventHandler(CategoryHelperOnChanged);
		}

		public override void OnClosing()
		{
			base.OnClosing();
			// Clears the errors that AddError put on the shared error list, so they do not outlive
			// the document.
			ServiceManager.ErrorList.RemoveErrors(this);
		}

		public static string GetWindowName(string connectionName)
		{
			return GetNameStr(FindInvalidObjectsSR.FindInvalidObjectsToolWindow, connectionName);
		}

		private static string GetNameStr(string name, string connectionName)
		{
			// Example: "X" with "db1" gives "X (db1)"; a null or empty connection gives "X" alone,
			// because concatenating null adds nothing.
			return name + (!string.IsNullOrEmpty(connectionName) ? string.Format(" ({0})", connectionName) : null);
		}

		public void SetLinkOrConnection(CompileManagerLink val)
		{
			// The error provider is set before SetLink runs, so it is already in place when the
			// link is applied.
			documentViewControl.CompileManagerView.SetErrorProvider(this);
			documentViewControl.CompileManagerView.SetLink(val);
		}

		protected override void Dispose(bool disposing)
		{
			// Removing a new delegate instance works because delegate equality compares the target
			// and the method.
			CategoryHelper.Instances[Constants.OracleProviderId].Changed -= new EventHandler(CategoryHelperOnChanged);
			base.Dispose(disposing);
		}

		private void CategoryHelperOnChanged(object sender, EventArgs e)
		{
			base.CategoryId = CategoryHelper.GetConnectionCategory(documentViewControl.CompileManagerView.GetViewModel().CurrentLink.DataConnection);
		}

		private void OnLinkChanged(object sender, CompileManagerLink link)
		{
			Argument.VerifyNotNull(link, "link");

			documentViewControl.CompileManagerView.SetErrorProvider(this);
			// This value is used only as a null check; the name itself is read again from the
			// link.
			IDataConnection dataConnection = (link.DataConnection == null) ? null : link.DataConnection.DataConnection;

			// Tries suffixes until a title is free. If "T (db1)" is taken, the next try is "T 1
			// (db1)", then "T 2 (db1)", and so on.
			for (int i = 0; ; i++)
			{
				string docName = GetNameStr(FindInvalidObjectsSR.FindInvalidObjectsToolWindow + (i == 0 ? string.Empty : " " + i), (dataConnection == null) ? string.Empty : link.DataConnection.DataConnection.Name);
				if (ServiceManager.Documents.FindDocument(docName) == null)
				{
					this.Name = docName;
					this.Moniker = docName;
					break;
				}
			}
			CategoryId = CategoryHelper.GetConnectionCategory(link.DataConnection);
			// Window can be null while the document is not yet shown, so the caption is only set
			// when it exists.
			if (this.Window != null)
			{
				this.Window.Caption = this.Name;
			}
		}

		public string ShortcutContext
		{
			get
			{
				return documentViewControl.CompileManagerView.ShortcutContext;
			}
		}

		public CommandStatus UpdateCommand(ICommand command, object arg)
		{
			return documentViewControl.CompileManagerView.UpdateCommand(command, arg);
		}

		public CommandStatus InvokeCommand(ICommand command, object arg)
		{
			return documentViewControl.CompileManagerView.InvokeCommand(command, arg);
		}

		/// <summary>
		/// The errorObject must be a CompileObject or null, because the cast throws for any other type.
		/// </summary>
		public IError AddError(ErrorCategory category, string description, string help, object errorObject)
		{
			// The Moniker is passed as the error's file name.
			var error = new CompileManagerError(this, category, description, Moniker, (CompileObject)errorObject);
			Devart.Shell.ServiceManager.ErrorList.Add(error);

			ISynchronizeInvoke syncInvoke = ServiceManager.SyncInvoke;
			Action showErrorList = () =>
			{
				ServiceManager.ErrorList.Window.Show();
			};
			// Showing the window is marshalled to the sync-invoke thread, and EndInvoke blocks the
			// caller until that has run.
			if (syncInvoke.InvokeRequired)
			{
				IAsyncResult result = syncInvoke.BeginInvoke(showErrorList, null);
				syncInvoke.EndInvoke(result);
			}
			else
			{
				showErrorList();
			}
			return error;
		}

		public void NavigateToError(IError error)
		{
			// The cast assumes the error was created by AddError.
			documentViewControl.CompileManagerView.GetViewModel().NavigateToEditor(((CompileManagerError)error).CompileObject);
		}

		public void OnRemoveError(IError error)
		{
		}

		public bool CanNavigate(IError error)
		{
			return true;
		}
	}
}

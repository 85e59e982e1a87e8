using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell.Common;

namespace Devart.Shell
{
    public interface IErrorListService
    {
        /// <summary>
        /// The panel that lists the errors; Show makes it visible.
        /// </summary>
        IErrorListWindow Window { get; }

        void Add(IError error);

        /// <summary>
        /// Removes the errors that the provider added.
        /// </summary>
        void RemoveErrors(IErrorProvider provider);
    }

    public interface IErrorListWindow
    {
        void Show();
    }

    /// <summary>
    /// The Error List: a list docked at the bottom of the main window, hidden until shown. Double
    /// clicking an error has its provider show where it is.
    /// </summary>
    internal class ErrorListService : IErrorListService, IErrorListWindow
    {
        private ListView list;

        /// <summary>
        /// Made when first asked for: the console has no display for it.
        /// </summary>
        public ListView List
        {
            get
            {
                if (list == null)
                {
                    list = new ListView { Dock = DockStyle.Bottom, Height = 150, View = View.Details, FullRowSelect = true, Visible = false };
                    list.Columns.Add("", 60);
                    list.Columns.Add("Description", 600);
                    list.Columns.Add("File", 200);
                    list.DoubleClick += (s, e) => Navigate();
                }
                return list;
            }
        }

        public IErrorListWindow Window => this;

        public void Show() => Run(() => List.Visible = true);

        public void Add(IError error)
        {
            Error entry = (Error)error;
            Run(() =>
            {
                List.Items.Add(new ListViewItem(new[] { entry.Category.ToString(), entry.Description, entry.Moniker }) { Tag = entry });
            });
        }

        public void RemoveErrors(IErrorProvider provider)
        {
            Run(() =>
            {
                foreach (ListViewItem item in List.Items.Cast<ListViewItem>().Where(i => ((Error)i.Tag).ErrorProvider == provider).ToList())
                {
                    List.Items.Remove(item);
                    provider.OnRemoveError((Error)item.Tag);
                }
            });
        }

        private void Navigate()
        {
            if (List.SelectedItems.Count == 1 && List.SelectedItems[0].Tag is Error error && error.ErrorProvider.CanNavigate(error))
            {
                error.ErrorProvider.NavigateToError(error);
            }
        }

        private void Run(MethodInvoker action)
        {
            if (List.InvokeRequired)
            {
                List.Invoke(action);
            }
            else
            {
                action();
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Devart.Shell;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core;
using Devart.SytaTor.SqlComplete.Core.Common.Settings;
using Devart.SytaTor.SqlComplete.Core.Features;
using Devart.SytaTor.SqlComplete.Core.Features.Common;
using Devart.SytaTor.SqlComplete.Core.Features.Common.Generators;
using Devart.SytaTor.SqlComplete.Core.Features.MemberList;
using Devart.SytaTor.SqlComplete.Core.Features.Navigation;
using Devart.SytaTor.SqlComplete.Core.Features.SmartTag;
using Devart.SytaTor.SqlComplete.EntitySystem;
using Devart.SytaTor.SqlComplete.Workspace;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor
{
	/// <summary>
	/// SQL completion's host of an editor (a text box): Ctrl+Space, a '.' or a name typed after
	/// FROM/JOIN/INTO/UPDATE shows the member list under the caret (filtered as one types;
	/// Up/Down, Enter/Tab or a double click inserts the generated name, Escape closes it); F12 opens
	/// the source of the object the name at the caret means; Ctrl+. expands the smart tag there.
	/// </summary>
	internal class SqlCompleteWindowHostHelper : ISqlCompleteWindowHostHelper
	{
		private static readonly Regex TableSourceWord = new Regex(@"\b(FROM|JOIN|INTO|UPDATE)\s+[A-Za-z_]$", RegexOptions.IgnoreCase);

		private readonly TextBox editor;
		private readonly ISqlCompleteEnvironmentDescriptor environment;
		private readonly SqlCompleteWorkspace workspace;
		private readonly ListBox list = new ListBox { DisplayMember = "Name", Visible = false, IntegralHeight = false, Width = 320, Height = 160, Cursor = Cursors.Default };
		private MemberListViewModelProvider memberList;
		private int prefixStart;
		private bool serverScopeAdded;
		private char typed;

		public SqlCompleteWindowHostHelper(ICodeEditor editor, object form, object environment)
		{
			this.editor = (TextBox)editor;
			this.environment = environment as ISqlCompleteEnvironmentDescriptor ?? (ISqlCompleteEnvironmentDescriptor)form;
			workspace = new SqlCompleteWorkspace(ServiceManager.Container, this.environment);
		}

		/// <summary>
		/// The items the list shows, as filtered by what is typed.
		/// </summary>
		public IList<ICompletionItem> ShownItems => list.Items.Cast<ICompletionItem>().ToList();

		public bool IsListShown => list.Visible;

		public void CreateAdapter(object options)
		{
			editor.Controls.Add(list);
			editor.KeyDown += OnKeyDown;
			editor.KeyPress += OnKeyPress;
			editor.TextChanged += OnTextChanged;
			editor.LostFocus += OnLostFocus;
			list.Click += (s, e) => editor.Focus();
			list.DoubleClick += OnListDoubleClick;
		}

		/// <summary>
		/// Shows the items the context at the caret offers; false when there are none (or the
		/// connection's server can't be read).
		/// </summary>
		public bool ShowMemberList()
		{
			int caret = editor.SelectionStart;
			try
			{
				EntireContext context = GetContext(SqlCompleteFeature.CompletionProposal, caret);
				memberList = (MemberListViewModelProvider)workspace.CreateProvider(ViewModelProviderNames.MemberList, environment);
				memberList.Initialize(context);
			}
			catch (DbException)
			{
				// The connection can't open (or read its dictionary): nothing is offered; running the script reports the error.
				HideList();
				return false;
			}
			prefixStart = caret - memberList.Prefix.Length;
			if (memberList.Items.Count == 0 || prefixStart < 0)
			{
				HideList();
				return false;
			}
			Point place = editor.GetPositionFromCharIndex(Math.Min(prefixStart, Math.Max(editor.TextLength - 1, 0)));
			list.Location = new Point(Math.Max(place.X, 0), place.Y + editor.Font.Height + 2);
			list.Visible = true;
			list.BringToFront();
			return FilterList();
		}

		/// <summary>
		/// Inserts the chosen item's name in place of the typed prefix.
		/// </summary>
		public void Commit(ICompletionItem item)
		{
			CompletionResult result = memberList.Complete(item);
			HideList();
			if (result?.Text == null)
			{
				return;
			}
			int caret = Math.Max(editor.SelectionStart, prefixStart);
			editor.Select(prefixStart, caret - prefixStart);
			editor.SelectedText = result.Text;
			editor.Select(prefixStart + result.CaretOffset, 0);
		}

		/// <summary>
		/// Opens the source of the object that defines the name at the caret in a new SQL
		/// document; false when the name means none or the object has no source.
		/// </summary>
		public bool GoToDefinition()
		{
			int end = editor.SelectionStart;
			while (end < editor.TextLength && IsNameChar(editor.Text[end]))
			{
				end++;
			}
			var navigation = (NavigationViewModelProvider)workspace.CreateProvider(ViewModelProviderNames.Navigation, environment);
			navigation.Initialize(GetContext(SqlCompleteFeature.Navigation, end));
			NavigationPath path = navigation.GetPath();
			string source = path == null ? null : ReadSource(path);
			if (string.IsNullOrEmpty(source))
			{
				return false;
			}
			ServiceManager.GetContainer(environment.FactoryId).Resolve<IOpenDocumentProvider>()
				.OpenSqlDocumentAsync(source, environment.ConnectionSupport.DataConnectionModel, path.Name + ".sql");
			return true;
		}

		/// <summary>
		/// Replaces the text of the smart tag at the caret with its expansion; false when there is
		/// no tag.
		/// </summary>
		public bool ExpandSmartTag()
		{
			EntireContext context = GetContext(SqlCompleteFeature.SmartTag, editor.SelectionStart);
			var smartTag = (SmartTagViewModelProvider)workspace.CreateProvider(ViewModelProviderNames.SmartTag, environment, workspace.Lines);
			smartTag.Initialize(context);
			TextChange change = smartTag.Expand();
			if (change == null)
			{
				return false;
			}
			int start = ToIndex(change.Span.Start);
			editor.Select(start, ToIndex(change.Span.End) - start);
			editor.SelectedText = change.Text.Replace("\r\n", "\n").Replace("\n", "\r\n");
			return true;
		}

		public void Dispose()
		{
			editor.KeyDown -= OnKeyDown;
			editor.KeyPress -= OnKeyPress;
			editor.TextChanged -= OnTextChanged;
			editor.LostFocus -= OnLostFocus;
			editor.Controls.Remove(list);
			list.Dispose();
		}

		private EntireContext GetContext(SqlCompleteFeature feature, int caret)
		{
			IDataConnectionSupport connectionSupport = environment.ConnectionSupport;
			if (!serverScopeAdded && connectionSupport != null)
			{
				if (!connectionSupport.IsOpen)
				{
					connectionSupport.Open();
				}
				SqlCompleteUtils.AddServerScope(connectionSupport, connectionSupport.Database);
				serverScopeAdded = true;
			}
			workspace.Lines.Text = editor.Text;
			return workspace.GetContext(feature, ToPoint(caret), editor.SelectionLength > 0);
		}

		/// <summary>
		/// Keeps the items that start with the text typed since the list opened; closes the list
		/// when none does or the caret left the name.
		/// </summary>
		private bool FilterList()
		{
			int caret = editor.SelectionStart;
			string prefix = caret >= prefixStart ? editor.Text.Substring(prefixStart, caret - prefixStart) : null;
			if (prefix == null || !prefix.All(IsNameChar))
			{
				HideList();
				return false;
			}
			string name = prefix.Trim('"');
			List<ICompletionItem> items = memberList.Items.Where(i => i.Name.StartsWith(name, StringComparison.OrdinalIgnoreCase)).ToList();
			if (items.Count == 0)
			{
				HideList();
				return false;
			}
			list.BeginUpdate();
			list.Items.Clear();
			list.Items.AddRange(items.Cast<object>().ToArray());
			list.SelectedIndex = 0;
			list.EndUpdate();
			return true;
		}

		private void HideList()
		{
			list.Visible = false;
			list.Items.Clear();
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			if (list.Visible)
			{
				switch (e.KeyCode)
				{
					case Keys.Up:
					case Keys.Down:
						int index = list.SelectedIndex + (e.KeyCode == Keys.Up ? -1 : 1);
						list.SelectedIndex = Math.Max(0, Math.Min(list.Items.Count - 1, index));
						e.SuppressKeyPress = true;
						return;
					case Keys.Enter:
					case Keys.Tab:
						Commit((ICompletionItem)list.SelectedItem);
						e.SuppressKeyPress = true;
						return;
					case Keys.Escape:
						HideList();
						e.SuppressKeyPress = true;
						return;
				}
			}
			switch (e.KeyData)
			{
				case SqlCompleteShortcuts.ListMembers:
					ShowMemberList();
					e.SuppressKeyPress = true;
					break;
				case SqlCompleteShortcuts.GoToDefinition:
					GoToDefinition();
					e.SuppressKeyPress = true;
					break;
				case SqlCompleteShortcuts.SmartTag:
					ExpandSmartTag();
					e.SuppressKeyPress = true;
					break;
			}
		}

		private void OnKeyPress(object sender, KeyPressEventArgs e)
		{
			typed = e.KeyChar;
		}

		/// <summary>
		/// After a typed character: the open list follows it; a '.' (a list open or not) or the first
		/// letter of a name after a table-source keyword opens the list.
		/// </summary>
		private void OnTextChanged(object sender, EventArgs e)
		{
			char last = typed;
			typed = '\0';
			if (list.Visible && last != '.')
			{
				FilterList();
				return;
			}
			int caret = editor.SelectionStart;
			if (last == '.' || (char.IsLetter(last) && TableSourceWord.IsMatch(editor.Text.Substring(0, caret))))
			{
				ShowMemberList();
			}
		}

		/// <summary>
		/// Closes the list unless the focus goes to it (a click on it).
		/// </summary>
		private void OnLostFocus(object sender, EventArgs e)
		{
			if (!list.ClientRectangle.Contains(list.PointToClient(Control.MousePosition)))
			{
				HideList();
			}
		}

		private void OnListDoubleClick(object sender, EventArgs e)
		{
			if (list.SelectedItem != null)
			{
				Commit((ICompletionItem)list.SelectedItem);
			}
			editor.Focus();
		}

		/// <summary>
		/// The object's source from the dictionary, made a CREATE OR REPLACE statement.
		/// </summary>
		private string ReadSource(NavigationPath path)
		{
			var source = new StringBuilder();
			string type = Regex.Replace(path.ObjectType ?? string.Empty, "(?<=[a-z])(?=[A-Z])", " ").ToUpperInvariant();
			QueryHelper.ExecuteReader(environment.ConnectionSupport, "SELECT TEXT FROM ALL_SOURCE WHERE OWNER = :owner AND NAME = :name AND TYPE = :type ORDER BY LINE",
				reader =>
				{
					while (reader.Read())
					{
						source.Append(reader.IsDBNull(0) ? string.Empty : reader.GetString(0));
					}
				}, null, ("owner", path.Owner), ("name", path.Name), ("type", type));
			return source.Length == 0 ? null : "CREATE OR REPLACE " + source.ToString().TrimEnd() + Environment.NewLine;
		}

		/// <summary>
		/// X the character in the line, Y the line, of an index of the editor's text.
		/// </summary>
		private Point ToPoint(int index)
		{
			string text = editor.Text;
			int lineStart = index > 0 ? text.LastIndexOf('\n', index - 1) + 1 : 0;
			int line = 0;
			for (int i = 0; i < lineStart; i++)
			{
				if (text[i] == '\n')
				{
					line++;
				}
			}
			return new Point(index - lineStart, line);
		}

		private int ToIndex(Point point)
		{
			string text = editor.Text;
			int index = 0;
			for (int line = 0; line < point.Y && index >= 0; line++)
			{
				index = text.IndexOf('\n', index);
				index = index < 0 ? -1 : index + 1;
			}
			if (index < 0)
			{
				return text.Length;
			}
			int lineEnd = text.IndexOf('\n', index);
			lineEnd = lineEnd < 0 ? text.Length : lineEnd;
			if (lineEnd > index && text[lineEnd - 1] == '\r')
			{
				lineEnd--;
			}
			return Math.Min(index + point.X, lineEnd);
		}

		private static bool IsNameChar(char c)
		{
			return char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '#' || c == '"';
		}
	}
}

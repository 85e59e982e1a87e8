using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Devart.SytaTor.UI.CommandLineSettingsEditor.Models;

namespace Devart.SytaTor.UI.CommandLineSettingsEditor
{
	/// <summary>
	/// The "save as command line" editor of a console command: its attributes, each named and
	/// chosen (those the parameters give a value are), and the command line of the chosen ones,
	/// copied or saved to a file.
	/// </summary>
	public abstract class CmdEditorBuilder
	{
		protected CmdEditorBuilder(IIocContainer container, ConnectableCommandLineParameters parameters)
		{
			Container = container;
			Parameters = parameters;
		}

		public IIocContainer Container { get; }

		public ConnectableCommandLineParameters Parameters { get; }

		/// <summary>
		/// The command, the line's first attribute.
		/// </summary>
		public abstract string MainAttributeName { get; }

		/// <summary>
		/// The attributes' keys in the line's order.
		/// </summary>
		protected abstract IEnumerable<string> AttributeKeys { get; }

		protected abstract ConnectableCommandLineGenerator CreateGenerator();

		protected virtual string GetAttributeName(string attributeKey)
		{
			return attributeKey;
		}

		protected virtual IList<CmdAttributeModel> BuildAttributesModel()
		{
			ConnectableCommandLineGenerator generator = CreateGenerator();
			string program = generator.Generate(new string[0]);
			return AttributeKeys.Select(key => new CmdAttributeModel(key, GetAttributeName(key), generator.Generate(new[] { key }) != program)).ToList();
		}

		/// <summary>
		/// The editor's model: this builder and its attributes.
		/// </summary>
		public CmdEditorModel EditorModel => new CmdEditorModel(this, BuildAttributesModel());

		public string GetCommandLine(IEnumerable<CmdAttributeModel> attributes)
		{
			return CreateGenerator().Generate(new[] { MainAttributeName }.Concat(attributes.Where(a => a.Enabled).Select(a => a.AttributeKey)));
		}

		public void ShowEditor(IWin32Window owner)
		{
			using (var form = new CmdEditorForm(this, BuildAttributesModel()))
			{
				form.ShowDialog(owner);
			}
		}
	}
}

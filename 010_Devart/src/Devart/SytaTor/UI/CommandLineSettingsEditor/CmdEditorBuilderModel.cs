using System.Collections.Generic;
using Devart.Shell;
using Devart.SytaTor.UI.CommandLineSettingsEditor.Models;

namespace Devart.SytaTor.UI.CommandLineSettingsEditor
{
	/// <summary>
	/// What a command line editor edits: the command's parameters, its attributes' keys in the
	/// line's order, whether each attribute is written, and the value editors of those that have one.
	/// </summary>
	public class CmdEditorBuilderModel
	{
		public CmdEditorBuilderModel(IIocContainer container, ConnectableCommandLineParameters parameters)
		{
			Container = container;
			Parameters = parameters;
		}

		public IIocContainer Container { get; }

		public ConnectableCommandLineParameters Parameters { get; }

		public virtual IList<string> AttributeKeys => new List<string>();

		public IDictionary<string, bool> AttributesToEnabledStatus { get; } = new Dictionary<string, bool>();

		public IDictionary<string, CmdAttributeValueModel> AttributeValues { get; } = new Dictionary<string, CmdAttributeValueModel>();
	}
}

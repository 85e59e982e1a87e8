using System.Collections.Generic;
using Devart.SytaTor.UI.CommandLineSettingsEditor.Models;

namespace Devart.SytaTor.UI.CommandLineSettingsEditor
{
	/// <summary>
	/// What the command line editor shows: the builder of a command and its attributes.
	/// </summary>
	public class CmdEditorModel
	{
		public CmdEditorModel(CmdEditorBuilder builder, IList<CmdAttributeModel> attributes)
		{
			Builder = builder;
			Attributes = attributes;
		}

		public CmdEditorBuilder Builder { get; }

		public IList<CmdAttributeModel> Attributes { get; }

		public string CommandLine => Builder.GetCommandLine(Attributes);
	}
}

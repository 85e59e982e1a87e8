using Devart.Shell;
using Devart.SytaTor.UI.CommandLineSettingsEditor;

namespace Devart.SytaTor.Compare.CommandLineSettingsEditor
{
	/// <summary>
	/// The command line editor's model of /snapshot: the provider's SnapshotCmdEditorBuilder over
	/// the snapshot's parameters.
	/// </summary>
	public class SnapshotCmdEditorModel : CmdEditorModel
	{
		public SnapshotCmdEditorModel(IIocContainer container, SnapshotCommandLineParameters parameters)
			: this(container.Resolve<SnapshotCmdEditorBuilder>(container, parameters).EditorModel)
		{
		}

		private SnapshotCmdEditorModel(CmdEditorModel model)
			: base(model.Builder, model.Attributes)
		{
		}
	}
}

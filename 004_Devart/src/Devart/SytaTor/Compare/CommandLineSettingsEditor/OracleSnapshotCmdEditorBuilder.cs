/*
 * Oracle variant of the snapshot command-line settings editor that changes only the "database"
 * attribute's display name, giving it the schema label from CompareRes.
 */
using Devart.SytaTor.Compare.CommandLineSettingsEditor;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.Resources.Oracle;
using Devart.SytaTor.UI.CommandLineSettingsEditor.Interfaces;

using Devart.Shell;

using CompareRes = Devart.SytaTor.CompareRes;

namespace Devart.SytaTor.Compare.CommandLineSettingsEditor
{
	public class OracleSnapshotCmdEditorBuilder : SnapshotCmdEditorBuilder
	{
		/// <summary>
		/// Passes the container and snapshot parameters to the base builder unchanged.
		/// </summary>
		public OracleSnapshotCmdEditorBuilder(IIocContainer container, SnapshotCommandLineParameters parameters)
			: base(container, parameters)
		{
		}
		/// <summary>
		/// Other attribute keys keep the base builder's names.
		/// </summary>
		protected override string GetAttributeName(string attributeKey)
		{
			return attributeKey switch
			{
				"database" => CompareRes.SnapshotCommandLineSettingsEditor_Schema,
				_ => base.GetAttributeName(attributeKey)
			};
		}
	}
}

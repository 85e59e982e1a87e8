/*
 * Supplies the base comparison editor with its ordered option names: the command name picked by
 * comparison type, followed by fixed source, target, schemas and option entries.
 */
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.CommandLineSettingsEditor;
using Devart.SytaTor.Compare.ConsoleMode;
using Devart.Shell;
using System.Collections.Generic;
namespace CompareEditorModels {
  internal class ComparisonOptionsEditor : ComparisonCmdEditorModel {
    public ComparisonOptionsEditor(IIocContainer container, CompareCommandLineParameters parameters) : base(container, parameters) { }
    /// <summary>
    /// Only ComparisonType.Schemas yields "schemacompare" first; every other type gets
    /// "datacompare".
    /// </summary>
    protected override List<string> GetParametersOptionsList(ComparisonType comparisonType) => new List<string>() { comparisonType == ComparisonType.Schemas ? "schemacompare" : "datacompare", "source", "target", "schemas", "compoptions", "syncoptions" };
  }
}

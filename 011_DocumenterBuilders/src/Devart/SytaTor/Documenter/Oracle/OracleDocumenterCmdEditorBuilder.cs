/*
 * Adapts the command-line editor builder for Oracle by showing the schema caption for the
 * "database" attribute, while every other key keeps the base builder's name.
 */
using System.Windows.Forms;
using Devart.SytaTor.Documenter.CommandLineSettingsEditor;
using Devart.SytaTor.Documenter.ConsoleMode;
using Devart.SytaTor.Oracle;
using Devart.Shell;

#nullable disable
namespace Devart.SytaTor.Documenter.Oracle;

public class OracleDocumenterCmdEditorBuilder : DocumenterCmdEditorBuilder {
    public OracleDocumenterCmdEditorBuilder(IIocContainer container, DocumenterCommandLineParameters parameters)
      : base(container, parameters) {
    }

    protected override string GetAttributeName(string attributeKey) {
        // String == is ordinal and case-sensitive, so a key such as "Database" falls through to
        // the base lookup.
        if (attributeKey == "database")
            return OracleDocumenterSR.DocumenterCmdEditor_Schema;
        return base.GetAttributeName(attributeKey);
    }
}

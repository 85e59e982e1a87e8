/*
 * Makes generated execute command lines fit Oracle by writing the database-name parameter under a
 * "schema" attribute. Every other attribute key goes to the base generator.
 */
using System.Text;

using Devart.SytaTor.Oracle;
using Devart.SytaTor.SchemaTools;
using Devart.SytaTor.UI.CommandLineSettingsEditor.Models;
using Devart.Shell;

namespace Devart.SytaTor.SchemaTools.Oracle {
	internal class OracleExecuteCommandLineGenerator : ExecuteCommandLineGenerator {
		public OracleExecuteCommandLineGenerator(IIocContainer container, ExecuteCommandLineParameters parameters) : base(container, parameters) {
		}

		protected override void AppendAttributeText(StringBuilder builder, string attributeKey) {
         // The early return keeps the base generator from also handling the "database" key.
         if (attributeKey == "database") {
            this.AppendFormatedAttributeText(builder, "schema", this.Parameters.DatabaseName, false, false, false);
            return;
         }

         base.AppendAttributeText(builder, attributeKey);
      }

	}
}

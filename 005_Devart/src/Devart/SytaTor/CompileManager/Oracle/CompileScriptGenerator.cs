/*
 * Turns one compile object into an Oracle ALTER ... COMPILE statement, validating the schema and
 * the name through the Oracle provider's name converter first.
 */
using System;
using Devart.SytaTor;
using Devart.Shell;

namespace Devart.SytaTor.CompileManager.Oracle
{
	internal class CompileScriptGenerator
	{
		private const ValidateOptions NameValidateOptions = (ValidateOptions)40;

		private const string CompileFormat = "ALTER {0} {1}.{2} COMPILE{3}";

		public string BuildCompileStatement(CompileObject compileObject)
		{
			ISchemaObjectNameConverter converter = ServiceManager.GetContainer(Constants.OracleProviderId).Resolve<ISchemaObjectNameConverter>(new object[0]);
			string schema = converter.Validate(compileObject.Schema, NameValidateOptions, null);
			string name = converter.Validate(compileObject.Name, NameValidateOptions, null);
			string statement;
			// Triggers, procedures and functions use their own type as the keyword. Packages and
			// types compile either their specification or their body, and the three type kinds
			// compile as a TYPE specification. For example, a PACKAGE BODY with schema HR and name
			// PKG gives ALTER PACKAGE HR.PKG COMPILE BODY, provided validation leaves both names
			// unchanged. Any other type throws InvalidOperationException.
			switch (compileObject.Type)
			{
				case "TRIGGER":
				case "PROCEDURE":
				case "FUNCTION":
					statement = string.Format(CompileFormat, compileObject.Type, schema, name, string.Empty);
					break;
				case "PACKAGE":
					statement = string.Format(CompileFormat, "PACKAGE", schema, name, " SPECIFICATION");
					break;
				case "PACKAGE BODY":
					statement = string.Format(CompileFormat, "PACKAGE", schema, name, " BODY");
					break;
				case "ARRAY TYPE":
				case "TABLE TYPE":
				case "OBJECT TYPE":
					statement = string.Format(CompileFormat, "TYPE", schema, name, " SPECIFICATION");
					break;
				case "TYPE BODY":
					statement = string.Format(CompileFormat, "TYPE", schema, name, " BODY");
					break;
				default:
					throw new InvalidOperationException(compileObject.Type);
			}
			return statement;
		}
	}
}

/*
 * Configures the shared command line editor for the Documenter. It names the main switch, lists
 * the switch keys the editor handles, maps each key to its localized caption, and supplies the
 * generator that turns the Documenter parameters into a command line. The base class calls these
 * overrides. The parameters passed to the constructor must be DocumenterCommandLineParameters,
 * because CreateGenerator casts them.
 */
using System.Collections.Generic;
using Devart.Shell;
using Devart.SytaTor.DataExport.ConsoleMode;
using Devart.SytaTor.Documenter.ConsoleMode;
using Devart.SytaTor.UI.CommandLineSettingsEditor;

namespace Devart.SytaTor.Documenter.CommandLineSettingsEditor
{
	/// <summary>
	/// The command line editor of /document (DocumenterCommandLineGenerator).
	/// </summary>
	public class DocumenterCmdEditorBuilder : CmdEditorBuilder
	{
		public DocumenterCmdEditorBuilder(IIocContainer container, DocumenterCommandLineParameters parameters) : base(container, parameters)
		{
		}

		public override string MainAttributeName => "document";

		protected override IEnumerable<string> AttributeKeys => new[] { "connection", "projfile", "database", "documentformat", "author", "copyright",
			"created", "doclogo", "doctitle", "docdescription", "breadcrumbs", "path", "output" };

		protected override ConnectableCommandLineGenerator CreateGenerator()
		{
			// The cast throws InvalidCastException if the base class holds parameters of another
			// type.
			return new DocumenterCommandLineGenerator(Container, (DocumenterCommandLineParameters)Parameters);
		}

		protected override string GetAttributeName(string attributeKey)
		{
			switch (attributeKey)
			{
				case "connection": return DocumenterSR.Connection;
				case "projfile": return DocumenterSR.ProjectFile;
				case "database": return DocumenterSR.Database;
				case "documentformat": return DocumenterSR.FileFormat;
				case "author": return DocumenterSR.Author;
				case "copyright": return DocumenterSR.Copyright;
				case "created": return DocumenterSR.CreatedDateFormat;
				case "doclogo": return DocumenterSR.Logo;
				case "doctitle": return DocumenterSR.Title;
				case "docdescription": return DocumenterSR.Description;
				case "breadcrumbs": return DocumenterSR.Breadcrumbs;
				case "path": return DocumenterSR.Folder;
				// Any key not matched above gets the file name caption; among AttributeKeys that
				// is only output.
				default: return DocumenterSR.FileName;
			}
		}
	}
}

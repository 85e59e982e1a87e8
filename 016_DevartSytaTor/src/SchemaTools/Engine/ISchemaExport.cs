using System;
using System.IO;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// Writes a schema's script: the DDL of its objects and INSERTs of their rows.
	/// </summary>
	public interface ISchemaExport
	{
		event EventHandler<SchemaExportProgressEventArgs> Progress;

		/// <summary>
		/// An error the export went on after (ErrorHandling Ignore or AlwaysSkip).
		/// </summary>
		event EventHandler<SchemaExportWarningEventArgs> Warning;

		/// <summary>
		/// What an error reading an object, or its rows, ends in: Ignore and AlwaysSkip leave the
		/// object out (Warning tells it), the others stop the export.
		/// </summary>
		ErrorHandlingMode ErrorHandling { get; set; }

		void Export(SchemaExportTemplate template, IDataConnectionSupport connectionSupport, TextWriter writer);

		void Export(SchemaExportTemplate template, IDataConnectionSupport connectionSupport, Stream stream);

		/// <summary>
		/// Stops the export running (on another thread): it ends with OperationCanceledException.
		/// </summary>
		void Cancel();
	}
}

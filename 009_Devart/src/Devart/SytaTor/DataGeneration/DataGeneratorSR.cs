/*
 * Holds the fixed English texts that the data generator shows. They cover wizard pages and
 * buttons, population output choices, option descriptions and validation messages. They also cover
 * the document's commands and toolbar, the option view labels, and the status and warning formats
 * used by DataGenerationControl.
 */
namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// Texts of the data generator: its document, wizards, option views and validation messages.
	/// </summary>
	public static class DataGeneratorSR
	{
		/// <summary>
		/// Captions and descriptions of the wizard pages.
		/// </summary>
		public static string DocWizardConnectionPageCaption => "Connection";
		public static string DocWizardConnectionPageDescription => "Choose the connection and the schemas whose tables are to be filled";
		public static string WizardPageOptionsCaption => "Options";
		public static string DataPopulationOptionsPageDescription => "Choose how the population script is made and run";
		public static string WizardPageOutputCaption => "Output";
		public static string WizardPageOutputDescription => "Choose how the rows are to be inserted";
		public static string PropertiesWizardCaption => "Data Generator Properties";
		public static string DataPopulationWizardCaption => "Data Population Wizard";
		public static string WizardOpenButton => "Open";
		public static string WizardPopulateButton => "Populate";
		/// <summary>
		/// The three ways the population output can go: inserting the rows, opening the script in a
		/// SQL document, or saving the script to a file.
		/// </summary>
		public static string OutputExecute => "Insert the rows into the database";
		public static string OutputOpenInEditor => "Open the population script in a SQL document";
		public static string OutputSaveToFile => "Save the population script to a file";
		public static string OutputFileName => "File name:";
		/// <summary>
		/// A file dialog filter: each description is followed by its pattern, separated by "|".
		/// </summary>
		public static string ScriptFileFilter => "SQL files (*.sql)|*.sql|All files (*.*)|*.*";
		/// <summary>
		/// Validation messages of the generator options. In the precision message, {0} is the
		/// greatest precision allowed.
		/// </summary>
		public static string ValidationMaxCannotBeMoreThanMaxAllowed => "The maximum value cannot be more than the largest allowed";
		public static string ValidationMinCannotBeLessThanMinAllowed => "The minimum value cannot be less than the smallest allowed";
		public static string ValidationMinLessOrEqualToMax => "The minimum value must be less than or equal to the maximum value";
		public static string ValidationThePrecisionCannonBeMoreThan => "The precision cannot be more than {0}";
		/// <summary>
		/// Descriptions of the population options.
		/// </summary>
		public static string DataGenerationOptionDesc_ExcludeComments => "Leaves the comments out of the population script";
		public static string DataGenerationOptionDesc_DisableForeignKeys => "Disables the foreign keys of the tables while their rows are inserted";
		public static string DataGenerationOptionDesc_DropCheckConstraints => "Drops the check constraints of the tables before their rows are inserted";
		public static string DataGenerationOptionDesc_DisableDdlTriggers => "Disables the DDL triggers while the rows are inserted";
		/// <summary>
		/// Text and description of the File › New Data Generation command.
		/// </summary>
		public static string NewDataGeneration => "New Data Generation";
		public static string NewDataGenerationDescription => "Creates a data generation document that fills tables with test data";
		public static string DataGenerationDocumentName => "Data Generation";
		/// <summary>
		/// Uses the same dgen extension that Save gives the save dialog as its default.
		/// </summary>
		public static string DataGenerationDocumentFileFilter => "Data generation projects (*.dgen)|*.dgen";
		/// <summary>
		/// Labels and toolbar texts of the data generation view.
		/// </summary>
		public static string Generator => "Generator";
		public static string RowsToGenerate => "Rows to generate:";
		public static string Preview => "Preview";
		public static string Refresh => "Refresh";
		public static string Properties => "Properties...";
		public static string Populate => "Populate...";
		public static string GenerateScript => "Generate Script";
		public static string Save => "Save";
		public static string SaveAs => "Save As...";
		/// <summary>
		/// Labels of the generator options views.
		/// </summary>
		public static string AllowNulls => "Allow nulls";
		public static string NullProportion => "Nulls (%):";
		public static string Unique => "Unique values";
		public static string Sequential => "Sequential values";
		public static string Seed => "Seed:";
		public static string Increment => "Increment:";
		public static string MinValue => "Min value:";
		public static string MaxValue => "Max value:";
		public static string MinLength => "Min length:";
		public static string MaxLength => "Max length:";
		public static string Characters => "Characters:";
		public static string Value => "Value:";
		public static string Values => "Values:";
		public static string Days => "Days:";
		public static string Time => "Time:";
		public static string Fraction => "Fraction:";
		public static string Years => "Years:";
		public static string Months => "Months:";
		public static string From => "From";
		public static string To => "To";
		/// <summary>
		/// Formats of the status line. For example, PopulationDone with 500 and 3 reads "Rows
		/// inserted: 500 (tables: 3)", and ScriptSaved adds the file name as {1}.
		/// </summary>
		public static string TablesLoaded => "Tables: {0}";
		public static string PopulationDone => "Rows inserted: {0} (tables: {1})";
		public static string ScriptDone => "Rows scripted: {0}";
		public static string ScriptSaved => "Rows scripted: {0} (file: {1})";
		/// <summary>
		/// Warnings from the checks before Populate and Generate Script. In OptionsNotValid, {0} is
		/// table.column and {1} is the joined messages.
		/// </summary>
		public static string NoTablesChecked => "No table is checked.";
		/// <summary>
		/// Shown in place of the options view when the column has no generator or no options.
		/// </summary>
		public static string ColumnNotSupported => "The data type of the column is not supported";
		public static string OptionsNotValid => "The options of {0} are not valid: {1}";
	}
}

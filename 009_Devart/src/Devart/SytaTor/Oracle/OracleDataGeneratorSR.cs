/*
 * Holds the fixed English texts of Oracle data generation as static read-only properties: the
 * names and descriptions of generators for each Oracle type, the connection page's captions,
 * validation message templates, option descriptions, and population errors and script comments.
 * The templates use composite format placeholders for string.Format.
 */
namespace Devart.SytaTor.Oracle
{
	/// <summary>
	/// Oracle texts of data generation: the generators' names and descriptions (DgInfo), the
	/// connection page, the options' validation messages, the population options' descriptions and the
	/// population's errors and script comments.
	/// </summary>
	public static class OracleDataGeneratorSR
	{
		/// <summary>
		/// Each generator has a name and a description, and the description names the Oracle column
		/// types that generator fills.
		/// </summary>
		public static string GeneratorNameNumber => "Number";
		public static string GeneratorDescriptionNumber => "Fills NUMBER, INTEGER and DECIMAL columns with numbers that fit the column's precision and scale";
		public static string GeneratorNameFloat => "Float";
		public static string GeneratorDescriptionFloat => "Fills FLOAT columns with numbers that fit the column's precision";
		public static string GeneratorNameBinaryFloat => "Binary Float";
		public static string GeneratorDescriptionBinaryFloat => "Fills BINARY_FLOAT columns with single-precision floating-point numbers";
		public static string GeneratorNameBinaryDouble => "Binary Double";
		public static string GeneratorDescriptionBinaryDouble => "Fills BINARY_DOUBLE columns with double-precision floating-point numbers";
		public static string GeneratorNameBinary => "Binary";
		public static string GeneratorDescriptionBinary => "Fills RAW, LONG RAW and BLOB columns with random bytes";
		public static string GeneratorNameString => "String";
		public static string GeneratorDescriptionString => "Fills character columns with random text of the column's length";
		public static string GeneratorNameXml => "XML";
		public static string GeneratorDescriptionXml => "Fills XMLTYPE columns with XML documents";
		public static string GeneratorNameDateTime => "Date";
		public static string GeneratorDescriptionDateTime => "Fills DATE columns with dates and times";
		public static string GeneratorNameTimestamp => "Timestamp";
		public static string GeneratorDescriptionTimestamp => "Fills TIMESTAMP columns with dates and times with fractional seconds";
		public static string GeneratorNameTimestampLTZ => "Timestamp with Local Time Zone";
		public static string GeneratorDescriptionTimestampLTZ => "Fills TIMESTAMP WITH LOCAL TIME ZONE columns with dates and times";
		public static string GeneratorNameTimestampTZ => "Timestamp with Time Zone";
		public static string GeneratorDescriptionTimestampTZ => "Fills TIMESTAMP WITH TIME ZONE columns with dates and times and their time zones";
		public static string GeneratorNameIntervalDS => "Interval Day to Second";
		public static string GeneratorDescriptionIntervalDS => "Fills INTERVAL DAY TO SECOND columns with intervals of days, hours, minutes and seconds";
		public static string GeneratorNameIntervalYM => "Interval Year to Month";
		public static string GeneratorDescriptionIntervalYM => "Fills INTERVAL YEAR TO MONTH columns with intervals of years and months";
		/// <summary>
		/// Captions of the connection page's schema list: an include column, a schema column, a
		/// filter for system schemas and a refresh button.
		/// </summary>
		public static string ConnectionPage_colCheck_Caption => "Include";
		public static string ConnectionPage_colSchemaName_Caption => "Schema";
		public static string ConnectionPage_chkHideSystemSchemas_Text => "Hide system schemas";
		public static string ConnectionPage_btRefresh_Text => "Refresh";
		public static string ConnectionPage_lbSchemas_Text => "Schemas";
		/// <summary>
		/// These fill the {0} of the four messages below: with month and 12,
		/// ValidationMaxCannotBeMoreThan formats to The maximum month cannot be more than 12.
		/// </summary>
		public static string ValidationFractionProperty => "fraction";
		public static string ValidationMonthProperty => "month";
		/// <summary>
		/// {0} is the property named and {1} the limit it broke.
		/// </summary>
		public static string ValidationMaxCannotBeLessThan => "The maximum {0} cannot be less than {1}";
		public static string ValidationMaxCannotBeMoreThan => "The maximum {0} cannot be more than {1}";
		public static string ValidationMinCannotBeLessThan => "The minimum {0} cannot be less than {1}";
		public static string ValidationMinCannotBeMoreThan => "The minimum {0} cannot be more than {1}";
		/// <summary>
		/// Descriptions of two population options: dropping and recreating keys, and disabling DML
		/// triggers during the insert.
		/// </summary>
		public static string DataGenerationOptionDesc_DropKeys => "Drops the primary and unique keys of the tables before the data is inserted and creates them again afterwards";
		public static string DataGenerationOptionDesc_DisableDmlTriggers => "Disables the DML triggers of the tables while the data is inserted";
		/// <summary>
		/// {0} is the value, {1} the column and {2} the table, in that order.
		/// </summary>
		public static string PopulationValueNotConverted => "The generated value {0} can't be written to the column {1} of {2}";
		/// <summary>
		/// {0} names the table whose unique indexes allow no further new rows.
		/// </summary>
		public static string PopulationUniqueValuesExhausted => "The generators make no more rows of {0} whose unique indexes' values are new";
		/// <summary>
		/// Comment texts of the population script around disabling and enabling foreign keys and
		/// DML triggers.
		/// </summary>
		public static string PopulationScriptDisableForeignKeys => "Disable foreign keys";
		public static string PopulationScriptEnableForeignKeys => "Enable foreign keys";
		public static string PopulationScriptDisableDmlTriggers => "Disable DML triggers";
		public static string PopulationScriptEnableDmlTriggers => "Enable DML triggers";
		/// <summary>
		/// {0} is the row count and {1} the table; with 100 and HR.EMP it reads Inserting 100 rows
		/// into table HR.EMP.
		/// </summary>
		public static string PopulationScriptInsertRows => "Inserting {0} rows into table {1}";
	}
}

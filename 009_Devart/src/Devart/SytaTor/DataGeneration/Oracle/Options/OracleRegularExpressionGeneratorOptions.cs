/*
 * Picks a default regular expression for an Oracle column by the exact text of its type name, and
 * defers to the base class for any name not listed. The two constructors only pass their arguments
 * to the base class.
 */
using System;
using Devart.SytaTor.DataGeneration;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Oracle.Options
{
	/// <summary>
	/// Represents options of a generator that generates values based upon Regular Expressions specified.
	/// </summary>
	[Serializable()]
	public class OracleRegularExpressionGeneratorOptions : RegularExpressionGeneratorOptions
	{

		#region Constructors

		/// <summary>
		/// Construct generator with the default settings
		/// </summary>
		public OracleRegularExpressionGeneratorOptions() : base() { }

		/// <summary>
		/// Construct generator with column and settings specified.
		/// </summary>
		/// <param name="column">Database column</param>
		/// <param name="settings">Data Generation settings</param>
		public OracleRegularExpressionGeneratorOptions(DgColumn column, DgSettings settings) : base(column, settings) { }

		#endregion

		#region Overrided Methods

		/// <summary>
		/// The switch compares strings exactly and case-sensitively, so a name such as "number" or
		/// "VARCHAR2 " matches no case and goes to the base default.
		/// </summary>
		protected override string GetDefaultExpression(DgColumnType dbColumnType)
		{
			switch (dbColumnType.Name)
			{
				case "BINARY_DOUBLE":
				case "BINARY_FLOAT":
					return @"[-]?\d{,5}.?\d{1,2}(E[-+]?[0-3]\d)?";
				case "INTERVAL DAY TO SECOND":
					return @"-?(0\D|1\D|2[0-8]).((\b\d)|(2[0-3])):[0-5]\d:[0-5]\d((.\d{1,3})?)";
				case "INTERVAL YEAR TO MONTH":
					return @"[+-]\d\d-(\d|1[0-1])";
				case "TIMESTAMP":
				case "TIMESTAMP WITH TIME ZONE":
				case "TIMESTAMP WITH LOCAL TIME ZONE":
					return @"(19|20)\d\d-(\D|1[0-2])-(0\D|1\D|2[0-8]) ((\b\d)|(2[0-3])):[0-5]\d:[0-5]\d((.\d{1,7})?)";

				// Every character and large text type shares one pattern of one or more digits or
				// upper-case Latin letters, so the expression itself sets no length limit.
				case "NVARCHAR2":
				case "CLOB":
				case "CHAR":
				case "LONG":
				case "NCLOB":
				case "NCHAR":
				case "VARCHAR":
				case "VARCHAR2":
					return @"[0-9A-Z]+";
				case "XMLTYPE":
					return @"<xml>(<string>\w{,10}</string>){1,5}</xml>";
				case "FLOAT":
				case "DECIMAL":
				case "NUMBER":
					return @"-?\D\d{,2}(.\D)?";
				case "INTEGER":
					return @"-?\D\d*";
				case "DATE":
					return @"(19|20)\d\d-(\D|1[0-2])-(0\D|1\D|2[0-8])";
				// For binary types the pattern repeats a two-symbol group one or more times.
				case "BLOB":
				case "LONG RAW":
				case "RAW":
					return @"(\h{2})+";
			}

			// A null Name matches no case, so it also ends up here.
			return base.GetDefaultExpression(dbColumnType);
		}

		#endregion
	}
}

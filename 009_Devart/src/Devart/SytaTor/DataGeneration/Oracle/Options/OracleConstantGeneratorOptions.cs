/*
 * Supplies Oracle-specific defaults for a constant generator. The override maps the column's
 * Oracle type name to a sample value of the matching CLR type, such as decimal, double, string,
 * DateTime or DateTimeOffset. Any name it does not list is left to the base class.
 */
using System;
using Devart.SytaTor.DataGeneration.Generators.Oracle;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Oracle.Options
{
	[Serializable]
	public class OracleConstantGeneratorOptions : ConstantGeneratorOptions
	{
		public OracleConstantGeneratorOptions()
		{
		}

		public OracleConstantGeneratorOptions(IIocContainer container, DgColumn column) : base(container, column)
		{
		}

		protected override object GetDefaultUserDefinedConstant()
		{
			// With no column type there is no name to switch on, so an empty string is returned
			// before ColumnType.Name is read.
			if (ColumnType == null)
			{
				return string.Empty;
			}
			// Names are matched exactly and case-sensitively, so a name with different casing or
			// extra text falls through to the base default.
			switch (ColumnType.Name)
			{
				case "NUMBER":
				case "FLOAT":
					return 0.0M;
				case "BINARY_FLOAT":
				case "BINARY_DOUBLE":
					return 0.0;
				case "NCLOB":
				case "NCHAR":
				case "CLOB":
				case "CHAR":
				case "LONG":
				case "VARCHAR":
				case "VARCHAR2":
				case "NVARCHAR2":
					return "a";
				case "DATE":
				case "TIMESTAMP":
				case "TIMESTAMP WITH LOCAL TIME ZONE":
					return new DateTime(2015, 12, 31, 23, 59, 59);
				case "TIMESTAMP WITH TIME ZONE":
					return new DateTimeOffset(new DateTime(2015, 12, 31, 23, 59, 59), new TimeSpan(1, 30, 0));
				case "INTERVAL DAY TO SECOND":
					return "0.00:00:01";
				case "INTERVAL YEAR TO MONTH":
					return @"+1-1";
				case "BLOB":
				case "LONG RAW":
				case "RAW":
					return "0x01";
				case "XMLTYPE":
					return "<string>value</string>";
			}
			return base.GetDefaultUserDefinedConstant();
		}
	}
}

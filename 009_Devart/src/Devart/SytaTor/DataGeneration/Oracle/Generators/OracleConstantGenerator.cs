/*
 * Wraps ConstantGenerator for Oracle columns and changes its output in just one case: a decimal
 * produced for a NUMBER, FLOAT, BINARY_FLOAT or BINARY_DOUBLE column goes through
 * OracleNumberConverter, and every other value passes through unchanged.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	[DgGeneratedType("CLOB")]
	[DgGeneratedType("BLOB")]
	[DgGeneratedType("VARCHAR")]
	[DgGeneratedType("VARCHAR2")]
	[DgGeneratedType("CHAR")]
	[DgGeneratedType("LONG")]
	[DgGeneratedType("RAW")]
	[DgGeneratedType("LONG RAW")]
	[DgGeneratedType("XMLTYPE")]
	[DgGeneratedType("NCLOB")]
	[DgGeneratedType("NCHAR")]
	[DgGeneratedType("BINARY_FLOAT")]
	[DgGeneratedType("BINARY_DOUBLE")]
	[DgGeneratedType("DATE")]
	[DgGeneratedType("NUMBER")]
	[DgGeneratedType("FLOAT")]
	[DgGeneratedType("INTERVAL DAY TO SECOND")]
	[DgGeneratedType("INTERVAL YEAR TO MONTH")]
	[DgGeneratedType("NVARCHAR2")]
	[DgGeneratedType("TIMESTAMP")]
	[DgGeneratedType("TIMESTAMP WITH LOCAL TIME ZONE")]
	[DgGeneratedType("TIMESTAMP WITH TIME ZONE")]
	[DgOptionsType(typeof(Devart.SytaTor.DataGeneration.Oracle.Options.OracleConstantGeneratorOptions))]
	[DgOptionView(typeof(Devart.SytaTor.DataGeneration.Views.ConstantGeneratorView), ViewModelType = typeof(OracleConstantOptionsViewModel))]
	[Guid("99AE20BC-25A2-453B-BC8E-7DC7ADF2EC5F")]
	public class OracleConstantGenerator : ConstantGenerator
	{
		public OracleConstantGenerator(IGeneratorOptions options) : base(options)
		{
		}

		protected override object GenerateNextRandom(IDgContext context)
		{
			object notAValueObject = base.GenerateNextRandom(context);
			string name = options.ColumnType.Name;
			// The type name is compared exactly and case-sensitively with these four names, so a
			// DATE column, or a column named INTEGER, gets the base value as it is.
			if (name == "NUMBER" || name == "FLOAT" || name == "BINARY_FLOAT" || name == "BINARY_DOUBLE")
			{
				// The base result may be a non-decimal or null, and then this check is false and
				// the value is returned as the base produced it.
				if (notAValueObject is decimal)
				{
					// ConvertDecimal gets the column type along with the value, and its result
					// replaces the decimal.
					notAValueObject = OracleNumberConverter.ConvertDecimal((decimal)notAValueObject, options.ColumnType);
				}
			}
			return notAValueObject;
		}
	}
}

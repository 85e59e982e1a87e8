/*
 * Sets the JSON generation options for Oracle columns: it caps generated string length by the
 * column's Oracle type name, and it supplies a fixed JSON template as the default expression.
 */
using System;

using Devart.Common;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Oracle.Options.Base
{
	public class OracleJsonGeneratorOptions : JSonGeneratorOptions
	{
		/// <summary>
		/// Chains to the two-argument constructor with a null column and null settings.
		/// </summary>
		public OracleJsonGeneratorOptions() : this(null, null)
		{
		}

		public OracleJsonGeneratorOptions(DgColumn column, DgSettings settings) : base(column, settings)
		{
		}

		/// <summary>
		/// The type name is compared without regard to case, so "nchar" and "NCHAR" both give 2000.
		/// </summary>
		protected override int GetMaxStringAllowedLenght(DgColumn column)
		{
			// LONG, CLOB and NCLOB return int.MaxValue, so they have no practical cap.
			if (column.DataType.Name.Equals("LONG", StringComparison.InvariantCultureIgnoreCase))
			{
				return int.MaxValue;
			}
			else if (column.DataType.Name.Equals("CHAR", StringComparison.InvariantCultureIgnoreCase)
					|| column.DataType.Name.Equals("NCHAR", StringComparison.InvariantCultureIgnoreCase))
			{
				return 2000;
			}
			else if (column.DataType.Name.Equals("VARCHAR", StringComparison.InvariantCultureIgnoreCase)
				|| column.DataType.Name.Equals("NVARCHAR2", StringComparison.InvariantCultureIgnoreCase))
			{
				return 4000;
			}
			else if (column.DataType.Name.Equals("CLOB", StringComparison.InvariantCultureIgnoreCase)
				|| column.DataType.Name.Equals("NCLOB", StringComparison.InvariantCultureIgnoreCase))
			{
				return int.MaxValue;
			}
			// Type names not listed above use the limit from the base class.
			return base.GetMaxStringAllowedLenght(column);
		}

		/// <summary>
		/// Returns the same template for every column type, because the argument is never read.
		/// </summary>
		protected override string GetDefaultExpression(DgColumnType dbColumnType)
		{
			return @"[
  ""{{repeat(2,9)}}"",
  ""{{sort(id)}}"",
  {
      ""id"": ""{{ID (composite sequential)()}}"",
      ""name"": ""{{Full Name()}}"",
      ""gender"": ""{{Gender()}}"",
      ""language"": ""{{Language()}}"",
      ""company"": ""{{Company()}}"",
      ""phone"": ""{{Phone Number (international)()}}"",
      ""email"": ""{{Email()}}"",
      ""photo"": ""placehold.it/350x150"",
      ""isemployed"": ""{{NUMBER(0,1)}}"",
      ""mstatus"": ""{{Marital Status()}}"",
      ""dob"": ""{{Birth Date()}}"",
      ""address"": ""{{US Address Full()}}"",
      ""latitude"": ""{{NUMBER(-90,90)}}"",
      ""longitude"": ""{{float(-180, 180)}}"",
      ""children"": [
        ""{{repeat(1,3)}}"",
        ""{{sort(name)}}"",
         {
             ""name"": ""{{Full Name()}}"",
             ""gender"": ""{{Gender()}}"",
         }
      ]
  }
]";
		}
	}
}

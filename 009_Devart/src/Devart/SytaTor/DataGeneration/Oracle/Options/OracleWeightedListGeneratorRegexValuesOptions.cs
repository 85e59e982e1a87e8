/*
 * Supplies Oracle default regex patterns for weighted list generation, chosen by column type name.
 * Each listed type yields three patterns, paired with 25, 15 and 10. For NUMBER, BINARY_FLOAT and
 * BINARY_DOUBLE, precision and scale choose between fractional, one-integer-digit and integer
 * patterns. The other listed types get fixed patterns, and unlisted types get an empty list.
 */
using System;
using System.Collections.Generic;

using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Oracle.Options
{
	[Serializable]
	public class OracleWeightedListGeneratorRegexValuesOptions : WeightedListGeneratorRegexValuesOptions
	{
		public OracleWeightedListGeneratorRegexValuesOptions()
		{
		}

		public OracleWeightedListGeneratorRegexValuesOptions(DgColumn column, DgSettings settings) : base(column, settings)
		{
		}

		/// <summary>
		/// dbColumnType.Name is read at once, so dbColumnType must not be null.
		/// </summary>
		protected override IEnumerable<WeightedListItem> GetWeightedListRegexValuesDefaults(DgColumnType dbColumnType)
		{
			List<WeightedListItem> weightedListItems = new List<WeightedListItem>(3);
			switch (dbColumnType.Name)
			{
				case "NUMBER":
				case "BINARY_FLOAT":
				case "BINARY_DOUBLE":
					// For precision equal to scale, or for one integer digit, three fractional
					// patterns are used instead of the integer ones.
					if (dbColumnType.Precision != null)
					{
						// A missing scale is taken as zero.
						int scale = dbColumnType.Scale != null ? (int)dbColumnType.Scale : 0;
						// For example, precision 4 with scale 4 takes these three patterns, which
						// all begin with 0.
						if (dbColumnType.Precision == scale)
						{
							weightedListItems.Add(new WeightedListItem("0.[0-4]+", 25));
							weightedListItems.Add(new WeightedListItem("0.[5-7]+", 15));
							weightedListItems.Add(new WeightedListItem("0.[8-9]+", 10));
						}
						else if (dbColumnType.Precision > scale && scale > 0)
						{
							// For example, precision 3 with scale 2 takes these patterns.
							// Precision 5 with scale 2, or any scale of 0, adds nothing here and
							// falls through to the integer patterns below.
							if (dbColumnType.Precision - scale == 1)
							{
								weightedListItems.Add(new WeightedListItem("[0-4].[0-4]+", 25));
								weightedListItems.Add(new WeightedListItem("[5-7].[5-7]+", 15));
								weightedListItems.Add(new WeightedListItem("[8-9].[8-9]+", 10));
							}
						}
					}
					// These three patterns are added for every numeric type in this case when no
					// fractional patterns were added above.
					if (weightedListItems.Count == 0)
					{
						weightedListItems.Add(new WeightedListItem("1[0-4]+", 25));
						weightedListItems.Add(new WeightedListItem("2[5-7]+", 15));
						weightedListItems.Add(new WeightedListItem("3[8-9]+", 10));
					}
					break;
				// FLOAT ignores precision and scale and always gets digit-only patterns.
				case "FLOAT":
					weightedListItems.Add(new WeightedListItem("[0-4]+", 25));
					weightedListItems.Add(new WeightedListItem("[5-7]+", 15));
					weightedListItems.Add(new WeightedListItem("[8-9]+", 10));
					break;
				case "NCLOB":
				case "NCHAR":
				case "CLOB":
				case "CHAR":
				case "LONG":
				case "VARCHAR":
				case "VARCHAR2":
				case "NVARCHAR2":
					// All character types share lowercase, uppercase and digit patterns, and their
					// declared length is not considered here.
					weightedListItems.Add(new WeightedListItem("[a-z]+", 25));
					weightedListItems.Add(new WeightedListItem("[A-Z]+", 15));
					weightedListItems.Add(new WeightedListItem("[0-9]+", 10));
					break;
				// The three patterns share one date-and-time shape with optional fractional
				// seconds. They differ in their year, month and hour alternatives.
				case "DATE":
				case "TIMESTAMP":
				case "TIMESTAMP WITH LOCAL TIME ZONE":
					weightedListItems.Add(new WeightedListItem(@"(19|20)\d\d-([1-9]|1[0-2])-(0\D|1\D|2[0-8]) ((\b\d)|(0[0-3])):[0-5]\d:[0-5]\d((.\d{1,7})?)", 25));
					weightedListItems.Add(new WeightedListItem(@"20\d\d-([1-6])-(0\D|1\D|2[0-8]) ((\b\d)|(1[0-3])):[0-5]\d:[0-5]\d((.\d{1,7})?)", 15));
					weightedListItems.Add(new WeightedListItem(@"20\d\d-([7-9]|1[1-2])-(0\D|1\D|2[0-8]) ((\b\d)|(2[0-3])):[0-5]\d:[0-5]\d((.\d{1,7})?)", 10));
					break;
				// This uses the same date-and-time shape followed by an offset part. The first
				// pattern uses a minus sign and the other two use a plus sign.
				case "TIMESTAMP WITH TIME ZONE":
					weightedListItems.Add(new WeightedListItem(@"19\d\d-(\D|1[0-2])-(0\D|1\D|2[0-8]) ((\b\d)|(0[0-3])):[0-5]\d:[0-5]\d((.\d{1,7})?)  (-)(\d:(00|30))", 25));
					weightedListItems.Add(new WeightedListItem(@"20\d\d-([1-6])-(0\D|1\D|2[0-8]) ((\b\d)|(1[0-3])):[0-5]\d:[0-5]\d((.\d{1,7})?)  (\+)(\d:(00))", 15));
					weightedListItems.Add(new WeightedListItem(@"20\d\d-([7-9]|1[1-2])-(0\D|1\D|2[0-8]) ((\b\d)|(2[0-3])):[0-5]\d:[0-5]\d((.\d{1,7})?)  (\+)(\d:(30))", 10));
					break;
				// These are time-shaped patterns with optional fractional seconds, differing only
				// in the hour alternative.
				case "INTERVAL DAY TO SECOND":
					weightedListItems.Add(new WeightedListItem(@"((\b\d)|(0[0-3])):[0-5]\d:[0-5]\d((.\d{1,7})?)", 25));
					weightedListItems.Add(new WeightedListItem(@"((\b\d)|(1[0-3])):[0-5]\d:[0-5]\d((.\d{1,7})?)", 15));
					weightedListItems.Add(new WeightedListItem(@"((\b\d)|(2[0-3])):[0-5]\d:[0-5]\d((.\d{1,7})?)", 10));
					break;
				case "INTERVAL YEAR TO MONTH":
					// Each pattern is a sign, a leading number, a hyphen, then 0 to 11. The three
					// patterns differ in the leading number's tens digit.
					weightedListItems.Add(new WeightedListItem(@"[+-]\d-(\d|1[0-1])", 25));
					weightedListItems.Add(new WeightedListItem(@"[+-]1\d-(\d|1[0-1])", 15));
					weightedListItems.Add(new WeightedListItem(@"[+-]2\d-(\d|1[0-1])", 10));
					break;
				case "BLOB":
				case "LONG RAW":
				case "RAW":
					// These are 0x-prefixed literals built from digit pairs drawn from three
					// disjoint digit sets.
					weightedListItems.Add(new WeightedListItem(@"0x([1-3]{2})+", 25));
					weightedListItems.Add(new WeightedListItem(@"0x([4-7]{2})+", 15));
					weightedListItems.Add(new WeightedListItem(@"0x([8-9]{2})+", 10));
					break;
			}

			// A type name not matched above returns an empty list.
			return weightedListItems;
		}
	}
}

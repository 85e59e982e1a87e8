/*
 * Builds the default weighted range list for Oracle columns from the type name. Each listed type
 * gets three ranges, paired with 25, 15 and 10. The bounds use the CLR type that matches the
 * column: decimal, float, double, DateTime, DateTimeOffset, TimeSpan or YMInterval. For NUMBER the
 * bounds also depend on precision and scale, so purely fractional or single-digit columns get
 * ranges that fit them. Types not listed yield an empty list.
 */
using System;
using System.Collections.Generic;

using Devart.SytaTor.DataGeneration.Generators.Oracle;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Oracle.Options
{
	[Serializable]
	public class OracleWeightedListGeneratorRangeValuesOptions : WeightedListGeneratorRangeValuesOptions
	{
		public OracleWeightedListGeneratorRangeValuesOptions()
		{
		}

		public OracleWeightedListGeneratorRangeValuesOptions(DgColumn column, DgSettings settings) : base(column, settings)
		{
		}

		/// <summary>
		/// columnType.Name is read at once, so callers must pass a non-null columnType.
		/// </summary>
		protected override IEnumerable<WeightedListItem> GetWeightedListRangeValuesDefaults(DgColumnType columnType)
		{
			// Capacity 3 matches the three ranges that each case adds.
			List<WeightedListItem> weightedListItems = new List<WeightedListItem>(3);
			switch (columnType.Name)
			{
				case "NUMBER":
					{
						decimal start, end, start1, end1;
						start = 11;
						end = 22;
						start1 = 33;
						end1 = 44;
						// Without a precision, the integer bounds 11 to 44 are kept whatever the
						// scale is.
						if (columnType.Precision != null)
						{
							// A missing scale counts as zero, so NUMBER(5) is handled as precision
							// 5, scale 0 and keeps the integer bounds.
							int scale = columnType.Scale != null ? (int)columnType.Scale : 0;
							// Precision equal to scale means every digit is fractional. For
							// example, NUMBER(3,3) holds values below 1, so the bounds become 0.1
							// to 0.4.
							if (columnType.Precision == scale)
							{
								start = 0.1M;
								end = 0.2M;
								start1 = 0.3M;
								end1 = 0.4M;
							}
							else if (columnType.Precision > scale && scale > 0)
							{
								// Exactly one integer digit, as in NUMBER(5,4), allows only values
								// below 10, so bounds 1 to 4 are used. Other splits such as
								// NUMBER(5,2) keep 11 to 44.
								if (columnType.Precision - scale == 1)
								{
									start = 1;
									end = 2;
									start1 = 3;
									end1 = 4;
								}
							}
						}
						// The middle range runs from end to start1, so the three ranges join
						// without gaps: 11–22, 22–33 and 33–44 by default.
						weightedListItems.Add(new WeightedListItem(new WeightedListRangeItem(start, end), 25));
						weightedListItems.Add(new WeightedListItem(new WeightedListRangeItem(end, start1), 15));
						weightedListItems.Add(new WeightedListItem(new WeightedListRangeItem(start1, end1), 10));

						break;
					}
				// FLOAT bounds are decimal, like NUMBER, but are fixed at 1 to 4 regardless of
				// precision or scale.
				case "FLOAT":
					weightedListItems.Add(new WeightedListItem(new WeightedListRangeItem(1M, 2M), 25));
					weightedListItems.Add(new WeightedListItem(new WeightedListRangeItem(2M, 3M), 15));
					weightedListItems.Add(new WeightedListItem(new WeightedListRangeItem(3M, 4M), 10));
					break;
				// BINARY_FLOAT and BINARY_DOUBLE use float and double bounds respectively,
				// covering the same 11 to 44 span as the NUMBER default.
				case "BINARY_FLOAT":
					weightedListItems.Add(new WeightedListItem(new WeightedListRangeItem(11.0f, 22.0f), 25));
					weightedListItems.Add(new WeightedListItem(new WeightedListRangeItem(22.0f, 33.0f), 15));
					weightedListItems.Add(new WeightedListItem(new WeightedListRangeItem(33.0f, 44.0f), 10));
					break;
				case "BINARY_DOUBLE":
					weightedListItems.Add(new WeightedListItem(new WeightedListRangeItem(11.0, 22.0), 25));
					weightedListItems.Add(new WeightedListItem(new WeightedListRangeItem(22.0, 33.0), 15));
					weightedListItems.Add(new WeightedListItem(new WeightedListRangeItem(33.0, 44.0), 10));
					break;
				case "DATE":
				case "TIMESTAMP":
				case "TIMESTAMP WITH LOCAL TIME ZONE":
					weightedListItems.Add(new WeightedListItem(new WeightedListRangeItem(new DateTime(1970, 1, 1, 0, 0, 1),
						new DateTime(1999, 1, 1, 0, 0, 1)), 25));
					weightedListItems.Add(new WeightedListItem(new WeightedListRangeItem(new DateTime(2000, 1, 1, 1, 1, 1),
						new DateTime(2007, 7, 7, 7, 7, 7)), 15));
					weightedListItems.Add(new WeightedListItem(new WeightedListRangeItem(new DateTime(2007, 7, 7, 7, 7, 7),
						new DateTime(2011, 11, 11, 11, 11, 11)), 10));

					break;
				// Each bound carries its own offset, so the two ends of one range can sit at
				// different offsets.
				case "TIMESTAMP WITH TIME ZONE":
					weightedListItems.Add(new WeightedListItem(
						new WeightedListRangeItem(new DateTimeOffset(new DateTime(1970, 1, 1, 0, 0, 1), new TimeSpan(0, 0, 0)),
							new DateTimeOffset(new DateTime(1999, 1, 1, 0, 0, 1), new TimeSpan(1, 0, 0))), 25));
					weightedListItems.Add(new WeightedListItem(
						new WeightedListRangeItem(new DateTimeOffset(new DateTime(2000, 1, 1, 1, 1, 1), new TimeSpan(1, 0, 0)),
							new DateTimeOffset(new DateTime(2007, 7, 7, 7, 7, 7), new TimeSpan(7, 0, 0))), 15));
					weightedListItems.Add(new WeightedListItem(
						new WeightedListRangeItem(new DateTimeOffset(new DateTime(2007, 7, 7, 7, 7, 7), new TimeSpan(7, 0, 0)),
							new DateTimeOffset(new DateTime(2011, 11, 11, 11, 11, 11), new TimeSpan(11, 0, 0))), 10));

					break;
				case "INTERVAL DAY TO SECOND":
					weightedListItems.Add(new WeightedListItem(new WeightedListRangeItem(new TimeSpan(0, 0, 1),
						new TimeSpan(7, 7, 7)), 25));
					weightedListItems.Add(new WeightedListItem(new WeightedListRangeItem(new TimeSpan(7, 7, 7),
						new TimeSpan(11, 11, 11)), 15));
					weightedListItems.Add(new WeightedListItem(new WeightedListRangeItem(new TimeSpan(11, 11, 11),
						new TimeSpan(12, 12, 12)), 10));

					break;
				// As in the other cases, each later range starts at the previous range's upper
				// bound.
				case "INTERVAL YEAR TO MONTH":
					weightedListItems.Add(new WeightedListItem(new WeightedListRangeItem(new YMInterval(-25, 0),
						new YMInterval(-5, 7)), 25));
					weightedListItems.Add(new WeightedListItem(new WeightedListRangeItem(new YMInterval(-5, 7),
						new YMInterval(12, 3)), 15));
					weightedListItems.Add(new WeightedListItem(new WeightedListRangeItem(new YMInterval(12, 3),
						new YMInterval(25, 11)), 10));
					break;
			}

			// For any name not matched above, the list is returned empty.
			return weightedListItems;
		}
	}
}

/*
 * Supplies the Oracle defaults for a weighted-list generator whose values are nested: each default
 * is a group with its own weight, holding a list of weighted values. The column type name picks
 * the defaults, and every type it recognises gets exactly two groups whose values have a CLR type
 * suited to that Oracle type. Any name not listed gives an empty list. Assign runs the base
 * assignment and then caches the precision and scale that the column's data type reports for
 * transformation.
 */
namespace Devart.SytaTor.DataGeneration.Oracle.Options
{
	using System;
	using System.Collections.Generic;
	using Devart.SytaTor.DataGeneration.Generators.Oracle;
	using Devart.SytaTor.DataGeneration.Interfaces;
	using Devart.SytaTor.DataGeneration.Options;
	using Devart.Shell;

	/// <summary>
	/// Oracle variant of the nested weighted-list options; it overrides only the per-type defaults
	/// and what Assign records.
	/// </summary>
	[Serializable]
	public class OracleWeightedListGeneratorNestedValuesOptions : WeightedListGeneratorNestedValuesOptions
	{
		public OracleWeightedListGeneratorNestedValuesOptions()
		{
		}

		public OracleWeightedListGeneratorNestedValuesOptions(DgColumn column, DgSettings settings)
			: base(column, settings)
		{
		}

		/// <summary>
		/// Set only in Assign below, so both stay 0 until Assign has run on this instance.
		/// </summary>
		internal int PrecisionForTransform { get; private set; }
		internal int ScaleForTransform { get; private set; }

		protected override IEnumerable<WeightedListItem> GetWeightedListNestedValuesDefaults(DgColumnType columnType)
		{
			Container.Resolve<IDgColumnTypeHelper>();
			// Capacity 2 matches the two groups that each recognised type adds.
			var items = new List<WeightedListItem>(2);

			// Matching on the type name is an exact, case-sensitive string comparison, so only the
			// literal spellings below match.
			switch (columnType.Name)
			{
				case "NUMBER":
				case "FLOAT":
					decimal value11 = 1;
					decimal value12 = 2;
					decimal value21 = 3;
					decimal value22 = 4;
					decimal value23 = 5;
					// When precision equals scale, as in NUMBER(3,3), the column holds only
					// fractions below 1 in magnitude, so the defaults move from 1–5 to 0.1–0.5 and
					// still fit.
					if (columnType.Precision != null && columnType.Scale != null && (columnType.Scale != null && columnType.Precision.Value == columnType.Scale.Value))
					{
						value11 = 0.1M;
						value12 = 0.2M;
						value21 = 0.3M;
						value22 = 0.4M;
						value23 = 0.5M;
					}

					// Outer weights 40 and 60 apply to the groups; the inner weights, for example
					// 5 and 20, apply to values within a group.
					items.Add(new WeightedListItem(new List<WeightedListItem>
					{
						new WeightedListItem(value11, 5),
						new WeightedListItem(value12, 20),
					}, 40));
					items.Add(new WeightedListItem(new List<WeightedListItem>
					{
						new WeightedListItem(value21, 25),
						new WeightedListItem(value22, 10),
						new WeightedListItem(value23, 15),
					}, 60));
					break;

				// Float literals are used here and double literals in the next case, so the stored
				// value types match BINARY_FLOAT and BINARY_DOUBLE.
				case "BINARY_FLOAT":
					items.Add(new WeightedListItem(new List<WeightedListItem>
					{
						new WeightedListItem(1.0F, 5),
						new WeightedListItem(2.0F, 20),
					}, 40));
					items.Add(new WeightedListItem(new List<WeightedListItem>
					{
						new WeightedListItem(3.0F, 25),
						new WeightedListItem(4.0F, 10),
						new WeightedListItem(5.0F, 15),
					}, 60));
					break;

				case "BINARY_DOUBLE":
					items.Add(new WeightedListItem(new List<WeightedListItem>
					{
						new WeightedListItem(1.0, 5),
						new WeightedListItem(2.0, 20),
					}, 40));
					items.Add(new WeightedListItem(new List<WeightedListItem>
					{
						new WeightedListItem(3.0, 25),
						new WeightedListItem(4.0, 10),
						new WeightedListItem(5.0, 15),
					}, 60));
					break;

				// All character and large-text types share the same single-letter defaults.
				case "CHAR":
				case "VARCHAR":
				case "VARCHAR2":
				case "NCHAR":
				case "NVARCHAR2":
				case "LONG":
				case "CLOB":
				case "NCLOB":
					items.Add(new WeightedListItem(new List<WeightedListItem>
					{
						new WeightedListItem("A", 5),
						new WeightedListItem("B", 20),
					}, 40));
					items.Add(new WeightedListItem(new List<WeightedListItem>
					{
						new WeightedListItem("C", 25),
						new WeightedListItem("D", 10),
						new WeightedListItem("E", 15),
					}, 60));
					break;

				// For these date types the second group's weight is 5, not 60 as in the numeric
				// cases, and it holds two values rather than three.
				case "DATE":
				case "TIMESTAMP":
				case "TIMESTAMP WITH LOCAL TIME ZONE":
					items.Add(new WeightedListItem(new List<WeightedListItem>
					{
						new WeightedListItem(new DateTime(1970, 1, 1, 0, 0, 1), 5),
						new WeightedListItem(new DateTime(1999, 01, 01, 0, 0, 1), 20),
					}, 40));
					items.Add(new WeightedListItem(new List<WeightedListItem>
					{
						new WeightedListItem(new DateTime(2000, 1, 1, 1, 1, 1), 5),
						new WeightedListItem(new DateTime(2007, 7, 7, 7, 7, 7), 10),
					}, 5));
					break;

				case "time":
					items.Add(new WeightedListItem(new List<WeightedListItem>
					{
						new WeightedListItem(new TimeSpan(0, 0, 0, 1), 5),
						new WeightedListItem(new TimeSpan(0, 7, 7, 7), 20),
					}, 40));
					items.Add(new WeightedListItem(new List<WeightedListItem>
					{
						new WeightedListItem(new TimeSpan(0, 11, 11, 11), 5),
						new WeightedListItem(new TimeSpan(0, 12, 12, 12), 10),
					}, 5));
					break;

				// Values are DateTimeOffset with offsets of 0, 1, 7 and 11 hours, so this type
				// keeps its time zone, unlike the types in the DATE case.
				case "TIMESTAMP WITH TIME ZONE":
					items.Add(new WeightedListItem(new List<WeightedListItem>
					{
						new WeightedListItem(new DateTimeOffset(new DateTime(1970, 1, 1, 0, 0, 1), new TimeSpan(0, 0, 0, 0, 0)), 25),
						new WeightedListItem(new DateTimeOffset(new DateTime(1999, 1, 1, 0, 0, 1), new TimeSpan(0, 1, 0, 0, 0)), 15),
					}, 40));
					items.Add(new WeightedListItem(new List<WeightedListItem>
					{
						new WeightedListItem(new DateTimeOffset(new DateTime(2007, 7, 7, 7, 7, 7), new TimeSpan(0, 7, 0, 0, 0)), 5),
						new WeightedListItem(new DateTimeOffset(new DateTime(2011, 11, 11, 11, 11, 11), new TimeSpan(0, 11, 0, 0, 0)), 20),
					}, 5));
					break;

				// The second group's first entry is built with a negative first argument, -2, so
				// the defaults include one value built from a negative argument.
				case "INTERVAL YEAR TO MONTH":
					items.Add(new WeightedListItem(new List<WeightedListItem>
					{
						new WeightedListItem(new YMInterval(2, 5), 5),
						new WeightedListItem(new YMInterval(7, 7), 20),
					}, 40));
					items.Add(new WeightedListItem(new List<WeightedListItem>
					{
						new WeightedListItem(new YMInterval(-2, 11), 5),
						new WeightedListItem(new YMInterval(4, 8), 10),
					}, 5));
					break;

				// Uses the same TimeSpan defaults as the "time" case.
				case "INTERVAL DAY TO SECOND":
					items.Add(new WeightedListItem(new List<WeightedListItem>
					{
						new WeightedListItem(new TimeSpan(0, 0, 0, 1), 5),
						new WeightedListItem(new TimeSpan(0, 7, 7, 7), 20),
					}, 40));
					items.Add(new WeightedListItem(new List<WeightedListItem>
					{
						new WeightedListItem(new TimeSpan(0, 11, 11, 11), 5),
						new WeightedListItem(new TimeSpan(0, 12, 12, 12), 10),
					}, 5));
					break;

				case "BLOB":
				case "RAW":
				case "LONG RAW":
					// Each value is a one-byte array; the sums give the bytes 17, 34, 51, 68 and
					// 85.
					items.Add(new WeightedListItem(new List<WeightedListItem>
					{
						new WeightedListItem(new byte[] { 11 + 6 }, 5),
						new WeightedListItem(new byte[] { 22 + 12 }, 20),
					}, 40));
					items.Add(new WeightedListItem(new List<WeightedListItem>
					{
						new WeightedListItem(new byte[] { 33 + 18 }, 25),
						new WeightedListItem(new byte[] { 44 + 24 }, 10),
						new WeightedListItem(new byte[] { 55 + 30 }, 15),
					}, 60));
					break;

				// XML defaults are plain strings holding small well-formed fragments.
				case "XMLTYPE":
					items.Add(new WeightedListItem(new List<WeightedListItem>
					{
						 new WeightedListItem("<str_xml>1</str_xml>", 5),
						 new WeightedListItem("<str_xml>2</str_xml>", 20),
					}, 40));
					items.Add(new WeightedListItem(new List<WeightedListItem>
					{
						 new WeightedListItem("<str_xml>3</str_xml>", 25),
						 new WeightedListItem("<str_xml>4</str_xml>", 10),
						 new WeightedListItem("<str_xml>5</str_xml>", 15),
					}, 60));
					break;
			}

			// Type names that no case matches return this list empty.
			return items;
		}

		public override void Assign(DgColumn column, DgSettings settings)
		{
			// The base assignment runs first, and only then are precision and scale read from the
			// column's data type and stored.
			base.Assign(column, settings);

			column.DataType.GetPrecisionAndScaleForTransform(out var v11, out var v12);

			PrecisionForTransform = v11;
			ScaleForTransform = v12;
		}
	}
}

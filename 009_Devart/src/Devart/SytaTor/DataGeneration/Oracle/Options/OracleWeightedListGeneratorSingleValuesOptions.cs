/*
 * Provides Oracle default single values for weighted list generation and records precision and
 * scale for later use. Assign runs the base assignment, then asks the Oracle TransformHelper for
 * the precision and scale of the column's data type and caches them. The defaults override
 * switches on the type name and fills a list with typed sample values. Character types share
 * FillStringValues and binary types share FillBinaryValues. CLOB-like types choose between the two
 * through an IDgColumnTypeHelper resolved from Container.
 */
using System;
using System.Collections.Generic;

using Devart.SytaTor.DataGeneration.Generators.Oracle;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Oracle.Options
{
	[Serializable]
	public class OracleWeightedListGeneratorSingleValuesOptions : WeightedListGeneratorSingleValuesOptions
	{
		public OracleWeightedListGeneratorSingleValuesOptions()
		{
		}

		public OracleWeightedListGeneratorSingleValuesOptions(IIocContainer container) : base(container)
		{
		}

		public OracleWeightedListGeneratorSingleValuesOptions(DgColumn column, DgSettings settings)
			: base(column, settings)
		{
		}

		/// <summary>
		/// Both properties are set only by Assign and stay 0 until it runs. They come from
		/// TransformHelper, not from the DgColumnType.Precision and Scale that the defaults below
		/// read.
		/// </summary>
		internal int PrecisionForTransform { get; private set; }
		internal int ScaleForTransform { get; private set; }

		public override void Assign(DgColumn column, DgSettings settings)
		{
			// column.DataType is read directly below, so column must be non-null.
			base.Assign(column, settings);

			int precision;
			int scale;
			TransformHelper.Oracle.TransformHelper.GetPrecisionAndScale(column.DataType, out precision, out scale);
			this.PrecisionForTransform = precision;
			this.ScaleForTransform = scale;
		}

		protected override IEnumerable<WeightedListItem> GetWeightedListSingleValuesDefaults(DgColumnType dbColumnType)
		{
			var weightedListItems = new List<WeightedListItem>(3);
			switch (dbColumnType.Name)
			{
				// NUMBER(3,3) gives 0.1, 0.2 and 0.3, and NUMBER(5,4) gives 1, 2 and 3. No
				// precision, or any other split such as NUMBER(5,2), keeps 11, 22 and 33; a
				// missing scale counts as zero.
				case "NUMBER":
					decimal start, middle, end;
					start = 11M;
					middle = 22M;
					end = 33M;
					if (dbColumnType.Precision != null)
					{
						int scale = dbColumnType.Scale != null ? (int)dbColumnType.Scale : 0;
						if (dbColumnType.Precision == scale)
						{
							start = 0.1M;
							middle = 0.2M;
							end = 0.3M;
						}
						else if (dbColumnType.Precision > scale && scale > 0)
						{
							if (dbColumnType.Precision - scale == 1)
							{
								start = 1;
								middle = 2;
								end = 3;
							}
						}
					}
					// Values are paired with 25, 15 and 10 in the order start, middle, end.
					weightedListItems.Add(new WeightedListItem(start, 25));
					weightedListItems.Add(new WeightedListItem(middle, 15));
					weightedListItems.Add(new WeightedListItem(end, 10));
					break;

				case "FLOAT":
					weightedListItems.Add(new WeightedListItem(1M, 25));
					weightedListItems.Add(new WeightedListItem(2M, 15));
					weightedListItems.Add(new WeightedListItem(3M, 10));
					break;

				case "BINARY_FLOAT":
					weightedListItems.Add(new WeightedListItem(11f, 25));
					weightedListItems.Add(new WeightedListItem(22f, 15));
					weightedListItems.Add(new WeightedListItem(33f, 10));
					break;

				case "BINARY_DOUBLE":
					weightedListItems.Add(new WeightedListItem(11.0, 25));
					weightedListItems.Add(new WeightedListItem(22.0, 15));
					weightedListItems.Add(new WeightedListItem(33.0, 10));
					break;

				case "NCLOB":
				case "CLOB":
				case "LONG":
					// Container must be available at this point. The resolved helper decides
					// whether this type is filled with binary values or string values.
					var columnTypeHelper = Container.Resolve<IDgColumnTypeHelper>();
					if (columnTypeHelper.IsBinary(dbColumnType))
						FillBinaryValues(weightedListItems);
					else
						FillStringValues(weightedListItems);
					break;

				// These names always get string values, without the binary check.
				case "NCHAR":
				case "CHAR":
				case "VARCHAR":
				case "VARCHAR2":
				case "NVARCHAR2":
					FillStringValues(weightedListItems);
					break;

				case "DATE":
				case "TIMESTAMP":
				case "TIMESTAMP WITH LOCAL TIME ZONE":
					weightedListItems.Add(new WeightedListItem(new DateTime(1970, 1, 1, 0, 0, 1), 25));
					weightedListItems.Add(new WeightedListItem(new DateTime(2007, 7, 7, 7, 7, 7), 15));
					weightedListItems.Add(new WeightedListItem(new DateTime(2011, 11, 11, 11, 11, 11), 10));
					break;

				case "TIMESTAMP WITH TIME ZONE":
					weightedListItems.Add(new WeightedListItem(new DateTimeOffset(new DateTime(1970, 1, 1, 0, 0, 1), new TimeSpan(0, 0, 0)), 25));
					weightedListItems.Add(new WeightedListItem(new DateTimeOffset(new DateTime(2007, 7, 7, 7, 7, 7), new TimeSpan(-5, 0, 0)), 15));
					weightedListItems.Add(new WeightedListItem(new DateTimeOffset(new DateTime(2011, 11, 11, 11, 11, 11), new TimeSpan(11, 0, 0)), 10));
					break;

				case "INTERVAL DAY TO SECOND":
					weightedListItems.Add(new WeightedListItem(new TimeSpan(0, 0, 1), 25));
					weightedListItems.Add(new WeightedListItem(new TimeSpan(7, 7, 7), 15));
					weightedListItems.Add(new WeightedListItem(new TimeSpan(11, 11, 11), 10));
					break;

				// Unlike the other cases, this one adds four values, with 5, 20, 5 and 10 as the
				// second arguments.
				case "INTERVAL YEAR TO MONTH":
					weightedListItems.Add(new WeightedListItem(new YMInterval(2, 5), 5));
					weightedListItems.Add(new WeightedListItem(new YMInterval(7, 7), 20));
					weightedListItems.Add(new WeightedListItem(new YMInterval(-2, 11), 5));
					weightedListItems.Add(new WeightedListItem(new YMInterval(4, 8), 10));
					break;

				case "BLOB":
				case "LONG RAW":
				case "RAW":
					FillBinaryValues(weightedListItems);
					break;

				// XMLTYPE values are small XML fragments given as strings.
				case "XMLTYPE":
					weightedListItems.Add(new WeightedListItem(@"<str_xml>1</str_xml>", 25));
					weightedListItems.Add(new WeightedListItem(@"<str_xml>2</str_xml>", 15));
					weightedListItems.Add(new WeightedListItem(@"<str_xml>3</str_xml>", 10));
					break;
			}

			// An unlisted type name returns an empty list.
			return weightedListItems;
		}

		/// <summary>
		/// Appends the strings A, B and C with 25, 15 and 10. It is shared by the character types
		/// and by CLOB-like types that the helper reports as non-binary.
		/// </summary>
		private void FillStringValues(List<WeightedListItem> values)
		{
			values.Add(new WeightedListItem("A", 25));
			values.Add(new WeightedListItem("B", 15));
			values.Add(new WeightedListItem("C", 10));
		}

		/// <summary>
		/// Appends three single-byte arrays with 25, 15 and 10, creating a new array for each item.
		/// </summary>
		private void FillBinaryValues(List<WeightedListItem> values)
		{
			values.Add(new WeightedListItem(new byte[] { 17 }, 25));
			values.Add(new WeightedListItem(new byte[] { 34 }, 15));
			values.Add(new WeightedListItem(new byte[] { 51 }, 10));
		}
	}
}

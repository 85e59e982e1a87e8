using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Devart.SytaTor.DbObjectModels.Oracle
{
	/// <summary>
	/// One of Oracle's own (predefined) data types, by its name as the catalog writes it
	/// ("VARCHAR2", "TIMESTAMP WITH TIME ZONE", "INTERVAL DAY TO SECOND", …), with the dimensions
	/// a column or attribute gives it. What kind of type it is comes from the name.
	/// </summary>
	public class OracleDataTypeModel : DbObjectModel, IDataTypeModel
	{
		private static readonly HashSet<string> StringTypes = new HashSet<string>(StringComparer.Ordinal)
		{
			"CHAR", "NCHAR", "VARCHAR2", "NVARCHAR2", "VARCHAR", "CHARACTER", "CHARACTER VARYING", "CHAR VARYING",
			"NATIONAL CHARACTER", "NATIONAL CHAR", "NATIONAL CHARACTER VARYING", "NATIONAL CHAR VARYING", "NCHAR VARYING",
			"STRING"
		};

		private static readonly HashSet<string> NumericTypes = new HashSet<string>(StringComparer.Ordinal)
		{
			"NUMBER", "FLOAT", "BINARY_FLOAT", "BINARY_DOUBLE", "DECIMAL", "DEC", "NUMERIC", "INTEGER", "INT", "SMALLINT",
			"REAL", "DOUBLE PRECISION", "BINARY_INTEGER", "PLS_INTEGER", "NATURAL", "NATURALN", "POSITIVE", "POSITIVEN",
			"SIGNTYPE", "SIMPLE_INTEGER", "SIMPLE_FLOAT", "SIMPLE_DOUBLE"
		};

		private static readonly HashSet<string> TimeStampTypes = new HashSet<string>(StringComparer.Ordinal)
		{
			"TIMESTAMP", "TIMESTAMP WITH TIME ZONE", "TIMESTAMP WITH LOCAL TIME ZONE"
		};

		private static readonly HashSet<string> IntervalTypes = new HashSet<string>(StringComparer.Ordinal)
		{
			"INTERVAL YEAR TO MONTH", "INTERVAL DAY TO SECOND"
		};

		/// <summary>
		/// The types that take no length (numeric types with a precision and the date, time and
		/// interval types are told apart by their own flags).
		/// </summary>
		private static readonly HashSet<string> NonDimensionalTypes = new HashSet<string>(StringComparer.Ordinal)
		{
			"DATE", "CLOB", "NCLOB", "BLOB", "BFILE", "LONG", "LONG RAW", "ROWID", "MLSLABEL", "XMLTYPE", "BOOLEAN", "JSON",
			"BINARY_FLOAT", "BINARY_DOUBLE", "BINARY_INTEGER", "PLS_INTEGER", "NATURAL", "NATURALN", "POSITIVE", "POSITIVEN",
			"SIGNTYPE", "SIMPLE_INTEGER", "SIMPLE_FLOAT", "SIMPLE_DOUBLE", "INTEGER", "INT", "SMALLINT", "REAL",
			"DOUBLE PRECISION"
		};

		/// <summary>
		/// The other predefined types (those with a length but no kind of their own).
		/// </summary>
		private static readonly HashSet<string> OtherTypes = new HashSet<string>(StringComparer.Ordinal)
		{
			"RAW", "UROWID"
		};

		private static readonly Regex Parenthesized = new Regex(@"\([^)]*\)", RegexOptions.Compiled);

		private static readonly Regex Spaces = new Regex(@"\s+", RegexOptions.Compiled);

		public OracleDataTypeModel(string name, ILocation location)
			: this((ObjectModelName)null, location)
		{
			Name = name;
		}

		public OracleDataTypeModel(ObjectModelName name, ILocation location)
			: base(name, location, DbObjectType.DataType)
		{
		}

		public int? Length { get; set; }

		public int? Precision { get; set; }

		public int? Scale { get; set; }

		/// <summary>
		/// A character string type (CHAR, NCHAR, VARCHAR2, NVARCHAR2, VARCHAR, …).
		/// </summary>
		public bool IsString
		{
			get
			{
				return StringTypes.Contains(Normalize(Name));
			}
		}

		/// <summary>
		/// A numeric type (NUMBER, FLOAT, BINARY_FLOAT, BINARY_DOUBLE, INTEGER, …), which has a
		/// precision and scale rather than a length.
		/// </summary>
		public bool IsFloat
		{
			get
			{
				return NumericTypes.Contains(Normalize(Name));
			}
		}

		/// <summary>
		/// TIMESTAMP, with or without a (local) time zone.
		/// </summary>
		public bool IsTimeStamp
		{
			get
			{
				return TimeStampTypes.Contains(Normalize(Name));
			}
		}

		/// <summary>
		/// INTERVAL YEAR TO MONTH or INTERVAL DAY TO SECOND.
		/// </summary>
		public bool IsInterval
		{
			get
			{
				return IntervalTypes.Contains(Normalize(Name));
			}
		}

		/// <summary>
		/// A type without a length (DATE, CLOB, BLOB, NCLOB, LONG, ROWID, XMLTYPE, BINARY_FLOAT,
		/// BINARY_DOUBLE, …).
		/// </summary>
		public bool IsNonDimentional
		{
			get
			{
				return NonDimensionalTypes.Contains(Normalize(Name));
			}
		}

		/// <summary>
		/// True when the name (case ignored, any parenthesized dimensions left out, as in
		/// "TIMESTAMP(6) WITH TIME ZONE") is one of Oracle's own data types.
		/// </summary>
		public static bool IsPredefined(string name)
		{
			string normalized = Normalize(name);
			return normalized.Length != 0
				&& (StringTypes.Contains(normalized) || NumericTypes.Contains(normalized) || TimeStampTypes.Contains(normalized)
					|| IntervalTypes.Contains(normalized) || NonDimensionalTypes.Contains(normalized) || OtherTypes.Contains(normalized));
		}

		/// <summary>
		/// The name in upper case, with parenthesized text left out and the words one space
		/// apart; "" for null.
		/// </summary>
		private static string Normalize(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return string.Empty;
			}
			string bare = Parenthesized.Replace(name, " ");
			return Spaces.Replace(bare, " ").Trim().ToUpperInvariant();
		}
	}
}

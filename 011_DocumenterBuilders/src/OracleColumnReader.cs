/*
 * Builds an Oracle column model from the current row of a column-metadata reader. ReadColumn reads
 * the name and data type, then resolves the type through the context's type helper. It passes a
 * ReferenceContext whose callback turns the stripped type name into a predefined-type reference.
 * It then fills dimensions by type category, followed by nullability, default, character
 * semantics, REF marker, default-on-null and in-memory compression. Defaults ending in NEXTVAL or
 * CURRVAL are also turned into sequence references by SetSequenceDefault.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Devart.SytaTor;
using Devart.SytaTor.DbObjectModels;
using Devart.SytaTor.DbObjectModels.Oracle;
using Devart.SytaTor.DbObjects.Oracle;
using Devart.Shell;

namespace DocumenterBuilders
{
	/// <summary>
	/// ReadColumn never advances the reader, so callers must position it on a row before each call.
	/// </summary>
	internal abstract class OracleColumnReader : RepositoryObjectBase
	{
		protected OracleColumnReader(DbObjectType objectType, string name) : base(objectType, name)
		{
		}

		protected OracleColumnModel ReadColumn(IDataReader reader)
		{
			// Holds the stripped type name so the callback given to CreateTypeReference can build
			// its reference from it.
			OracleColumnReader.ReferenceContext context = new OracleColumnReader.ReferenceContext();
			OracleColumnModel oracleColumnModel = new OracleColumnModel(new ObjectModelName(Context.NameConverter, null), GetParentModel());
			oracleColumnModel.Name = reader.GetString(reader.GetOrdinal("COLUMN_NAME"));
			// The type name is kept without its parenthesized part, because dimensions are read
			// from separate columns below.
			context.TypeName = RepositoryObjectBase.RemoveParenthesizedText(reader.GetString(reader.GetOrdinal("DATA_TYPE")));
			IDbObjectReference dbObjectReference = Context.TypeHelper.CreateTypeReference(new List<Tuple<DataTypeModelProperty, string>>
			{
				Tuple.Create(DataTypeModelProperty.Name, context.TypeName)
			}, Context.ServerInfo, context.CreateReference);
			// When the resolved object is null, every dimension is skipped, but the reference is
			// still assigned to the column.
			OracleDataTypeModel oracleDataTypeModel = (OracleDataTypeModel)dbObjectReference.Object;
			if (oracleDataTypeModel != null)
			{
				if (oracleDataTypeModel.IsFloat)
				{
					// A NULL scale or precision leaves that property unset rather than zero.
					object value = reader.GetValue(reader.GetOrdinal("DATA_SCALE"));
					if (value != DBNull.Value)
					{
						oracleDataTypeModel.Scale = Convert.ToInt32(value);
					}
					value = reader.GetValue(reader.GetOrdinal("DATA_PRECISION"));
					if (value != DBNull.Value)
					{
						oracleDataTypeModel.Precision = Convert.ToInt32(value);
					}
				}
				else if (oracleDataTypeModel.IsTimeStamp || oracleDataTypeModel.IsInterval)
				{
					object value2 = reader.GetValue(reader.GetOrdinal("DATA_PRECISION"));
					if (value2 != DBNull.Value)
					{
						oracleDataTypeModel.Precision = Convert.ToInt32(value2);
					}
					// Only timestamps and INTERVAL DAY TO SECOND receive a scale, read here
					// without a NULL check.
					if (oracleDataTypeModel.IsTimeStamp || string.Equals(oracleDataTypeModel.Name, "INTERVAL DAY TO SECOND", StringComparison.Ordinal))
					{
						oracleDataTypeModel.Scale = reader.GetInt32(reader.GetOrdinal("DATA_SCALE"));
					}
				}
				else if (!oracleDataTypeModel.IsNonDimentional)
				{
					// On servers whose version number is 90000 or above, string types take
					// CHAR_LENGTH; every other dimensional type takes DATA_LENGTH.
					if (Context.ServerInfo.ServerVersionNumber >= 90000 && oracleDataTypeModel.IsString)
					{
						oracleDataTypeModel.Length = reader.GetInt32(reader.GetOrdinal("CHAR_LENGTH"));
					}
					else
					{
						oracleDataTypeModel.Length = reader.GetInt32(reader.GetOrdinal("DATA_LENGTH"));
					}
				}
			}
			oracleColumnModel.DataType = dbObjectReference;
			// DATA_TYPE_OWNER is read for every type except XMLTYPE.
			if (context.TypeName != "XMLTYPE")
			{
				oracleColumnModel.DataTypeOwner = reader.GetString(reader.GetOrdinal("DATA_TYPE_OWNER"));
			}
			if (Context.ServerInfo.IsPropertySupported("SupportsCharLengthSemantics"))
			{
				int ordinal = reader.GetOrdinal("CHAR_USED");
				if (ordinal != -1)
				{
					string text = reader.GetString(ordinal);
					if (!string.IsNullOrEmpty(text))
					{
						// The comparison ignores case, so "b" or "B" gives Byte and any other
						// non-empty value gives Char; an empty value leaves CharUsed unset.
						if (string.Compare(text, "B", true) == 0)
						{
							oracleColumnModel.CharUsed = "Byte";
						}
						else
						{
							oracleColumnModel.CharUsed = "Char";
						}
					}
				}
			}
			oracleColumnModel.Nullable = reader.GetString(reader.GetOrdinal("NULLABLE")) == "Y";
			// Trailing newlines, tabs and spaces are trimmed so the EndsWith check sees the real
			// end, e.g. "SEQ1.NEXTVAL\n" becomes "SEQ1.NEXTVAL" and matches.
			oracleColumnModel.DefaultValue = reader.GetString(reader.GetOrdinal("DATA_DEFAULT")).TrimEnd('\n', '\r', '\t', ' ');
			if (OracleColumnReader.IsSequenceDefault(oracleColumnModel.DefaultValue))
			{
				this.SetSequenceDefault(oracleColumnModel);
			}
			string @string = reader.GetString(reader.GetOrdinal("DATA_TYPE_MOD"));
			oracleColumnModel.IsReference = @string == "REF";
			if (Context.ServerInfo.IsPropertySupported("SupportsColumnDefaultOnNull"))
			{
				// Left null when the server lacks default-on-null support, so unsupported differs
				// from false.
				oracleColumnModel.IsDefaultOnNulls = new bool?(string.Equals(reader.GetString(reader.GetOrdinal("DEFAULT_ON_NULL")), "YES", StringComparison.OrdinalIgnoreCase));
			}
			// The column-presence check keeps readers without INMEMORY_COMPRESSION from reaching
			// the lookup.
			if (Context.ServerInfo.IsPropertySupported("SupportsInMemoryColumnStore") && FindFieldIndex(reader, "INMEMORY_COMPRESSION") >= 0)
			{
				string text2 = ReaderExtensions.GetValueOrDefault<string>(reader, "INMEMORY_COMPRESSION", null);
				// In-memory is on for any non-empty value other than "NO INMEMORY".
				oracleColumnModel.InMemoryObjectOptions.InMemory = (!string.IsNullOrEmpty(text2) && !string.Equals(text2, "NO INMEMORY", StringComparison.OrdinalIgnoreCase));
				if (oracleColumnModel.InMemoryObjectOptions.InMemory)
				{
					if (string.Equals(text2, "DEFAULT", StringComparison.OrdinalIgnoreCase) || string.Equals(text2, "UNSPECIFIED", StringComparison.OrdinalIgnoreCase))
					{
						oracleColumnModel.InMemoryObjectOptions.InMemoryCompressionTarget = InMemoryCompressionTargetType.Default;
						oracleColumnModel.InMemoryObjectOptions.InMemoryCompressionLevel = InMemoryCompressionLevelType.Unspecified;
					}
					else
					{
						// Words are split on spaces, e.g. "FOR QUERY LOW" gives target from
						// "QUERY" and level from "LOW"; two words set only the target.
						string[] array = text2.Split(new char[]
						{
							' '
						});
						oracleColumnModel.InMemoryObjectOptions.InMemoryCompressionTarget = OracleTableUtils.ParseInMemoryCompressionTarget(array[1]);
						if (array.Length > 2)
						{
							oracleColumnModel.InMemoryObjectOptions.InMemoryCompressionLevel = OracleTableUtils.ParseInMemoryCompressionLevel(array[2]);
						}
					}
				}
			}
			return oracleColumnModel;
		}

		private static bool IsSequenceDefault(string defaultValue)
		{
			if (string.IsNullOrEmpty(defaultValue))
			{
				return false;
			}
			return defaultValue.EndsWith("NEXTVAL", StringComparison.Ordinal) || defaultValue.EndsWith("CURRVAL", StringComparison.Ordinal);
		}

		private void SetSequenceDefault(OracleColumnModel column)
		{
			// A split of "S.SEQ1.NEXTVAL" yields three parts, giving schema S and sequence SEQ1;
			// "SEQ1.NEXTVAL" yields two, giving SEQ1 with no schema.
			string[] array = Context.NameConverter.Split(column.DefaultValue, true, true);
			if (array.Length < 3)
			{
				column.SequenceAsDefaultValue = this.CreateReference(null, Context.NameConverter.Validate(array[0], ValidateOptions.Unquote | ValidateOptions.Normalize, null), DbObjectType.Sequence, DbObjectReferenceType.Unknown);
				return;
			}
			column.SequenceAsDefaultValue = this.CreateReference(array[0], Context.NameConverter.Validate(array[1], ValidateOptions.Unquote | ValidateOptions.Normalize, null), DbObjectType.Sequence, DbObjectReferenceType.Unknown);
		}

		private sealed class ReferenceContext
		{
			public string TypeName;

			public ReferenceContext()
			{
			}

			/// <summary>
			/// The names, span and description arguments are ignored; each call returns a
			/// predefined-type reference named by TypeName with the given object type.
			/// </summary>
			internal IDbObjectReference CreateReference(IList<string> names, TextSpan span, DbObjectType type, DbObjectReferenceType description)
			{
				return new DbObjectReference
				{
					Name = this.TypeName,
					ReferenceType = DbObjectReferenceType.PredefinedType,
					ObjectType = type
				};
			}
		}
	}
}

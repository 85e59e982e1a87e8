using System;
using Devart.SytaTor.DataGeneration.Enums;

namespace Devart.SytaTor.DataGeneration.Interfaces
{
	/// <summary>
	/// What the provider knows of its column types: their kind, limits, defaults and masks.
	/// </summary>
	public interface IDgColumnTypeHelper
	{
		ValueDistributionMode CheckDefaultValueDistributionMode(DgColumnType columnType, ValueDistributionMode mode);

		string GetTypeString(DgColumnType columnType);

		/// <summary>
		/// The smallest and largest values the type holds; (null, null) when it has none.
		/// </summary>
		Tuple<object, object> GetMinMaxValues(DgColumnType columnType);

		object GetIncrement(DgColumnType columnType);

		int GetPrecision(DgColumnType columnType);

		int GetPreferredMaxSize(DgColumnType columnType);

		string GetColumnDefaultValue(DgColumn column);

		bool IsEmptyStringSupported(DgColumnType columnType);

		bool IsInteger(DgColumnType columnType);

		bool IsFloat(DgColumnType columnType);

		bool IsNumeric(DgColumnType columnType);

		bool IsDateTimeOffset(DgColumnType columnType);

		bool IsDateTime(DgColumnType columnType);

		bool IsString(DgColumnType columnType);

		bool IsText(DgColumnType columnType);

		bool IsBinary(DgColumnType columnType);

		bool IsBlob(DgColumnType columnType);

		bool IsTimeSpan(DgColumnType columnType);

		bool IsUnsigned(DgColumnType columnType);

		bool IsLogical(DgColumnType columnType);

		bool IsXml(DgColumnType columnType);

		bool IsKnownType(DgColumnType columnType);

		IDgDataAlgebra GetDataAlgebra(DgColumnType columnType);

		string GetColumnTypeMask(DgColumnType columnType);

		/// <summary>
		/// The largest value the column holds in the database.
		/// </summary>
		object GetMaxValueInDbForColumn(DgColumn column, DgSettings settings);
	}
}

using System;
using Devart.Data.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle
{
	/// <summary>
	/// The provider converters of the character and INTERVAL DAY TO SECOND columns.
	/// </summary>
	internal partial class DatabaseValueConverter
	{
		/// <summary>
		/// A character column's value: its text, cut to the column's length (ConvertToString).
		/// </summary>
		private bool HQQx(DgColumnType columnType, object value, out object result)
		{
			return ConvertToString(columnType, value, out result);
		}

		/// <summary>
		/// An INTERVAL DAY TO SECOND column's value: a TimeSpan, or the text of one, as the provider's
		/// interval; a provider interval as it is.
		/// </summary>
		private bool WQQb(DgColumnType columnType, object value, out object result)
		{
			if (!ConvertToDaySecondInterval(columnType, value, out result))
			{
				return false;
			}
			if (result is TimeSpan)
			{
				result = new OracleIntervalDS((TimeSpan)result);
			}
			return true;
		}
	}
}

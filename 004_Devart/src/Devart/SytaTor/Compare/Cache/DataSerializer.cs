using System;
using System.Globalization;

namespace Devart.SytaTor.Compare.Cache
{
	/// <summary>
	/// A value as text: null as null, a number in invariant notation, a date as "yyyy-MM-dd
	/// HH:mm:ss", bytes in hexadecimal, another value as its text.
	/// </summary>
	public class DataSerializer : IDataSerializer
	{
		public string Serialize(object value)
		{
			if (value == null || value is DBNull)
			{
				return null;
			}
			if (value is byte[] bytes)
			{
				return BitConverter.ToString(bytes).Replace("-", string.Empty);
			}
			if (value is DateTime date)
			{
				return date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			}
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}
	}
}

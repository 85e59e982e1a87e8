using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// The combinations of values one group of columns has had. Values are kept as text: the
	/// provider's own types (IsProviderSpecificType) by their ToString, bytes in hex, other values
	/// as the invariant culture writes them.
	/// </summary>
	public class CacheDataSource
	{
		private readonly HashSet<string> keys = new HashSet<string>();

		/// <summary>
		/// Keeps the combination; false when it was kept before.
		/// </summary>
		public bool Add(IEnumerable<object> values)
		{
			return keys.Add(string.Join("\u0001", values.Select(GetKey)));
		}

		public bool Contains(IEnumerable<object> values)
		{
			return keys.Contains(string.Join("\u0001", values.Select(GetKey)));
		}

		protected virtual bool IsProviderSpecificType(Type type)
		{
			return false;
		}

		private string GetKey(object value)
		{
			if (value == null || value is DBNull)
			{
				return "\u0000";
			}
			if (IsProviderSpecificType(value.GetType()))
			{
				return value.ToString();
			}
			var bytes = value as byte[];
			if (bytes != null)
			{
				return BitConverter.ToString(bytes);
			}
			var formattable = value as IFormattable;
			return formattable != null ? formattable.ToString(null, CultureInfo.InvariantCulture) : value.ToString();
		}
	}
}

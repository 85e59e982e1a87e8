using System;
using System.Text;

namespace Devart.SytaTor
{
	/// <summary>
	/// A large value of a data comparison's cell: as text its content's text (bytes read as UTF-8),
	/// as binary its bytes in hexadecimal (a text's UTF-8 bytes).
	/// </summary>
	public class Lob : ILobData
	{
		public Lob(bool isSource)
		{
			IsSource = isSource;
		}

		public bool IsSource { get; }

		public object Content { get; set; }

		public virtual object GetFormattedValue(LobFormat format)
		{
			if (Content == null || Content is DBNull)
			{
				return null;
			}
			if (format == LobFormat.Binary)
			{
				return AsBinary(Content);
			}
			return Content is byte[] bytes ? Encoding.UTF8.GetString(bytes) : Convert.ToString(Content);
		}

		public void Dispose()
		{
			Dispose(true);
		}

		public override string ToString()
		{
			return Convert.ToString(GetFormattedValue(LobFormatDetector.Detect(Content)));
		}

		protected virtual void Dispose(bool disposing)
		{
		}

		/// <summary>
		/// The value's bytes (a text's UTF-8 ones) in hexadecimal.
		/// </summary>
		protected static string AsBinary(object value)
		{
			byte[] bytes = value as byte[] ?? Encoding.UTF8.GetBytes(Convert.ToString(value));
			return "0x" + BitConverter.ToString(bytes).Replace("-", string.Empty);
		}
	}
}

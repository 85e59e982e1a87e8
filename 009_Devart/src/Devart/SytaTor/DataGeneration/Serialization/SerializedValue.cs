using System;
using System.Xml;
using System.Xml.Serialization;

namespace Devart.SytaTor.DataGeneration.Serialization
{
	/// <summary>
	/// A value XmlSerializer can't write in an option of type object (a TimeSpan, a DateTimeOffset)
	/// as its XML text: DocSerializeModel puts it in the value's place while a .dgen document is
	/// written, and the value back in its place once one is read.
	/// </summary>
	public abstract class SerializedValue
	{
		[XmlText]
		public string Text { get; set; }

		public abstract object GetValue();

		/// <summary>
		/// The stand-in of the value; null for a value XmlSerializer writes itself.
		/// </summary>
		public static SerializedValue Create(object value)
		{
			switch (value)
			{
				case TimeSpan timeSpan:
					return new TimeSpanValue { Text = XmlConvert.ToString(timeSpan) };
				case DateTimeOffset dateTimeOffset:
					return new DateTimeOffsetValue { Text = XmlConvert.ToString(dateTimeOffset) };
				default:
					return null;
			}
		}
	}
}

using System.Xml;

namespace Devart.SytaTor.DataGeneration.Serialization
{
	/// <summary>
	/// A DateTimeOffset of an option, as an XML date and time with its offset.
	/// </summary>
	public class DateTimeOffsetValue : SerializedValue
	{
		public override object GetValue()
		{
			return XmlConvert.ToDateTimeOffset(Text);
		}
	}
}

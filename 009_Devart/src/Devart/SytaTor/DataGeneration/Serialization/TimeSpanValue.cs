using System.Xml;

namespace Devart.SytaTor.DataGeneration.Serialization
{
	/// <summary>
	/// A TimeSpan of an option, as an XML duration.
	/// </summary>
	public class TimeSpanValue : SerializedValue
	{
		public override object GetValue()
		{
			return XmlConvert.ToTimeSpan(Text);
		}
	}
}

using System;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The options of XML documents: the root element's name and the number of elements under it.
	/// </summary>
	[Serializable]
	public class XmlGeneratorOptions : StringGeneratorOptions
	{
		public XmlGeneratorOptions()
		{
		}

		public XmlGeneratorOptions(IIocContainer container, DgColumn column)
			: base(container, column)
		{
		}

		public string RootElement { get; set; } = "root";

		public int MinElements { get; set; } = 1;

		public int MaxElements { get; set; } = 5;
	}
}

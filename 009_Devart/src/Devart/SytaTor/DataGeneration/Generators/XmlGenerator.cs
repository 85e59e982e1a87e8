using System.Xml;
using System.Xml.Linq;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives XML documents: the root element with from the least to the greatest number of elements
	/// named and filled with lorem ipsum words; elements are left out from the end while the
	/// document is longer than the greatest length.
	/// </summary>
	public class XmlGenerator : DataGenerator<string>
	{
		public XmlGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string GenerateNextRandom(IDgContext context)
		{
			var xmlOptions = (XmlGeneratorOptions)options;
			var root = new XElement(XmlConvert.EncodeLocalName(string.IsNullOrEmpty(xmlOptions.RootElement) ? "root" : xmlOptions.RootElement));
			for (int count = Random.Next(xmlOptions.MinElements, System.Math.Max(xmlOptions.MinElements, xmlOptions.MaxElements) + 1); count > 0; count--)
			{
				root.Add(new XElement(Word(), Word() + " " + Word()));
			}
			string text = root.ToString(SaveOptions.DisableFormatting);
			while (xmlOptions.MaxStringLenght > 0 && text.Length > xmlOptions.MaxStringLenght && root.LastNode != null)
			{
				root.LastNode.Remove();
				text = root.ToString(SaveOptions.DisableFormatting);
			}
			return text;
		}

		private string Word()
		{
			return LoremIpsumGenerator.Words[Random.Next(0, LoremIpsumGenerator.Words.Length)];
		}
	}
}

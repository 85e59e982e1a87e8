using System;
using System.Xml.Serialization;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Serialization
{
	/// <summary>
	/// A column of a .dgen document: whether it is filled, its generator's Guid and options.
	/// </summary>
	public class DocColumnModel
	{
		[XmlAttribute]
		public string Name { get; set; }

		[XmlAttribute]
		public bool Checked { get; set; }

		[XmlAttribute]
		public Guid Generator { get; set; }

		public GeneratorOptions GeneratorOptions { get; set; }
	}
}

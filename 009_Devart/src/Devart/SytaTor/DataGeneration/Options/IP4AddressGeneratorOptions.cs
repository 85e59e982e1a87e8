using System;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration.Options
{
	/// <summary>
	/// The options of IPv4 addresses: the range they are drawn from, in dotted form.
	/// </summary>
	[Serializable]
	public class IP4AddressGeneratorOptions : StringGeneratorOptions
	{
		public IP4AddressGeneratorOptions()
		{
		}

		public IP4AddressGeneratorOptions(IIocContainer container, DgColumn column)
			: base(container, column)
		{
		}

		public string MinAddress { get; set; } = "1.0.0.1";

		public string MaxAddress { get; set; } = "223.255.255.254";
	}
}

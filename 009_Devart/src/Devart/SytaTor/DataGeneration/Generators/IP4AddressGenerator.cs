/*
 * Draws a random IPv4 address between the two addresses in IP4AddressGeneratorOptions. It turns
 * both into 32-bit numbers, picks a number between them and writes it back as four dotted octets.
 */
using System;
using System.Linq;
using System.Net;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives IPv4 addresses in dotted form from the options' least to their greatest address.
	/// </summary>
	[DgInfo(Name = "GeneratorNameIP4Address", Description = "GeneratorDescriptionIP4Address", ResourceSource = typeof(GeneratorsSR))]
	[DgOptionsType(typeof(IP4AddressGeneratorOptions))]
	public class IP4AddressGenerator : DataGenerator<string>
	{
		public IP4AddressGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override string GenerateNextRandom(IDgContext context)
		{
			var addressOptions = (IP4AddressGeneratorOptions)options;
			long min = ToNumber(addressOptions.MinAddress);
			// A max below min is raised to min, so the range never runs backwards.
			long max = Math.Max(min, ToNumber(addressOptions.MaxAddress));
			long address = Random.Next(min, max);
			// Takes each octet from the high byte down: 3232235777 gives 192.168.1.1.
			return string.Join(".", new[] { 24, 16, 8, 0 }.Select(shift => (address >> shift) & 255));
		}

		private static long ToNumber(string address)
		{
			return IPAddress.Parse(address).GetAddressBytes().Aggregate(0L, (number, part) => number * 256 + part);
		}
	}
}

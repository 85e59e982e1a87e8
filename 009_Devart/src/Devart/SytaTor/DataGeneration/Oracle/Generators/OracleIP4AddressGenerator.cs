/*
 * Subclasses IP4AddressGenerator for Oracle without new behaviour, adding only a column-name
 * pattern and a view and view-model pair for its options.
 */
using System;
using System.Runtime.InteropServices;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Views;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.DataGeneration.Oracle.Generators
{
	/// <summary>
	/// Matches columns against ip.*v4 with MinLen 15 and priority 95, the highest priority in these
	/// files.
	/// </summary>
	[DgMatchPattern(Table = ".*", Column = "ip.*v4", MinLen = 15, Priority = 95)]
	[DgOptionView(typeof(IP4AddressGeneratorView), ViewModelType = typeof(IP4AddressOptionsViewModel))]
	[Guid("cead16c2-f780-4e6b-88a4-92ebe347f24e")]
	public class OracleIP4AddressGenerator : IP4AddressGenerator
	{
		public OracleIP4AddressGenerator(IGeneratorOptions options) : base(options)
		{
		}
	}
}

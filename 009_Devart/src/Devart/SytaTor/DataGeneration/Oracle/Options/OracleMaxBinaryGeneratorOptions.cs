using System;
using Devart.SytaTor.DataGeneration.Generators;
using Devart.SytaTor.DataGeneration;


namespace Devart.SytaTor.DataGeneration.Oracle.Options
{
	[Serializable]
	public class OracleMaxBinaryGeneratorOptions : OracleBinaryGeneratorOptions
	{

		/// <summary>Default constructor</summary>
		public OracleMaxBinaryGeneratorOptions()
			: base()
		{ }

		/// <summary>Construct Base64 generator with column specified.</summary>
		/// <param name="column">Database column</param>
		public OracleMaxBinaryGeneratorOptions(Devart.Shell.IIocContainer container, DgColumn column) : base(container, column) { }

		/// <summary>
		/// Gets maximum length of values allowed; setting it has no effect.
		/// </summary>
		public override int MaxAllowedLength
		{
			// Always 4000, whatever the column's declared size.
			get
			{
				return 4000;
			}
			// Assigned values are discarded so the fixed limit above cannot be changed.
			set
			{
			}
		}


	}
}

using System;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Gives the options' constant to every row; DBNull.Value for a null constant.
	/// </summary>
	[DgInfo(Name = "GeneratorNameConstant", Description = "GeneratorDescriptionConstant", ResourceSource = typeof(GeneratorsSR))]
	public class ConstantGenerator : DataGenerator<object>
	{
		public ConstantGenerator(IGeneratorOptions options)
			: base(options)
		{
		}

		protected override object GenerateNextRandom(IDgContext context)
		{
			return ((ConstantGeneratorOptions)options).UserDefinedConstant ?? DBNull.Value;
		}
	}
}

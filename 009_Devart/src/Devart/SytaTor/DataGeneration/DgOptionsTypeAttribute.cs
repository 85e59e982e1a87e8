using System;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// The class of the generator's options.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class DgOptionsTypeAttribute : Attribute
	{
		public DgOptionsTypeAttribute(Type optionsType)
		{
			OptionsType = optionsType;
		}

		public Type OptionsType { get; }
	}
}

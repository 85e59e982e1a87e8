using System;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// The generator's name and description: keys of the ResourceSource class's texts (or the
	/// texts themselves without one); IsBaseGenerator marks the generator a column of its types gets
	/// by default.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class DgInfoAttribute : Attribute
	{
		public string Name { get; set; }

		public string Description { get; set; }

		public Type ResourceSource { get; set; }

		public bool IsBaseGenerator { get; set; }
	}
}

using System;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// Names a column type ("NUMBER") the generator serves; once for each type.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class DgGeneratedTypeAttribute : Attribute
	{
		public DgGeneratedTypeAttribute(string typeName)
		{
			TypeName = typeName;
		}

		public string TypeName { get; }
	}
}

using System;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// Keeps a class out of the generators' registration.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class DgRegisterIgnoreAttribute : Attribute
	{
	}
}

using System;
using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// An option's display name: the resource class's property named by the key.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public class NameAttribute : StringResourceAttribute
	{
		public NameAttribute(Type resource, string key)
			: base(resource, key)
		{
		}
	}
}

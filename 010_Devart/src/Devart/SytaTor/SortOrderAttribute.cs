using System;

namespace Devart.SytaTor
{
	/// <summary>
	/// An option's place among the options of its group that a page shows (lower first).
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public class SortOrderAttribute : Attribute
	{
		public SortOrderAttribute(int order)
		{
			Order = order;
		}

		public int Order { get; }
	}
}

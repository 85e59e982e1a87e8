using System;

namespace Devart.SytaTor.ExecutionListener.ExecutionWarnings
{
	/// <summary>
	/// Marks an exported rule: the category it is parsed in and its name, which is also the code
	/// of its warning. The display name and description are properties of the resource classes.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public class RuleAttribute : Attribute
	{
		public RuleAttribute(string categoryId, string name)
		{
			CategoryId = new Guid(categoryId);
			Name = name;
		}

		public Guid CategoryId { get; }

		public string Name { get; }

		public string DisplayNameProperty { get; set; }

		public Type DisplayNameResource { get; set; }

		public string DescriptionProperty { get; set; }

		public Type DescriptionResource { get; set; }
	}
}

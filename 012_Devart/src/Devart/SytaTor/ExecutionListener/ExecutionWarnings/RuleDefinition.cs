using System;
using System.Reflection;
using Devart.Shell;
using Devart.SytaTor.ExecutionListener.Interfaces;

namespace Devart.SytaTor.ExecutionListener.ExecutionWarnings
{
	/// <summary>
	/// An exported rule type for one provider, with its on/off switch (the Execution Warnings
	/// option page sets it).
	/// </summary>
	public class RuleDefinition
	{
		public RuleDefinition(Type ruleType)
		{
			RuleType = ruleType;
			RuleAttribute attribute = ruleType.GetCustomAttribute<RuleAttribute>();
			CategoryId = attribute.CategoryId;
			Name = attribute.Name;
			DisplayName = ResourceText.Get(attribute.DisplayNameResource, attribute.DisplayNameProperty ?? attribute.Name);
		}

		public Type RuleType { get; }

		public Guid CategoryId { get; }

		public string Name { get; }

		public string DisplayName { get; }

		public bool Enabled { get; set; } = true;

		public BaseRule CreateRule(IParsingContext context)
		{
			return (BaseRule)Activator.CreateInstance(RuleType, context);
		}
	}
}

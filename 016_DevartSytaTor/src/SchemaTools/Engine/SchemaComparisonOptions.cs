using System;
using System.Collections.Generic;
using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// Script options by name: those set here, then those of the groups registered, in the order
	/// registered.
	/// </summary>
	public class SchemaComparisonOptions : ISchemaComparisonOptions
	{
		private readonly Dictionary<string, object> values = new Dictionary<string, object>();
		private readonly List<IOptionGroup> groups = new List<IOptionGroup>();

		public void RegisterOptionGroup(IOptionGroup optionGroup)
		{
			groups.Add(optionGroup);
		}

		public object GetValue(string optionName)
		{
			if (values.TryGetValue(optionName, out object value))
			{
				return value;
			}
			IOptionGroup group = groups.Find(g => g.IsOptionSupported(optionName));
			if (group == null)
			{
				throw new ArgumentException(string.Format(SchemaTools.SchemaExportRes.NoSuchOption, optionName), nameof(optionName));
			}
			return group.GetValue(optionName);
		}

		/// <summary>
		/// Sets the option here, whatever the groups hold.
		/// </summary>
		public void SetValue(string optionName, object value)
		{
			values[optionName] = value;
		}

		public bool IsOptionSupported(string optionName)
		{
			return values.ContainsKey(optionName) || groups.Exists(g => g.IsOptionSupported(optionName));
		}
	}
}

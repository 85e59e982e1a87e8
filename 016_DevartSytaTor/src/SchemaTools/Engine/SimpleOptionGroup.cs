/*
 * Keeps option values in a dictionary by name. AddOption declares an option; after that, only
 * declared names can be read, changed or reported as supported. The default comparer is used, so
 * names are case-sensitive and a null name throws ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using Devart.Shell;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// Options by name, as they are added.
	/// </summary>
	public class SimpleOptionGroup : IOptionGroup
	{
		private readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public void AddOption(string optionName, object value)
		{
			// The indexer overwrites, so adding the same name twice keeps the last value without
			// an error.
			values[optionName] = value;
		}

		public object GetValue(string optionName)
		{
			if (!values.TryGetValue(optionName, out object value))
			{
				throw new ArgumentException(string.Format(SchemaExportRes.NoSuchOption, optionName), nameof(optionName));
			}
			return value;
		}

		public void SetValue(string optionName, object value)
		{
			// SetValue never creates an option; an undeclared name throws the same
			// ArgumentException as GetValue.
			if (!values.ContainsKey(optionName))
			{
				throw new ArgumentException(string.Format(SchemaExportRes.NoSuchOption, optionName), nameof(optionName));
			}
			values[optionName] = value;
		}

		public bool IsOptionSupported(string optionName)
		{
			return values.ContainsKey(optionName);
		}
	}
}

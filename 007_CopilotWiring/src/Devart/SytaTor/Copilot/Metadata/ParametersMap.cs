using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Devart.SytaTor.Copilot.Metadata
{
	/// <summary>
	/// The arguments of a tool call by parameter name (case ignored).
	/// </summary>
	public class ParametersMap
	{
		private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// The argument's value; null when it is not given or empty.
		/// </summary>
		public string this[string name] => values.TryGetValue(name, out string value) && value.Length > 0 ? value : null;

		/// <summary>
		/// The properties of a JSON object; arguments that are no JSON object give none.
		/// </summary>
		public static ParametersMap Parse(string arguments)
		{
			var map = new ParametersMap();
			if (arguments != null && arguments.TrimStart().StartsWith("{"))
			{
				foreach (JProperty property in JObject.Parse(arguments).Properties())
				{
					map.values[property.Name] = property.Value.ToString();
				}
			}
			return map;
		}
	}
}

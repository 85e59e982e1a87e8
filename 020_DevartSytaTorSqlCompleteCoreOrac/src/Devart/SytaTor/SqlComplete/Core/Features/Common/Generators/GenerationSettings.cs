using System.Collections.Generic;

namespace Devart.SytaTor.SqlComplete.Core.Features.Common.Generators
{
	/// <summary>
	/// Named values a generation reads ("DefaultOwners", "CodeContext", "InputName",
	/// "LocalDeclarations"); a value never set reads as the type's default.
	/// </summary>
	public class GenerationSettings
	{
		private readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public T GetValue<T>(string key)
		{
			object value;
			if (values.TryGetValue(key, out value) && value is T)
			{
				return (T)value;
			}
			return default(T);
		}

		public void SetValue(string key, object value)
		{
			values[key] = value;
		}
	}
}

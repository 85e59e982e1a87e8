using System.Collections.Generic;

namespace Devart.SytaTor.DeclarationRepository
{
	/// <summary>
	/// Named values of a declaration ("TextSpan", "ScriptMoniker", "IsQuoted", …).
	/// </summary>
	public class PropertyBag
	{
		private readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public bool IsPropertySupported(string name)
		{
			return values.ContainsKey(name);
		}

		/// <summary>
		/// The value; default(T) when there is none (or it is no T).
		/// </summary>
		public T GetProperty<T>(string name)
		{
			return values.TryGetValue(name, out object value) && value is T result ? result : default(T);
		}

		public void SetProperty(string name, object value)
		{
			values[name] = value;
		}
	}
}

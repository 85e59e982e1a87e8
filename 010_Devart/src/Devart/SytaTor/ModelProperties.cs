using System.Collections.Generic;

namespace Devart.SytaTor
{
	/// <summary>
	/// A model's further properties, by key.
	/// </summary>
	public class ModelProperties
	{
		private readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public void SetProperty<T>(string key, T value)
		{
			values[key] = value;
		}

		/// <summary>
		/// The value kept under the key, else the type's default.
		/// </summary>
		public T GetProperty<T>(string key) => values.TryGetValue(key, out object value) && value is T typed ? typed : default(T);
	}
}

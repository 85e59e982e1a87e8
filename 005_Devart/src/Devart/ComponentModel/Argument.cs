using System;

namespace Devart.ComponentModel
{
	/// <summary>
	/// Argument checks that hand the checked value back.
	/// </summary>
	public static class Argument
	{
		public static T VerifyNotNull<T>(T value, string name) where T : class
		{
			if (value == null)
			{
				throw new ArgumentNullException(name);
			}
			return value;
		}
	}
}

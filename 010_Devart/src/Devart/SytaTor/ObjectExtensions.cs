using System;

namespace Devart.SytaTor
{
	public static class ObjectExtensions
	{
		/// <summary>
		/// Disposes the object if it is disposable.
		/// </summary>
		public static void TryDispose(this object value)
		{
			(value as IDisposable)?.Dispose();
		}
	}
}

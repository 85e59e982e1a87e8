namespace Devart.SytaTor.Documenter
{
	/// <summary>
	/// A documented value that the server may not have: null shows as "Not supported" (a feature
	/// of a newer server) or "Not available" (no value).
	/// </summary>
	public static class ValueExtensions
	{
		public static object GetValueOrNotSupported<T>(this T? value) where T : struct => value.HasValue ? (object)value.Value : DocumenterSR.NotSupported;

		public static object GetValueOrNotSupported(this string value) => value ?? DocumenterSR.NotSupported;

		public static object GetValueOrNotAvailable(this string value) => string.IsNullOrEmpty(value) ? DocumenterSR.NotAvailable : value;
	}
}

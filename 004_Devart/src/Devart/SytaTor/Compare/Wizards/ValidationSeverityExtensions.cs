/*
 * Adds a check that a validation severity is exactly OK.
 */
namespace Devart.SytaTor.Compare.Wizards
{
	public static class ValidationSeverityExtensions
	{
		public static bool IsOK(this ValidationSeverity severity)
		{
			return severity == ValidationSeverity.OK;
		}
	}
}

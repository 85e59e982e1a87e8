namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// What the check of a comparison's two sides found: OK, or the side missing.
	/// </summary>
	public class ConnectionsValidationResult
	{
		public ConnectionsValidationResult(ValidationSeverity severity, string message)
		{
			Severity = severity;
			Message = message;
		}

		public ValidationSeverity Severity { get; }

		public string Message { get; }
	}
}

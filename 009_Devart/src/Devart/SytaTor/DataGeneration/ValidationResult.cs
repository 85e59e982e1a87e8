/*
 * Carries one message of an options check and whether it is an error; ToString returns the
 * message.
 */
namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// One finding of an options check.
	/// </summary>
	public class ValidationResult
	{
		/// <summary>
		/// Private, so CreateError is the only way to make one and IsError is always true.
		/// </summary>
		private ValidationResult(bool isError, string message)
		{
			IsError = isError;
			Message = message;
		}

		public bool IsError { get; }

		public string Message { get; }

		public static ValidationResult CreateError(string message)
		{
			return new ValidationResult(true, message);
		}

		public override string ToString()
		{
			return Message;
		}
	}
}

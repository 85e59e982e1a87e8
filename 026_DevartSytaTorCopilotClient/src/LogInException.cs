/*
 * Exception for login, logout and license-check failures. It keeps the original exception as its
 * inner exception and has a fixed message. Create picks a LogInErrorCode by inspecting that
 * original exception, and InternalError is the fallback for anything it does not recognize.
 */
using System;
using System.Net.Http;

namespace Devart.SytaTor.Copilot.Client
{
	public class LogInException : Exception
	{
		readonly LogInErrorCode errorCode;

		public LogInException(LogInErrorCode errorCode, Exception innerException) : base("AI Assistant service communication error.", innerException)
		{
			this.errorCode = errorCode;
		}

		public LogInErrorCode ErrorCode => this.errorCode;

		/// <summary>
		/// Validation errors are mapped by the prefix of the problem detail text;
		/// HttpRequestException (which Refit hands on inside its ApiRequestException) becomes
		/// ServerConnectionFailure, and everything else is InternalError.
		/// </summary>
		internal static LogInException Create(Exception exception)
		{
			// Stays InternalError for unmatched prefixes, a missing problem detail, or unrelated
			// exception types.
			var errorCode = LogInErrorCode.InternalError;

			if (exception is Refit.ValidationApiException validationApiException)
            {
				var problemDetail = validationApiException.Content;
				if (problemDetail != null)
				{
					// A null detail becomes empty, which matches no prefix and leaves
					// InternalError.
					var message = problemDetail.Detail ?? string.Empty;
					// Order matters: "ER-003a" is tested before "ER-003" because any "ER-003a..."
					// text also starts with "ER-003". For example, "ER-003a: ..." gives
					// TrialStartNotAllowed, while "ER-003: ..." gives TrialStartFailure.
					if (message.StartsWith("ER-001") || message.StartsWith("ER-002"))
						errorCode = LogInErrorCode.InvalidLicenseNumber;
					else if (message.StartsWith("ER-003a"))
						errorCode = LogInErrorCode.TrialStartNotAllowed;
					else if (message.StartsWith("ER-003"))
						errorCode = LogInErrorCode.TrialStartFailure;
					else if (message.StartsWith("ER-101"))
						errorCode = LogInErrorCode.ActivationServiceConnectionFailure;
					else if (message.StartsWith("ER-201"))
						errorCode = LogInErrorCode.TrialExpiredLicenseNumber;
					else if (message.StartsWith("ER-202"))
						errorCode = LogInErrorCode.SubscriptionExpiredLicenseNumber;
				}
			}
			else if (exception is Refit.ApiRequestException { InnerException: HttpRequestException })
				errorCode = LogInErrorCode.ServerConnectionFailure;

			return new LogInException(errorCode, exception);
		}
	}
}

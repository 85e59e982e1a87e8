using System.Threading.Tasks;
using Devart.Shell;
using Devart.SytaTor.Copilot.Client;
using Devart.SytaTor.Copilot.Data;

namespace Devart.SytaTor.Copilot.ViewModel
{
	/// <summary>
	/// The sign-in to the assistant's service with the product's licence.
	/// </summary>
	public class LicenseManagerModel
	{
		private readonly IIocContainer container;

		public LicenseManagerModel(IIocContainer container)
		{
			this.container = container;
		}

		/// <summary>
		/// The token the service gives for the licence; a LogInException when it refuses. The
		/// program has no licence number to send.
		/// </summary>
		public async Task<string> LogInAsync()
		{
			LogInResult result = await container.Resolve<AiAssistantClientFactory>().Create(string.Empty).LoginAsync(new LogInRequest());
			return result.Token;
		}

		public string GetErrorMessage(LogInErrorCode errorCode)
		{
			switch (errorCode)
			{
				case LogInErrorCode.InvalidLicenseNumber:
					return CopilotSR.LogInInvalidLicenseNumber;
				case LogInErrorCode.SubscriptionExpiredLicenseNumber:
					return CopilotSR.LogInSubscriptionExpiredLicenseNumber;
				case LogInErrorCode.TrialExpiredLicenseNumber:
					return CopilotSR.LogInTrialExpiredLicenseNumber;
				case LogInErrorCode.ActivationServiceConnectionFailure:
					return CopilotSR.LogInActivationServiceConnectionFailure;
				case LogInErrorCode.TrialStartFailure:
					return CopilotSR.LogInTrialStartFailure;
				case LogInErrorCode.TrialStartNotAllowed:
					return CopilotSR.LogInTrialStartNotAllowed;
				case LogInErrorCode.ServerConnectionFailure:
					return CopilotSR.LogInServerConnectionFailure;
				default:
					return CopilotSR.LogInInternalError;
			}
		}
	}
}

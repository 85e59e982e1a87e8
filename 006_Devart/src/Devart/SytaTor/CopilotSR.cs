/*
 * Holds fixed English texts of the AI Assistant, each a getter returning a constant. Those with
 * braces are composite format strings whose numbered placeholders a caller fills. The LogIn names
 * hold sign-in failure messages, one for each kind of failure.
 */
namespace Devart.SytaTor
{
	/// <summary>
	/// Texts of the AI Assistant.
	/// </summary>
	public static class CopilotSR
	{
		public static string CopilotWindowCaption => "AI Assistant";
		public static string ShowCopilotDescription => "Shows the AI Assistant window";
		public static string NewChatName => "New Chat";
		public static string NewChat => "New Chat";
		public static string DeleteChat => "Delete";
		public static string Send => "Send";
		public static string You => "You";
		public static string Assistant => "AI Assistant";
		/// <summary>
		/// {0} takes the tools that were called.
		/// </summary>
		public static string ToolsCalled => "Tools called: {0}";
		/// <summary>
		/// Two placeholders joined by a colon, e.g. values A and B give "A: B".
		/// </summary>
		public static string ContextDatabase => "{0}: {1}";
		public static string NoConnection => "No connection";
		public static string SigningIn => "Signing in to the AI Assistant service...";
		public static string SignedIn => "Signed in to the AI Assistant service";
		public static string SignInRequired => "Sign in to the AI Assistant service to chat";
		public static string HistoryUnavailable => "The chat history can't be opened";
		public static string NothingFound => "Nothing found";
		/// <summary>
		/// {0} takes the tool's name.
		/// </summary>
		public static string UnknownTool => "There is no tool {0}";
		/// <summary>
		/// {0} names what was asked for.
		/// </summary>
		public static string NoMetadataProvider => "Nothing answers for {0}";
		/// <summary>
		/// {0} and {1} fill the sentence "The user's current {0} is {1}".
		/// </summary>
		public static string SystemPrompt => "You help with SQL for Oracle Database. The user's current {0} is {1}. Call the tools to read the objects of the database.";
		public static string LogInInternalError => "The AI Assistant service failed to sign you in";
		public static string LogInInvalidLicenseNumber => "The license number is not valid";
		public static string LogInSubscriptionExpiredLicenseNumber => "The subscription of the license has expired";
		public static string LogInTrialExpiredLicenseNumber => "The trial period has expired";
		public static string LogInActivationServiceConnectionFailure => "The activation service can't be reached";
		public static string LogInTrialStartFailure => "The trial can't be started";
		public static string LogInTrialStartNotAllowed => "A trial can't be started for this license";
		public static string LogInServerConnectionFailure => "The AI Assistant service can't be reached";
	}
}

using Devart.Shell;
using Devart.Shell.Core.CommandLine;

namespace Devart.SytaTor.Utils.ConsoleMode
{
	/// <summary>
	/// The options of a command that only the feature (its DevOps edition) offers: an option of
	/// the "devops" prefix; a command line that uses one without the feature is refused.
	/// </summary>
	public class CommandLineDevopsValidator
	{
		private readonly string feature;

		public CommandLineDevopsValidator(string feature)
		{
			this.feature = feature;
		}

		public bool IsDevopsOption(ICommandLineOption option) => option.Name.StartsWith("devops", System.StringComparison.OrdinalIgnoreCase);

		public void Validate(ICommandLine commandLine)
		{
			foreach (ICommandLineOption option in commandLine.Options)
			{
				if (IsDevopsOption(option) && !ServiceManager.Features.IsAvailable(feature))
					throw new CommandLineException(ErrorCodes.UsageError, string.Format(ErrorsRes.CmdLineUnknownSwitch, option.Name));
			}
		}
	}
}

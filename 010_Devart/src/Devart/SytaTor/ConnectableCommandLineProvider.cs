using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Devart.Shell;
using Devart.Shell.Core.CommandLine;

namespace Devart.SytaTor
{
	/// <summary>
	/// A console command that works on a connection of its provider: /connection:"..." is the
	/// provider's connection string (required unless connectionRequired is false); before the work
	/// the connection is made and opened, named user@server.
	/// </summary>
	public abstract class ConnectableCommandLineProvider : CommandLineProvider
	{
		private readonly bool connectionRequired;

		protected ConnectableCommandLineProvider(Guid provider, bool connectionRequired)
		{
			Provider = provider;
			this.connectionRequired = connectionRequired;
		}

		public Guid Provider { get; }

		public IIocContainer Container => ServiceManager.GetContainer(Provider);

		public string ConnectionString { get; protected set; }

		public IDataConnectionSupport ConnectionSupport { get; private set; }

		/// <summary>
		/// The connection string a project file (/projfile) holds, when the command reads one.
		/// </summary>
		public string ProjectConnectionString { get; protected set; }

		/// <summary>
		/// What an error ends in: /errormode:ignore|skip|stop.
		/// </summary>
		protected ErrorAction errorAction = ErrorAction.Stop;

		public override IDictionary<string, string> GetOptionsDescription(string argument, CommandLineOutputFormatType formatType)
		{
			IDictionary<string, string> options = base.GetOptionsDescription(argument, formatType);
			options.Add("connection", SR.CommandLineOptionConnection);
			options.Add("errormode", SR.CommandLineOptionErrorMode);
			return options;
		}

		public override List<ExitCodeInfo> GetExitCodes()
		{
			List<ExitCodeInfo> codes = base.GetExitCodes();
			codes.Add(new ExitCodeInfo(ErrorCodes.ServerConnectionFail, ConsoleSR.ErrorCodesServerConnectionFail));
			return codes;
		}

		public override void ReadOption(string argument, ICommandLineOption option)
		{
			if (option.Name.ToLowerInvariant() == "connection")
				ConnectionString = option.Value;
			else if (option.Name.ToLowerInvariant() == "errormode")
				errorAction = Enum.TryParse(option.Value, true, out ErrorAction action) && Enum.IsDefined(typeof(ErrorAction), action)
					? action
					: throw new CommandLineException(ErrorCodes.InvalidArgumentValue, string.Format(ErrorsRes.CmdLineInvalidSwitchValue, option.Name, option.Value));
			else
				base.ReadOption(argument, option);
		}

		/// <summary>
		/// Refuses an option the argument doesn't have (a usage error).
		/// </summary>
		protected void ValidateOption(string argument, string optionName)
		{
			if (!GetOptionsDescription(argument, CommandLineOutputFormatType.Text).Keys.Any(k => string.Equals(k, optionName, StringComparison.OrdinalIgnoreCase)))
				throw new CommandLineUsageException(string.Format(ErrorsRes.CmdLineUnknownSwitch, optionName));
		}

		/// <summary>
		/// true, yes, on or 1; false, no, off or 0; null for another text.
		/// </summary>
		protected static bool? ConvertToBool(string value)
		{
			switch (value?.Trim().ToLowerInvariant())
			{
				case "true": case "yes": case "y": case "on": case "1":
					return true;
				case "false": case "no": case "n": case "off": case "0":
					return false;
				default:
					return null;
			}
		}

		/// <summary>
		/// Whether a warning ends the work as an error does: under /errormode:stop.
		/// </summary>
		protected bool AbortOnWarnings() => errorAction == ErrorAction.Stop;

		protected override string CheckForRequiredOptions(string argument)
		{
			return connectionRequired && string.IsNullOrEmpty(ConnectionString) ? "connection" : base.CheckForRequiredOptions(argument);
		}

		protected override void BeforeDoWork(ICommandLine commandLine)
		{
			base.BeforeDoWork(commandLine);
			PrepareConnections();
		}

		/// <summary>
		/// A temporary connection (not kept among the user's) from ConnectionString, opened.
		/// </summary>
		protected virtual void PrepareConnections()
		{
			var model = new DataConnectionModel { Name = "/connection", Provider = Provider, ConnectionString = ConnectionString };
			ConnectionSupport = ServiceManager.GetService<IDataConnectionService>().CreateConnection(model, true).ConnectionSupport;
			try
			{
				ConnectionSupport.Open();
				// Named as the connection dialog names an unnamed connection: user@server.
				model.TryGetParameter("User Id", out string user);
				model.Name = user + "@" + ConnectionSupport.ServerIdentity;
			}
			catch (ArgumentException e)
			{
				throw new CommandLineException(ErrorCodes.InvalidArgumentValue, e.Message, e);
			}
			catch (DbException e)
			{
				throw new CommandLineException(ErrorCodes.ServerConnectionFail, e.Message, e);
			}
		}
	}
}

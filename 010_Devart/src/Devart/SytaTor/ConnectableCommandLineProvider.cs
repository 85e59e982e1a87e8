using System;
using System.Collections.Generic;
using System.Data.Common;
using Devart.Shell;
using Devart.Shell.Core.CommandLine;

namespace Devart.SytaTor
{
	/// <summary>
	/// A console command that works on a connection of its provider: /connection:"..." is the
	/// provider's connection string (required unless connectionRequired is false); before the work
	/// the connection is made and opened.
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

		public override IDictionary<string, string> GetOptionsDescription(string argument, CommandLineOutputFormatType formatType)
		{
			IDictionary<string, string> options = base.GetOptionsDescription(argument, formatType);
			options.Add("connection", SR.CommandLineOptionConnection);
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
			else
				base.ReadOption(argument, option);
		}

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

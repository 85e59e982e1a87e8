using System.Collections.Generic;
using System.Threading;
using Devart.Shell;

namespace Devart.SytaTor.CompileManager.Oracle
{
	/// <summary>
	/// Checks that the licence allows the operations; throws its refusal.
	/// </summary>
	internal class CheckExecuteAllowedOperation
	{
		public CheckExecuteAllowedOperation(CompileContext context)
		{
		}

		public void Execute(CancellationToken cancel)
		{
			(ServiceManager.Shell.ProductInfo as ILicenseInfo)?.ValidateLicense(true);
		}
	}

	/// <summary>
	/// Compiles the objects on the context's connection, as a compile manager does.
	/// </summary>
	internal class CompileOperation : CompileTarget
	{
		public CompileOperation(CompileContext context, IList<CompileObject> objects)
			: base(new CompileManagerModel(context), objects)
		{
		}
	}

	/// <summary>
	/// The compile script of the objects.
	/// </summary>
	internal class GenerateScriptOperation : GenerateTarget
	{
		public GenerateScriptOperation(CompileContext context, IList<CompileObject> objects)
			: base(new CompileManagerModel(context), objects)
		{
		}
	}

	/// <summary>
	/// Runs a script on the context's connection, its errors to the context's error provider.
	/// </summary>
	internal class ExecuteStatementsOperation
	{
		private readonly CompileContext context;
		private readonly string script;

		public ExecuteStatementsOperation(CompileContext context, string script)
		{
			this.context = context;
			this.script = script;
		}

		public void Execute(CancellationToken cancel)
		{
			IDataConnectionSupport connection = context.ConnectionInfo.Connection;
			using (ISqlExecutor executor = ServiceManager.GetContainer(connection.Provider).Resolve<ISqlExecutor>())
			{
				executor.ConnectionSupport = connection;
				executor.ErrorProvider = context.ErrorProvider;
				executor.Sql = script;
				using (cancel.Register(executor.Cancel))
				{
					executor.Start(true);
				}
			}
		}
	}
}

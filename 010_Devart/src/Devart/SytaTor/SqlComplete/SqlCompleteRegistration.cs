using System;
using System.Collections.Generic;
using Devart.Shell;
using Devart.Shell.Integration.Interfaces;

namespace Devart.SytaTor
{
	internal class SqlCompleteExportModule : IExportModule
	{
		public IEnumerable<Type> GetExports() => new[] { typeof(SqlCompleteRegistration) };
	}

	/// <summary>
	/// The SQL language of code editors; the Oracle provider's default owners and completion host.
	/// </summary>
	[IocRegistration]
	internal class SqlCompleteRegistration : IIocModuleRegistration
	{
		public void Register(IIocContainerBuilder builder)
		{
			builder.RegisterSingletone<SqlLanguageService, ILanguageService>();
			IIocContainerBuilder oracle = builder.CreateContainer(Constants.OracleProviderId);
			oracle.Register<DefaultNameMap, IDefaultNameMap>();
			oracle.Register<SqlCompleteWindowHostHelper, ISqlCompleteWindowHostHelper>();
		}
	}
}

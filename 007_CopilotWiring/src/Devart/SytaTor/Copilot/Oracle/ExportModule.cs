/*
 * Lists the types this assembly exports to the host. They are the IoC registration, the Copilot
 * module, the tool window, AiAssistantContext and eight Shortcuts types.
 */
using Devart.SytaTor.Copilot.Data;
using Devart.SytaTor.Copilot.Metadata;
using Devart.SytaTor.Copilot.Oracle.Resources;
using Devart.SytaTor.Copilot.View;
using Devart.SytaTor.Copilot.ViewModel;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete;
using Devart.Shell;
using Devart.Shell.Integration.Interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Devart.SytaTor.Copilot.Oracle
{
	public class ExportModule : IExportModule
	{
		/// <summary>
		/// Returns a new array on every call, so a caller cannot change what later calls see.
		/// </summary>
		public IEnumerable<Type> GetExports() => new Type[]
		{
			typeof(IocModuleRegistration),
			typeof(OracleCopilotModule),
			typeof(OracleCopilotToolWindow),
			typeof(AiAssistantContext),
			typeof(DefaultShortcuts),
			typeof(MSSMSShortcuts),
			typeof(BdsShortcuts),
			typeof(OracleSqlDeveloperShortcuts),
			typeof(Vc6Shortcuts),
			typeof(SqlNavigatorShortcuts),
			typeof(ToadShortcuts),
			typeof(EclipseShortcuts)
		};
	}
}

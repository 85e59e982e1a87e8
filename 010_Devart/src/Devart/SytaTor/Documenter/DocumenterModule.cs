/*
 * Adds a New Documentation command to the File menu for one provider. When the command runs, it
 * finds the exported DocumentFactory whose Provider matches and asks it for a new document. The
 * provider is stored both on the module and on Integration.
 */
using System;
using System.Linq;
using Devart.Shell;
using Devart.Shell.Core.Interfaces.Services.Command;
using Devart.Shell.Integration.Interfaces;

namespace Devart.SytaTor.Documenter
{
	/// <summary>
	/// File › New Documentation: a new Documenter document of the provider, made by its exported
	/// DocumentFactory.
	/// </summary>
	public abstract class DocumenterModule : ModuleBase
	{
		private const string Group = "Documenter";
		private readonly Guid provider;

		protected DocumenterModule(Guid provider)
		{
			this.provider = provider;
			Integration.Provider = provider;
		}

		public override void RegisterCommands(ICommandsIntegration commands)
		{
			commands.AddGroup(Group);
			commands.Add("NewDocumentation", Group, "File", DocumenterSR.NewDocumentation, DocumenterSR.NewDocumentationDescription, -1);
			ServiceManager.CommandBars.AddBarControl(CommandBarControlType.Button, "NewDocumentation", Group, "FileMenu", 14);
		}

		protected override void RegisterCommandHandlers()
		{
			// A new factory is created on every invocation; the handler ignores its arguments and
			// passes null to CreateDocument.
			CommandTarget.RegisterCommandHandlers("NewDocumentation", Group, (ICommand command, ref CommandStatus status, object instance) => CreateFactory().CreateDocument(null));
		}

		private DocumentFactory CreateFactory()
		{
			return ServiceManager.Exports.Where(t => typeof(DocumentFactory).IsAssignableFrom(t))
				.Select(t => (DocumentFactory)Activator.CreateInstance(t, true)).First(f => f.Provider == provider);
		}
	}
}

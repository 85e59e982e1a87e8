/*
 * Adds File › New Data Generation for one provider Guid, which the derived module passes in. Each
 * time the command runs, it looks for the factory among the exported types, makes it, and has it
 * create a document with no argument.
 */
using System;
using System.Linq;
using Devart.Shell;
using Devart.Shell.Core.Interfaces.Services.Command;
using Devart.Shell.Integration.Interfaces;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// File › New Data Generation: a new data generation document of the provider, made by its
	/// exported DataGenerationDocumentFactory.
	/// </summary>
	public abstract class DataGenerationModule : ModuleBase
	{
		private const string Group = "DataGenerator";
		private readonly Guid provider;

		protected DataGenerationModule(Guid provider)
		{
			this.provider = provider;
		}

		public override void RegisterCommands(ICommandsIntegration commands)
		{
			commands.AddGroup(Group);
			commands.Add("NewDataGeneration", Group, "File", DataGeneratorSR.NewDataGeneration, DataGeneratorSR.NewDataGenerationDescription, -1);
			ServiceManager.CommandBars.AddBarControl(CommandBarControlType.Button, "NewDataGeneration", Group, "FileMenu", 15);
		}

		protected override void RegisterCommandHandlers()
		{
			// A new factory is made each time the command is invoked, and CreateDocument receives
			// null.
			CommandTarget.RegisterCommandHandlers("NewDataGeneration", Group, (ICommand command, ref CommandStatus status, object instance) => CreateFactory().CreateDocument(null));
		}

		private DataGenerationDocumentFactory CreateFactory()
		{
			// Exported types that are or derive from DataGenerationDocumentFactory are created in
			// turn, non-public constructors included, until one has this provider. If none has it,
			// First throws InvalidOperationException.
			return ServiceManager.Exports.Where(t => typeof(DataGenerationDocumentFactory).IsAssignableFrom(t))
				.Select(t => (DataGenerationDocumentFactory)Activator.CreateInstance(t, true)).First(f => f.Provider == provider);
		}
	}
}

/*
 * Adapts one compiled Oracle object to the shell's popup command system. The constructor turns the
 * object's schema, name and type into a database object through the Oracle provider's container.
 * It then looks up the popup provider registered for that object's runtime type. Command queries
 * and invocations are answered against that database object rather than the target passed in. The
 * body-opening commands are the exception: they are settled from the compile object itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Devart.ComponentModel;
using Devart.SytaTor;
using Devart.Shell;
using Devart.Shell.Core.Interfaces.Services.Command;

namespace Devart.SytaTor.CompileManager.Oracle
{
	internal class CompileObjectCommandProvider : IPopupProvider, ICommandTarget, ICommandHandlerRegistrator
	{
		private readonly CompileObject _compileObject;

		private readonly IDbObject _dbObject;

		private readonly IPopupProvider _popupProvider;

		/// <summary>
		/// These are the command names this provider can show; UpdateCommand hides and disables any
		/// other name.
		/// </summary>
		private readonly string[] _supportedCommands = new string[8] { "FindInDbExplorer", "EditProcedure", "EditTrigger", "EditPackage", "OpenPackageBody", "EditCollectionType", "EditObjectType", "OpenTypeBody" };

		public CompileObjectCommandProvider(CompileObject compileObject, IDataConnectionSupport connection)
		{
			Argument.VerifyNotNull(compileObject, "compileObject");
			Argument.VerifyNotNull(connection, "connection");
			_compileObject = compileObject;
			_dbObject = CreateDbObject(compileObject, connection);
			_popupProvider = ((IPopupService)ServiceManager.CommandBars).GetPopupProvider(_dbObject.GetType());
		}

		public string Title => string.Empty;

		public IList<CommandInfo> GetPopupCommands(object target, ICommand command)
		{
			// Returns null when no popup provider is registered for the object's type.
			return _popupProvider?.GetPopupCommands(_dbObject, command);
		}

		public CommandStatus UpdateCommand(ICommand command, object target)
		{
			if (Enumerable.Contains(_supportedCommands, command.Name))
			{
				// OpenPackageBody on a PACKAGE and OpenTypeBody on an OBJECT TYPE are decided
				// here: the command is visible and enabled only when the object has a body. The
				// same command on any other type falls through to the popup provider;
				// OpenPackageBody on a PACKAGE BODY is one example.
				if ((command.Name == "OpenPackageBody" && _compileObject.Type == "PACKAGE") || (command.Name == "OpenTypeBody" && _compileObject.Type == "OBJECT TYPE"))
				{
					command.Visible = (command.Enabled = _compileObject.HasBody());
					return default(CommandStatus);
				}
				if (_popupProvider != null)
				{
					return ((ICommandTarget)_popupProvider).UpdateCommand(command, _dbObject);
				}
			}
			command.Visible = (command.Enabled = false);
			return default(CommandStatus);
		}

		public CommandStatus InvokeCommand(ICommand command, object target)
		{
			return _popupProvider != null ? ((ICommandTarget)_popupProvider).InvokeCommand(command, _dbObject) : default(CommandStatus);
		}

		public CommandStatus UpdateCommand(string group, string name, object target)
		{
			throw new NotSupportedException();
		}

		public CommandStatus InvokeCommand(string group, string name, object target)
		{
			throw new NotSupportedException();
		}

		public void RegisterCommandHandler(string group, string name, ICommandHandler handler)
		{
			throw new NotSupportedException();
		}

		public void RegisterCommandHandlers(string name, string group, CommandHandler invokeHandler, CommandHandler updateHandler)
		{
			throw new NotSupportedException();
		}

		public void UnregisterCommandHandlers(string name, string group)
		{
			throw new NotSupportedException();
		}

		private IDbObject CreateDbObject(CompileObject compileObject, IDataConnectionSupport connection)
		{
			IIocContainer container = ServiceManager.GetContainer(Constants.OracleProviderId);
			// The Oracle name converter builds the lookup name from the schema and the name.
			string itemName = container.Resolve<ISchemaObjectNameConverter>(new object[0]).Build(compileObject.Schema, compileObject.Name);
			return container.Resolve<IDbObjectCache>(new object[0]).GetManager(connection).CreateObjectByType(itemName, false, false, false, GetObjectTypeName(compileObject.Type));
		}

		private string GetObjectTypeName(string type)
		{
			// Maps compile object type labels to object type names. An unlisted label throws
			// ArgumentException, which makes the constructor throw for that object.
			return type switch
			{
				"FUNCTION" => "Function", 
				"PROCEDURE" => "Procedure", 
				"TRIGGER" => "Trigger", 
				"PACKAGE" => "Package", 
				"PACKAGE BODY" => "PackageBody", 
				"ARRAY TYPE" => "ArrayType", 
				"TABLE TYPE" => "TableType", 
				"OBJECT TYPE" => "ObjectType", 
				"TYPE BODY" => "TypeBody", 
				_ => throw new ArgumentException(type), 
			};
		}
	}
}

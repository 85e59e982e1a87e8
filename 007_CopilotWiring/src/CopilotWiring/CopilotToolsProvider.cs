/*
 * Builds the chat tools offered to the assistant for one CopilotContext: an object-names tool and
 * four metadata tools for DDL, columns, foreign keys and routine parameters. Each MetadataTool
 * carries a declaration-type value equal to a key that CopilotMetadataProvider registers. The
 * object-type parameters differ only in their Enum list, which narrows the kinds the model may
 * name.
 */
using Devart.ComponentModel;
using Devart.SytaTor;
using Devart.SytaTor.Copilot.Data;
using Devart.SytaTor.Copilot.Data.Chat;
using Devart.SytaTor.Copilot.History;
using Devart.SytaTor.Copilot.Metadata;
using Devart.SytaTor.DeclarationRepository;
using Devart.Shell;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace CopilotWiring
{
	internal sealed class CopilotToolsProvider : ICopilotToolsProvider
	{
		/// <summary>
		/// Handed to every MetadataTool built in GetTools.
		/// </summary>
		private readonly IIocContainer Container;

		public CopilotToolsProvider(IIocContainer container) => Container = Argument.VerifyNotNull(container, nameof(container));
		
		public IEnumerable<ICopilotChatTool> GetTools(CopilotContext context)
		{
			// Allows every key of DbObjectTypeConverter.TypeNameMap, Database included. The keys
			// are the ToString names that DbObjectTypeConverter.FromString accepts back.
			var namePattern = new ChatToolParameter
			{
				Name = ChatToolParameters.ObjectType.Name,
				Description = ChatToolParameters.ObjectType.Description,
				IsRequired = true,
				Enum = DbObjectTypeConverter.TypeNameMap.Keys.ToArray()
			};

			// Restricted for the Columns tool to Table, View and MaterializedView, the same kinds
			// its registered provider accepts as parents.
			var tableNamePattern = new ChatToolParameter
			{
				Name = ChatToolParameters.ObjectType.Name,
				Description = ChatToolParameters.ObjectType.Description,
				IsRequired = true,
				Enum = [DbObjectType.Table.ToString(), DbObjectType.View.ToString(), DbObjectType.MaterializedView.ToString()]
			};

			// Restricted for the RoutineParameters tool to Procedure and Function.
			var routineNamePattern = new ChatToolParameter
			{
				Name = ChatToolParameters.ObjectType.Name,
				Description = ChatToolParameters.ObjectType.Description,
				IsRequired = true,
				Enum = [DbObjectType.Procedure.ToString(), DbObjectType.Function.ToString()]
			};

			// ForeignKeys takes only schema and object names, with no object-type parameter. The
			// other tools append one of the patterns above.
			var tools = new List<ICopilotChatTool>
			{
				new ObjectsNamesMetadataTool(context, namePattern, "schema"),
				new MetadataTool(Container, context, "ObjectDdl", "Returns the script, data definition language, DDL of a schema object", CopilotDeclarationType.Ddl, ChatToolParameters.SchemaName, ChatToolParameters.ObjectName, namePattern),
				new MetadataTool(Container, context, "Columns", "Returns columns names", DeclarationType.Table | DeclarationType.View | DeclarationType.Column, ChatToolParameters.SchemaName, ChatToolParameters.ObjectName, tableNamePattern),
				new MetadataTool(Container, context, "ForeignKeys", "Returns table foreign keys", DeclarationType.Table | DeclarationType.ForeignKey, ChatToolParameters.SchemaName, ChatToolParameters.ObjectName),
				new MetadataTool(Container, context, "RoutineParameters", "Returns routine parameters", DeclarationType.Routine | DeclarationType.Parameter, ChatToolParameters.SchemaName, ChatToolParameters.ObjectName, routineNamePattern)
			};

			// A new list of new tool instances is built on every call, each bound to the given
			// context.
			return tools;
		}
	}
}

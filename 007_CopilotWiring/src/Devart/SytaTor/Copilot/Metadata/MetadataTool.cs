/*
 * Wraps one metadata query as a chat tool. The description that MetadataTool gives the model lists
 * each of its parameters. When the tool is invoked, it parses the model's JSON arguments into a
 * ParametersMap. It then asks the ICopilotMetadataProvider resolved at call time for objects of
 * its declaration type in the chat's context. If nothing is found, it returns a fixed text instead
 * of an empty result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.SytaTor.Copilot.Data;
using Devart.SytaTor.Copilot.History;

namespace Devart.SytaTor.Copilot.Metadata
{
	/// <summary>
	/// A tool answered by the metadata provider registered for its key: the call's arguments
	/// are a JSON object of its parameters, which its description lists.
	/// </summary>
	public class MetadataTool : ICopilotChatTool
	{
		private readonly IIocContainer container;
		private readonly CopilotContext context;
		private readonly BitSet declarationType;
		private readonly string description;
		private readonly ChatToolParameter[] parameters;

		public MetadataTool(IIocContainer container, CopilotContext context, string name, string description, BitSet declarationType, params ChatToolParameter[] parameters)
		{
			this.container = container;
			this.context = context;
			Name = name;
			this.description = description;
			this.declarationType = declarationType;
			this.parameters = parameters;
		}

		public string Name { get; }

		/// <summary>
		/// For example, with ObjectName and SchemaName this gives "…. Arguments, a JSON object:
		/// objectName (required): The name of the object; schemaName: The schema of the object; the
		/// current one when left out". Parameters with an Enum add ", one of a, b".
		/// </summary>
		public string Description => description + ". Arguments, a JSON object: " + string.Join("; ", parameters.Select(p => p.Name + (p.IsRequired ? " (required)" : string.Empty)
			+ ": " + p.Description + (p.Enum == null ? string.Empty : ", one of " + string.Join(", ", p.Enum))));

		public async Task<string> InvokeAsync(string arguments, CancellationToken cancellationToken)
		{
			// The provider is resolved again on every call rather than kept. The arguments, the
			// tool's declaration type and the shared context all go to GetMetadataAsync.
			ObjectMetadataResult result = await container.Resolve<ICopilotMetadataProvider>().GetMetadataAsync(declarationType, context, ParametersMap.Parse(arguments), cancellationToken);
			// A result with zero items gives CopilotSR.NothingFound, so the model never receives
			// empty text.
			return result.ItemsCount == 0 ? CopilotSR.NothingFound : result.Text;
		}
	}
}

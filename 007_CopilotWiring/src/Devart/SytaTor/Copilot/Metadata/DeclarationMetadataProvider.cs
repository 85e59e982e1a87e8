using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.SytaTor.Copilot.Data;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete;

namespace Devart.SytaTor.Copilot.Metadata
{
	/// <summary>
	/// The declarations of the given kinds in a schema of the context's server (the schemaName
	/// argument's, else the current one), read through the declaration repository: the schema's
	/// own, and the members of its objects of the parent kinds named by the objectName argument
	/// (the columns of a table, the parameters of a routine).
	/// </summary>
	public class DeclarationMetadataProvider : IDeclarationMetadataProvider, IDbObjectMetadataProvider
	{
		private readonly IIocContainer container;
		private readonly BitSet parentTypes;
		private readonly BitSet types;

		/// <summary>
		/// codeContexts: the completion contexts that offer these names.
		/// </summary>
		public DeclarationMetadataProvider(IIocContainer container, CodeContexts codeContexts, BitSet parentTypes, BitSet types)
		{
			this.container = container;
			this.parentTypes = parentTypes;
			this.types = types;
		}

		public Task<IEnumerable<IDeclaration>> GetDeclarationsAsync(CopilotContext context, ParametersMap parameters, CancellationToken cancellationToken)
		{
			return Task.FromResult(GetDeclarations(context, parameters[ChatToolParameters.SchemaName.Name], parameters[ChatToolParameters.ObjectName.Name]));
		}

		public async Task<ObjectMetadataResult> GetMetadataAsync(CopilotContext context, ParametersMap parameters, CancellationToken cancellationToken)
		{
			List<IDeclaration> declarations = (await GetDeclarationsAsync(context, parameters, cancellationToken)).ToList();
			return new ObjectMetadataResult(container.Resolve<IDeclarationFormatter>().Format(types, declarations), declarations.Count);
		}

		/// <summary>
		/// The declarations in the schema (the current one when schemaName is null); none for a
		/// schema the server lacks.
		/// </summary>
		public IEnumerable<IDeclaration> GetDeclarations(CopilotContext context, string schemaName, string objectName)
		{
			IDataConnectionSupport connection = context.Metadata;
			schemaName = schemaName ?? container.Resolve<IDefaultNameMapFactory>().Create(context).GetCurrentOwner(DeclarationType.Database);
			IDeclarationRepository repository = container.Resolve<IDeclarationRepository>();
			IIncompletesStorage loader = repository.CreateLoader(connection);
			var schema = repository.GetScopeRoots(new[] { SqlCompleteUtils.GetConnectionScopeMoniker(connection) }, loader)
				.OfType<ICompositeDeclaration>().FirstOrDefault(d => string.Equals(d.Name, schemaName, StringComparison.OrdinalIgnoreCase));
			var declarations = new List<IDeclaration>();
			if (schema == null)
			{
				return declarations;
			}
			schema.LoadMembers(DeclarationType.SchemaLevelObjects, loader);
			foreach (IDeclaration member in schema.Members.ToList())
			{
				if (types.Contains(member.Type))
				{
					declarations.Add(member);
				}
				else if (parentTypes.Contains(member.Type) && member is ICompositeDeclaration owner && string.Equals(member.Name, objectName, StringComparison.OrdinalIgnoreCase))
				{
					owner.LoadMembers(types, loader);
					declarations.AddRange(owner.Members.GetMembersByMask(types));
				}
			}
			return declarations;
		}
	}
}

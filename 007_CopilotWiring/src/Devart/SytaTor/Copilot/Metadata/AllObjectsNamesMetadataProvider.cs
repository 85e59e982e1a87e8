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
	/// The names of a database's objects (the argument named as DatabaseAlias, else the current
	/// one), a line for each kind GetObjectTypes gives, or only the objectType argument's kind.
	/// </summary>
	public abstract class AllObjectsNamesMetadataProvider : IDbObjectMetadataProvider
	{
		private readonly IIocContainer container;

		protected AllObjectsNamesMetadataProvider(IIocContainer container)
		{
			this.container = container;
		}

		/// <summary>
		/// Whether each name is written under its parent (qualified by it).
		/// </summary>
		protected virtual bool GroupByParent => true;

		/// <summary>
		/// What the provider calls a database: the name of the tool's argument and of the list.
		/// </summary>
		protected virtual string DatabaseAlias => "Database";

		protected abstract BitSet[] GetObjectTypes(CopilotContext context);

		public Task<ObjectMetadataResult> GetMetadataAsync(CopilotContext context, ParametersMap parameters, CancellationToken cancellationToken)
		{
			IEnumerable<BitSet> objectTypes = GetObjectTypes(context);
			string objectType = parameters[ChatToolParameters.ObjectType.Name];
			if (objectType != null)
			{
				DbObjectType requested = container.Resolve<IDbObjectTypeConverter>().FromString(objectType);
				objectTypes = objectTypes.Where(t => t == requested).ToList();
			}
			string database = parameters[DatabaseAlias] ?? container.Resolve<IDefaultNameMapFactory>().Create(context).GetCurrentOwner(DeclarationType.Database);
			var lines = new List<string> { DatabaseAlias + ": " + database };
			int count = 0;
			if (objectTypes.Any())
			{
				var provider = new DeclarationMetadataProvider(container, CodeContexts.AnySchemaContext, DeclarationType.Database, objectTypes.Aggregate((a, b) => a | b));
				List<IDeclaration> declarations = provider.GetDeclarations(context, database, null).ToList();
				count = declarations.Count;
				foreach (BitSet type in objectTypes)
				{
					List<string> names = declarations.Where(d => d.Type == type).Select(d => GroupByParent ? d.Parent?.Name + "." + d.Name : d.Name).ToList();
					if (names.Count > 0)
					{
						lines.Add(type + ": " + string.Join(", ", names));
					}
				}
			}
			return Task.FromResult(new ObjectMetadataResult(string.Join("\n", lines), count));
		}
	}
}

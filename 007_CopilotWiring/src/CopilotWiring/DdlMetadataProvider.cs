/*
 * Answers a chat tool's request for one object's text. It builds an Oracle object from the tool's
 * parameters and the context's metadata connection, asks OracleDbObjectDescriber for its text and
 * falls back to the object's DDL. The work is done synchronously and returned as a completed task.
 */
using System.Threading;
using System.Threading.Tasks;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.Copilot.Data;
using Devart.SytaTor.Copilot.Metadata;
using Devart.SytaTor.DbObjects.Oracle;
using Devart.SytaTor.DeclarationRepository;

namespace CopilotWiring
{
	/// <summary>
	/// An object's script: the source of a view or a code unit (ALL_VIEWS, ALL_SOURCE), else the
	/// DDL the server gives (DBMS_METADATA).
	/// </summary>
	internal sealed class DdlMetadataProvider : IDbObjectMetadataProvider
	{
		private readonly IIocContainer container;

		public DdlMetadataProvider(IIocContainer container)
		{
			this.container = container;
		}

		public Task<ObjectMetadataResult> GetMetadataAsync(CopilotContext context, ParametersMap parameters, CancellationToken cancellationToken)
		{
			// Without a schema parameter, the owner is the current owner for the context's
			// database.
			string owner = parameters[ChatToolParameters.SchemaName.Name] ?? container.Resolve<IDefaultNameMapFactory>().Create(context).GetCurrentOwner(DeclarationType.Database);
			DbObjectType type = container.Resolve<IDbObjectTypeConverter>().FromString(parameters[ChatToolParameters.ObjectType.Name] ?? string.Empty);
			var dbObject = new OracleDbObject(owner, parameters[ChatToolParameters.ObjectName.Name], type.ToString()) { ConnectionSupport = context.Metadata };
			string ddl = new OracleDbObjectDescriber(context.Metadata).GetText(dbObject) ?? dbObject.GetDdlText(null);
			// Empty text with count 0 means nothing was found; any text gives count 1.
			return Task.FromResult(new ObjectMetadataResult(ddl ?? string.Empty, string.IsNullOrEmpty(ddl) ? 0 : 1));
		}
	}
}

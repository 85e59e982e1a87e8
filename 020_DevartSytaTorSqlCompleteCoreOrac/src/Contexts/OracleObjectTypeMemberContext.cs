using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
	/// <summary>
	/// A member of an object type: its methods and attributes, reached through the type.
	/// </summary>
	public class OracleObjectTypeMemberContext : CodeContext
	{
		public OracleObjectTypeMemberContext(CodeContexts name)
			: base(name, DeclarationType.Function | DeclarationType.Procedure | DeclarationType.Variable | DeclarationType.Column,
				DeclarationType.ObjectType | DeclarationType.Database, DeclarationType.ObjectType | DeclarationType.ObjectTypeBody)
		{
		}
	}
}

using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Features.Common;

namespace Devart.SytaTor.SqlComplete.Core.Contexts
{
	/// <summary>
	/// An object of the given types, named in the statement that creates or alters its parts.
	/// </summary>
	public class ObjectOwnerContext : CodeContext
	{
		public ObjectOwnerContext(CodeContexts id, BitSet types)
			: base(id, types, DeclarationType.Database)
		{
		}
	}
}

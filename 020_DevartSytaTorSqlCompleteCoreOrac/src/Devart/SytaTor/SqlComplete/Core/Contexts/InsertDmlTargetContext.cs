/*
 * Gives INSERT INTO targets their own class over DmlTargetContext, so registrations keyed by it
 * leave MERGE targets untouched.
 */
using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Features.Common;

namespace Devart.SytaTor.SqlComplete.Core.Contexts
{
	/// <summary>
	/// The target of INSERT INTO.
	/// </summary>
	public class InsertDmlTargetContext : DmlTargetContext
	{
		public InsertDmlTargetContext(CodeContexts id, BitSet extraTypes)
			: base(id, extraTypes)
		{
		}
	}
}

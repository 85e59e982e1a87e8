using Devart.Shell.Common;

namespace Devart.SytaTor.SqlComplete.Core.Features.MemberList
{
	public interface IDeclarationsPriorityManager
	{
		/// <summary>
		/// The rank of a kind of declaration in a context: higher comes first, 0 for a kind the
		/// context does not rank.
		/// </summary>
		int GetPriority(CodeContexts context, BitSet type);
	}
}

/*
 * Names the three states a reference's resolution can be in.
 */
namespace Devart.SytaTor.DeclarationRepository
{
	public enum ReferenceState
	{
		Unresolved,
		Resolved,
		Failed
	}
}

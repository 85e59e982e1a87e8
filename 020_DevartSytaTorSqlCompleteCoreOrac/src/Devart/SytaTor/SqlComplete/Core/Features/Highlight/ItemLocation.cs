/*
 * Names where an item sits within a block: beginning, middle or end.
 */
namespace Devart.SytaTor.SqlComplete.Core.Features.Highlight
{
	public enum ItemLocation
	{
		BlockBegin,
		BlockMiddle,
		BlockEnd
	}
}

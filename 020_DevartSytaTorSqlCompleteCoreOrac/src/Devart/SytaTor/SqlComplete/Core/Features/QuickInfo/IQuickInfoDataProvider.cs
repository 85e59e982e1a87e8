namespace Devart.SytaTor.SqlComplete.Core.Features.QuickInfo
{
	/// <summary>
	/// The data of the quick info tip of the name at a caret; no tip is shown yet.
	/// </summary>
	public interface IQuickInfoDataProvider
	{
	}
}

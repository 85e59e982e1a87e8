namespace Devart.SytaTor.SqlComplete.Core.Features.Common.Interfaces
{
	/// <summary>
	/// A completion feature at a caret: made for an editor (by its name in ViewModelProviderNames),
	/// then given the context detected at the caret.
	/// </summary>
	public interface ISqlCompleteViewModelProvider
	{
		void Initialize(EntireContext context);
	}
}

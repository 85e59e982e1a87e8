namespace Devart.SytaTor.Documenter.ViewModel
{
	/// <summary>
	/// Makes the view model of a Documenter document.
	/// </summary>
	public interface IViewModelFactory
	{
		DocumenterViewModel Create(DocumenterDocument document);
	}
}

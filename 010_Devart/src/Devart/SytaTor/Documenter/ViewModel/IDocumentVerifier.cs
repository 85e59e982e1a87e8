namespace Devart.SytaTor.Documenter.ViewModel
{
	/// <summary>
	/// Checks a Documenter document before it is generated; the exported verifiers are asked.
	/// </summary>
	public interface IDocumentVerifier
	{
		/// <summary>
		/// The error that stops the generation, or null.
		/// </summary>
		string Verify(DocumenterViewModel viewModel);
	}
}

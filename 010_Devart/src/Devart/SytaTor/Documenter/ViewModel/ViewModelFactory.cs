/*
 * Builds a DocumenterViewModel for a document, passing on the container given at construction so
 * that each view model resolves its services from it.
 */
using Devart.Shell;

namespace Devart.SytaTor.Documenter.ViewModel
{
	public class ViewModelFactory : IViewModelFactory
	{
		private readonly IIocContainer container;

		public ViewModelFactory(IIocContainer container)
		{
			this.container = container;
		}

		public DocumenterViewModel Create(DocumenterDocument document)
		{
			return new DocumenterViewModel(container, document);
		}
	}
}

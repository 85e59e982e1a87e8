using System.Linq;
using Devart.SytaTor.Documenter.ViewModel;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.Documenter.Oracle
{
	/// <summary>
	/// A documentation of Oracle schemas needs a schema checked, or the cover page.
	/// </summary>
	public class DocumentVerifier : IDocumentVerifier
	{
		public string Verify(DocumenterViewModel viewModel)
		{
			return viewModel.Databases.Any() || viewModel.CoverPage?.Included == true ? null : OracleDocumenterSR.NoSchemaChecked;
		}
	}
}

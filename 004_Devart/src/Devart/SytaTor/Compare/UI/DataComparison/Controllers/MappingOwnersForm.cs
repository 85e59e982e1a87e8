using Devart.Shell;
using Devart.SytaTor.Compare.Wizards;

namespace Devart.SytaTor.Compare.UI.DataComparison.Controllers
{
	/// <summary>
	/// The dialog mapping the owners (schemas) of a data comparison: the schema mapping dialog.
	/// </summary>
	public class MappingOwnersForm : SchemaMappingForm
	{
		public MappingOwnersForm(IIocContainer container) : base(container)
		{
		}
	}
}

using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Oracle.EditingControls;

namespace Devart.SytaTor.DataGeneration.Oracle
{
	/// <summary>
	/// The view model of Oracle columns' constant generator options: the value's editor fits the
	/// column's type (DSConstantGeneratorViewModel).
	/// </summary>
	internal class OracleConstantOptionsViewModel : DSConstantGeneratorViewModel
	{
		public OracleConstantOptionsViewModel(IGeneratorOptions options)
			: base(options)
		{
		}
	}
}

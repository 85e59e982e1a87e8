using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;
using DevExpress.XtraEditors;

namespace Devart.SytaTor.DataGeneration.Views
{
	/// <summary>
	/// The options of a constant generator: the value (UserDefinedConstant), edited with the editor
	/// GetUserDefinedConstantControl gives for the column's type (a text editor here).
	/// </summary>
	public class ConstantGeneratorViewModel : GeneratorOptionsViewModel
	{
		public ConstantGeneratorViewModel(IGeneratorOptions options)
			: base(options)
		{
		}

		public object Value
		{
			get => ((ConstantGeneratorOptions)options).UserDefinedConstant;
			set
			{
				((ConstantGeneratorOptions)options).UserDefinedConstant = value;
				OnPropertyChanged(nameof(Value));
			}
		}

		public virtual BaseEdit GetUserDefinedConstantControl()
		{
			return new ConstantTextEdit();
		}

		/// <summary>
		/// The step and range of a number of the column's type (NUMBER(p,s): ±(10^(p-s) - 10^-s)).
		/// </summary>
		protected virtual void GetTypeProperties(DgColumnType columnType, out decimal increment, out decimal minValue, out decimal maxValue)
		{
			int precision = columnType.Precision ?? 28;
			int scale = columnType.Scale ?? 0;
			increment = 1;
			minValue = MathHelper.GetMinDecimal(false, precision, scale);
			maxValue = MathHelper.GetMaxDecimal(precision, scale);
		}
	}
}

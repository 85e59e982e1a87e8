using System;
using System.Globalization;
using Devart.Shell;

namespace Devart.SytaTor.Compare.UI.DataComparison.Controllers
{
	/// <summary>
	/// Makes the text a data comparison grid shows for a cell's value: NULL for no value, a binary
	/// value in hexadecimal, others as the current culture writes them. A provider's formatter adds
	/// its own types, with formats it takes from the options (UpdateFormats, again as they change).
	/// </summary>
	public class CompareGridValueFormatter : IDisposable
	{
		private IOptionService options;

		public virtual string FormatCellValue(object value)
		{
			if (value == null || value is DBNull)
			{
				return CompareSR.NullValue;
			}
			if (value is byte[] bytes)
			{
				return "0x" + BitConverter.ToString(bytes).Replace("-", string.Empty);
			}
			return value is IFormattable formattable ? formattable.ToString(null, CultureInfo.CurrentCulture) : value.ToString();
		}

		/// <summary>
		/// Takes the formats from the options, now and as they change.
		/// </summary>
		public void Attach(IOptionService optionService)
		{
			options = optionService;
			UpdateFormats(options);
			options.OptionGroupChanged += OnOptionGroupChanged;
		}

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Reads the formats from the options.
		/// </summary>
		protected virtual void UpdateFormats(IOptionService optionService)
		{
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing && options != null)
			{
				options.OptionGroupChanged -= OnOptionGroupChanged;
				options = null;
			}
		}

		private void OnOptionGroupChanged(object sender, OptionGroupChangedEventArgs e)
		{
			UpdateFormats(options);
		}
	}
}

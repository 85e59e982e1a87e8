using System;

namespace Devart.SytaTor.DataExportImport.DataExport.Interfaces
{
	/// <summary>
	/// Turns a provider's value into the one exported (its text is what the file holds).
	/// </summary>
	public interface IValueConverter
	{
		Type ReturnType { get; }

		object Convert(object value);
	}
}

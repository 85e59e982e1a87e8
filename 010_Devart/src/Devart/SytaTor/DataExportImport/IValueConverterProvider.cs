using System;

namespace Devart.SytaTor.DataExportImport.DataExport.Interfaces
{
	/// <summary>
	/// The converter of a value type, or null when it serves none.
	/// </summary>
	public interface IValueConverterProvider
	{
		IValueConverter GetConverter(Type type);
	}
}

using System;
using System.Windows.Forms;
using Devart.Shell;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The schema comparison wizard a comparison document shows: it sets the comparison's sides,
	/// schema mapping and options. Execute shows it as a dialog; DialogResult OK means the user
	/// finished it and the comparison is ready to compare.
	/// </summary>
	public interface ISchemaComparisonWizard : IWizard, IDisposable
	{
		ISchemaComparison SchemaComparison { get; set; }

		/// <summary>
		/// Whether the sides' objects are to be described again (the sides or the mapping changed).
		/// </summary>
		bool NeedDescribe { get; set; }

		DialogResult DialogResult { get; }
	}
}

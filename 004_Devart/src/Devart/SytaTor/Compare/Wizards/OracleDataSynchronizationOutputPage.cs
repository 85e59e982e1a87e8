/*
 * Output page that sets the UseSchemaNamePrefix option to true in the wizard's options whenever
 * executing to the database is checked.
 */
using System;
using DevExpress.Utils;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using Devart.Windows.Forms;

using Devart.Shell;
using Devart.Shell.Wizards;
using Devart.SytaTor.Compare.UI.Wizards.DatabaseSynchronization;
using Devart.SytaTor.Compare.UI.Wizards;

namespace Devart.SytaTor.Compare.Wizards
{
	public class OracleDataSynchronizationOutputPage : DataSynchronizationOutputPage
	{
		private OracleDataSynchronizationWizard SynchronizationWizard
		{
			// The cast throws InvalidCastException if the page's wizard is of another type.
			get { return (OracleDataSynchronizationWizard)base.Wizard; }
		}

		public OracleDataSynchronizationOutputPage(IWizard wizard)
			: base(wizard)
		{
			this.rbExecuteToDatabase.CheckedChanged += new EventHandler(rbExecuteToDatabase_CheckedChanged);
		}

		private void rbExecuteToDatabase_CheckedChanged(object sender, EventArgs e)
		{
			// Unchecking does nothing, because this handler never sets the option back to false.
			if (rbExecuteToDatabase.Checked)
			{
				SynchronizationWizard.Options.SetValue("UseSchemaNamePrefix", true);
			}
		}
	}
}

/*
 * Builds the Oracle version of the destination chooser by overriding the two factory methods that
 * the base control calls, so snapshot and database destinations get Oracle-specific parts.
 */
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.UI.Wizards;
using Devart.SytaTor.Compare.UI.Wizards.DatabaseSynchronization;
using Devart.SytaTor.Resources;
using Devart.SytaTor.Snapshot;
using Devart.SytaTor.UI.Interfaces;
using Devart.SytaTor.UI.Presenters;
using Devart.SytaTor.Utils;
using Devart.SytaTor.VersionControl;
using Devart.SytaTor.VersionControl.Extensions;
using Devart.SytaTor.VersionControl.Forms;
using Devart.Shell;
using Devart.Shell.UI;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace Devart.SytaTor.Controls
{
	public class OracleDestinationChooseControl : DestinationChooseControl
	{		
		public OracleDestinationChooseControl(IIocContainer container)
			: base(container)
		{}

		protected override SnapshotDestinationControl CreateSnapshotDestinationControl()
		{
			// Passes the container held by the Oracle IComparisonService, which is resolved from
			// the provider container, whereas the presenter below receives the provider container
			// itself.
			return new OracleSnapshotDestinationControl(
				ServiceManager.GetContainer(SytaTor.Constants.OracleProviderId).Resolve<IComparisonService>().Container);
		}

		protected override IDatabaseDestinationPresenter CreateDatabaseDestinationPresenter()
		{
			return new OracleDatabaseDestinationPresenter(ServiceManager.GetContainer(SytaTor.Constants.OracleProviderId));
		}

		private class OracleDatabaseDestinationPresenter : DatabaseDestinationPresenter
        {
            public OracleDatabaseDestinationPresenter(IIocContainer container) : base(container)
			{
			}

			/// <summary>
			/// Always false, so the Oracle presenter reports the database selector as hidden.
			/// </summary>
			public override bool DatabaseVisible
			{
				get { return false; }
			}
		}
	}
}

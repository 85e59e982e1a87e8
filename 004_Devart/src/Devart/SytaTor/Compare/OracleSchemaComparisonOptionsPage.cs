/*
 * Oracle schema comparison options wizard page. It stores settings under the
 * OracleSchemaComparison id, shows option descriptions, and refreshes the options editor after
 * each state load.
 */
using Devart.Shell;
using Devart.Shell.Common;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.Wizards;

namespace Devart.SytaTor.Compare
{
	public class OracleSchemaComparisonOptionsPage : SchemaComparisonOptionsPage
	{
		public OracleSchemaComparisonOptionsPage(IWizard wizard)
			: base(wizard)
		{}
		
		protected override bool ShowDescriptions { get { return true; } }
		
		protected override string OptionsId { get { return "OracleSchemaComparison"; } }

		protected override void LoadStateInternal(bool reload)
		{
			// The editor is refreshed only after the base has loaded state, so it works on the
			// loaded values.
			base.LoadStateInternal(reload);
			OptionsEditControl.UpdateOptions();
		}
	}
}

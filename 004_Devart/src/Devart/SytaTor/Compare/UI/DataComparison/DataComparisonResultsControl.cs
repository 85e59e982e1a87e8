using System.Collections.Generic;
using System.Windows.Forms;
using Devart.Shell;
using Devart.SytaTor.Compare.Data;

namespace Devart.SytaTor.Compare.UI.DataComparison
{
	/// <summary>
	/// The rows of a compared table or view, a tab for each state (only in source, only in target,
	/// different, equal) with its count; each tab's grid is filled by the provider's CompareController.
	/// </summary>
	public class DataComparisonResultsControl : UserControl
	{
		private static readonly ComparisonState[] States = { ComparisonState.OnlyInSource, ComparisonState.OnlyInTarget, ComparisonState.Different, ComparisonState.Equal };

		private readonly TabControl tabs = new TabControl { Name = "tabs", Dock = DockStyle.Fill };
		private readonly List<CompareController> controllers = new List<CompareController>();

		public DataComparisonResultsControl(IIocContainer container)
		{
			foreach (ComparisonState state in States)
			{
				var view = new CompareGridView();
				var grid = new CompareGridControl { Name = state + "Grid", Dock = DockStyle.Fill, MainView = view };
				view.OptionsView.ShowGroupPanel = false;
				var page = new TabPage(state.GetText()) { Name = state + "Page" };
				page.Controls.Add(grid);
				tabs.TabPages.Add(page);
				controllers.Add(container.Resolve<CompareController>(container, state, this, grid, view, false));
			}
			Controls.Add(tabs);
		}

		/// <summary>
		/// The controllers of the tabs, in the order of the states.
		/// </summary>
		public IList<CompareController> Controllers => controllers;

		/// <summary>
		/// Shows the object's rows (none for null).
		/// </summary>
		public void ShowObject(DataComparisonObject comparisonObject)
		{
			for (int i = 0; i < States.Length; i++)
			{
				int count = controllers[i].Show(comparisonObject);
				tabs.TabPages[i].Text = comparisonObject == null ? States[i].GetText() : string.Format(CompareSR.DataComparisonResults_TabFormat, States[i].GetText(), count);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				foreach (CompareController controller in controllers)
				{
					controller.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}

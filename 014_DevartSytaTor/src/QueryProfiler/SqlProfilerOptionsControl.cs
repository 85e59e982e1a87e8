/*
 * Option page that edits one boolean, PlanOnly, of the option group named at construction, inside
 * an edit session of the options service: LoadToControls opens the session and fills the check
 * box, and ApplyChanges or DiscardChanges closes it, keeping or dropping the edit.
 */
using System.Windows.Forms;
using Devart.Shell;

namespace Devart.SytaTor.QueryProfiler
{
  /// <summary>
  /// The profiler's General page: the options of the group it is made for.
  /// </summary>
  public class SqlProfilerOptionsControl : BaseOptionsControl
  {
    private readonly string _groupName;
    private readonly CheckBox _planOnly = new CheckBox { Name = "planOnly", Text = ProviderSR.ProfilerPlanOnly, AutoSize = true, Dock = DockStyle.Top };
    private IOptionGroup _group;

    public SqlProfilerOptionsControl(string groupName)
    {
      _groupName = groupName;
      Controls.Add(_planOnly);
    }

    public override void LoadToControls()
    {
      // _group is set only here, so LoadToControls has to run before ApplyChanges.
      _group = ServiceManager.Options.StartEditGroup(_groupName);
      _planOnly.Checked = _group.GetValue<bool>("PlanOnly");
    }

    public override void ApplyChanges()
    {
      _group.SetValue("PlanOnly", _planOnly.Checked);
      // The value is set on the group being edited first; passing true then keeps the edit.
      ServiceManager.Options.FinishEditGroup(_groupName, true);
    }

    public override void DiscardChanges()
    {
      ServiceManager.Options.FinishEditGroup(_groupName, false);
    }
  }
}

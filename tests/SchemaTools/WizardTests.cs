/*
 * Drives a five-page wizard through its real buttons and checks the order of page changes, button
 * texts and calls. CanShowPage refuses page B going forward, and GetUISequenceStep marks Progress
 * as the last page before the work. DoExecuteInternal and AfterWork record in Log what ran and on
 * which page.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Wizards;
using Devart.SytaTor.Wizards;
using Xunit;

namespace SytaTor.Tests.SchemaTools
{
    /// <summary>
    /// The wizard host's page sequence: a page the wizard refuses is skipped, Back returns to the
    /// pages shown, and Next on the page before the progress page runs the work, then the finish page.
    /// </summary>
    public class WizardTests
    {
        /// <summary>
        /// An empty page type used for every step, so the pages differ only by the caption they are
        /// registered with.
        /// </summary>
        private class Page : WizardPage
        {
            public Page(IWizard wizard)
                : base(wizard)
            {
            }
        }

        private class TestWizard : SytaTorWizard
        {
            public readonly List<string> Log = new List<string>();

            public TestWizard()
                : base(null)
            {
                // Not modal, so that the test can keep clicking the wizard's buttons after
                // Execute.
                IsModal = false;
                // The text the Next button takes on the page before the progress page, as the
                // test's assertion on C shows.
                actionText = "Run";
            }

            protected override void RegisterPages()
            {
                foreach (string id in new[] { "A", "B", "C", "Progress", "Finish" })
                {
                    // Each id doubles as the caption, which is what PageCaption reads back.
                    RegisterPage(typeof(Page), id, id, null, null);
                }
            }

            protected override bool CanShowPage(bool forward, string currentPageId, string id)
            {
                // && binds tighter than ||, so going forward every page but B is allowed even
                // where the base refuses it. B is shown only if the base allows it, and going back
                // only the base decides.
                return base.CanShowPage(forward, currentPageId, id) || forward && id != "B";
            }

            protected override UISequenceSteps GetUISequenceStep(string id)
            {
                return id == "Progress" ? UISequenceSteps.LastBlockPage : UISequenceSteps.None;
            }

            /// <summary>
            /// Records the caption shown while the work runs, so the test sees that the work ran on
            /// the progress page.
            /// </summary>
            protected override void DoExecuteInternal() => Log.Add("work on " + PageCaption());

            protected override void AfterWork(bool successfuly) => Log.Add("after " + successfuly);

            /// <summary>
            /// Searches nested controls too; a missing name throws on [0] instead of returning
            /// null.
            /// </summary>
            public string PageCaption() => Controls.Find("lbCaption", true)[0].Text;

            public Button Button(string name) => (Button)Controls.Find(name, true)[0];
        }

        [Fact]
        public void NextSkipsTheRefusedPage_BackReturns_TheActionRunsTheWorkOnTheProgressPage()
        {
            using (var wizard = new TestWizard())
            {
                wizard.Execute();
                Assert.Equal("A", wizard.PageCaption());
                Assert.False(wizard.Button("btBack").Enabled);

                wizard.Button("btNext").PerformClick();
                // B is refused, so Next jumps from A straight to C; because the next page is
                // Progress, Next now shows the action text.
                Assert.Equal("C", wizard.PageCaption());
                Assert.Equal("Run", wizard.Button("btNext").Text);
                wizard.Button("btBack").PerformClick();
                // Back returns to A, the page shown before, not to the skipped B.
                Assert.Equal("A", wizard.PageCaption());
                wizard.Button("btNext").PerformClick();

                wizard.Button("btNext").PerformClick();
                // One click on C shows Progress, runs the work there and reports success; the
                // wizard then moves to Finish, where Cancel becomes Close.
                Assert.Equal(new[] { "work on Progress", "after True" }, wizard.Log);
                Assert.Equal("Finish", wizard.PageCaption());
                Assert.Equal(GlossaryRes.CloseButton, wizard.Button("btCancel").Text);
            }
        }
    }
}

using System.Windows.Forms;

namespace Devart.Shell
{
    /// <summary>
    /// The wait cursor over long work: Start shows it, the Stop of the outermost Start takes it
    /// away.
    /// </summary>
    public class WaitService
    {
        private int count;

        public void Start()
        {
            count++;
            if (count == 1)
            {
                Application.UseWaitCursor = true;
                Cursor.Current = Cursors.WaitCursor;
            }
        }

        public void Stop()
        {
            if (count == 0)
            {
                return;
            }
            count--;
            if (count == 0)
            {
                Application.UseWaitCursor = false;
                Cursor.Current = Cursors.Default;
            }
        }
    }
}

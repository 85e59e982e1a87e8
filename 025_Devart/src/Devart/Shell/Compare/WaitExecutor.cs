/*
 * Runs actions on background threads and, if they are not all done within about one second, shows
 * a modal box with a Cancel button. While the box is open, a 100 ms timer polls the threads,
 * closes the box once none is alive and marks success. Closing the box otherwise aborts the
 * threads still running. Run returns true unless the box was closed before the work finished.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Devart.SytaTor.TextCompare.Properties;
using Timer = System.Windows.Forms.Timer;
namespace Devart.Shell.Compare
{
    public class WaitExecutor
    {
        #region Fields
        private readonly List<Thread> executedThreads;
        private readonly CustomMessageBox messageBox;
        /// <summary>
        /// Set only by TimerTick, when every thread ended while the box was open.
        /// </summary>
        private bool success;
        private Timer timer;
        #endregion

        #region Constructor

        private WaitExecutor(string title, string message, List<Thread> executedThreads)
        {
            this.executedThreads = executedThreads;
            messageBox = new CustomMessageBox();
            messageBox.LayoutDialog(message, title, Resources.Loader, CustomMessageBoxButtons.Cancel, CustomMessageBoxButtons.Cancel, false, 350);
        }
        #endregion

        #region Public members

        /// <summary>
        /// The one-second budget is shared by all threads: each Join waits only for the time left.
        /// For example, if the first thread takes 600 ms, the second gets at most 400 ms. Once the
        /// budget is spent, the box is shown instead.
        /// </summary>
        public static bool Run(string title, string message, Point windowMiddlePoint, params Action[] actions)
        {
            // Execute the operations in separate threads.

            int finishTime = Environment.TickCount + 1000;
            List<Thread> threads = ExecuteActions(actions);
            WaitExecutor messageForm = null;

            foreach (Thread thread in threads)
            {
                int ticksLeft = finishTime - Environment.TickCount;

                if (ticksLeft <= 0 || !thread.Join(ticksLeft))
                {
                    messageForm = new WaitExecutor(title, message, threads);
                    messageForm.Show(windowMiddlePoint);
                    break;
                }
            }

            return messageForm == null || messageForm.success;
        }

        public static void RunSilently(Action[] actions)
        {
            List<Thread> threads = ExecuteActions(actions);

            foreach (Thread thread in threads)
            {
                thread.Join();
            }
        }

        #endregion

        #region Private Members
        /// <summary>
        /// Background threads do not keep the process alive at exit.
        /// </summary>
        private static List<Thread> ExecuteActions(params Action[] args)
        {
            if (args.Length == 0)
                throw new ArgumentException("args are empty, nothing to launch.");

            List<Thread> result = new List<Thread>();

            foreach (Action action in args)
            {
                Thread thread = new Thread(action.Invoke);

                thread.IsBackground = true;
                result.Add(thread);
                thread.Start();
            }

            return result;
        }
        #endregion

        #region Event handlers

        /// <summary>
        /// Returns at the first live thread and closes the box only when all have ended.
        /// </summary>
        private void TimerTick(object sender, EventArgs e)
        {
            foreach (Thread thread in executedThreads)
            {
                if (thread.IsAlive)
                    return;
            }

            success = true;
            messageBox.Close();
        }

        private void MessageBoxClosed(object sender, EventArgs e)
        {
            timer.Dispose();

            foreach (Thread thread in executedThreads)
            {
                if (thread != null && thread.IsAlive)
                    thread.Abort();
            }
        }
        #endregion

        #region GUI
        /// <summary>
        /// Centers the box in the working area of the screen containing the point. For example, a
        /// 1920-wide area at X 0 and a 400-wide box give X = 960 - 200 = 760.
        /// </summary>
        private void Show(Point windowMiddlePoint)
        {
            timer = new Timer();
            timer.Interval = 100;
            timer.Tick += TimerTick;
            timer.Start();
            messageBox.FormClosed += MessageBoxClosed;

            //Show in the center of the screen that holds the given point.
            messageBox.ControlBox = false;
            messageBox.TopMost = true;
            messageBox.StartPosition = FormStartPosition.Manual;

            var screen = Screen.FromPoint(windowMiddlePoint);
            messageBox.Location = new Point(screen.WorkingArea.X + screen.WorkingArea.Width / 2 - messageBox.Width / 2, screen.WorkingArea.Y + screen.WorkingArea.Height / 2 - messageBox.Height / 2);

            DialogHelper.ShowDialog(messageBox);
        }
        #endregion
    }
}

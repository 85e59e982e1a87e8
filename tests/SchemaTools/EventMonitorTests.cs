using System;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Devart.SytaTor;
using Devart.SytaTor.Oracle;
using SytaTor.Tests.Sql;
using Xunit;

namespace SytaTor.Tests.SchemaTools
{
    /// <summary>
    /// The Event Monitor on the stand-in: the alert it signals while listening, and the pipe message
    /// it sends, come back to it (the stand-in server keeps them, as DBMS_ALERT and DBMS_PIPE do).
    /// </summary>
    public class EventMonitorTests : StandInDatabase
    {
        private static T Field<T>(object control, string name) =>
            (T)control.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);

        /// <summary>
        /// Whether the log has the line the format makes of the name and value (at any time).
        /// </summary>
        private static bool Logged(string log, string format, string name, string value) =>
            Regex.IsMatch(log, "^" + Regex.Escape(format).Replace(@"\{0}", ".+").Replace(@"\{1}", Regex.Escape(name)).Replace(@"\{2}", Regex.Escape(value)) + "$", RegexOptions.Multiline);

        [Fact]
        public void EventMonitorReceivesTheAlertAndThePipeMessageItSent()
        {
            IDataConnection connection = Connect();
            Type type = typeof(IConnectable).Assembly.GetType("Devart.SytaTor.SchemaTools.Oracle.EventsMonitorControl");
            using (var form = new Form())
            using (var monitor = (Control)Activator.CreateInstance(type, true))
            {
                form.Controls.Add(monitor);
                form.Show();
                ((IConnectable)monitor).ConnectionSupport = connection.ConnectionSupport;
                var log = Field<RichTextBox>(monitor, "edEvents");

                // Alerts: listen for PAYDAY, then signal it.
                Field<BarEditItem>(monitor, "cbEventNames").EditValue = "PAYDAY";
                Field<BarItem>(monitor, "btStartGetAlerts").PerformClick();
                Field<BarEditItem>(monitor, "cbSendText").EditValue = "paid";
                Field<BarItem>(monitor, "btSendMessage").PerformClick();
                Assert.True(Logged(log.Text, OracleSR.EventMonitorReceivedAlert, "PAYDAY", "paid"), log.Text);
                Field<BarItem>(monitor, "btStartGetAlerts").PerformClick();

                // Pipes: send through JOBS, then get the message.
                var eventType = new ComboBoxEdit();
                eventType.Properties.Items.AddRange(new object[] { "Alert", "Pipe" });
                eventType.SelectedIndex = 1;
                type.GetMethod("cbEventTypeRepository_SelectedIndexChanged", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(monitor, new object[] { eventType, EventArgs.Empty });
                Field<BarEditItem>(monitor, "cbEventNames").EditValue = "JOBS";
                Field<BarEditItem>(monitor, "cbSendText").EditValue = "job 1";
                Field<BarItem>(monitor, "btSendMessage").PerformClick();
                Field<BarItem>(monitor, "btGetMessage").PerformClick();
                Assert.True(Logged(log.Text, OracleSR.EventMonitorReceivedPipe, "JOBS", "job 1"), log.Text);
            }
        }
    }
}

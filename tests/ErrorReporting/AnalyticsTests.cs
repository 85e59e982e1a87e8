/*
 * Checks that analytics events reach an HTTP batch endpoint. PostedTracks listens on a local port,
 * runs the action on a pool thread, and returns the track entries of the first request received.
 * Each test first calls Start to reinitialize ServiceManager with analytics switched on or off.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Devart.Shell;
using Newtonsoft.Json.Linq;
using Xunit;

namespace SytaTor.Tests.ErrorReporting
{
    public class AnalyticsTests : IsolatedSettings
    {

        private static void Start(IdeType ideType, bool statistics)
        {
            // Initialize runs before the option is set, so the AnalyticsEnabled value applies to
            // the freshly initialized services.
            ServiceManager.Initialize(ideType, typeof(Program).Assembly);
            ServiceManager.Options.SetValue("Shell", "AnalyticsEnabled", statistics);
        }

        /// <summary>
        /// Runs the action and returns the track actions of the batch posted to the tests' host.
        /// </summary>
        private static JObject[] PostedTracks(Action action)
        {
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:58700/");
                listener.Start();
                Task<HttpListenerContext> request = listener.GetContextAsync();
                Task sending = Task.Run(action);
                // If no request arrives within 3 seconds, an empty array comes back; the test with
                // statistics off relies on this.
                if (!request.Wait(3000))
                    return new JObject[0];
                Assert.Equal("/v1/batch", request.Result.Request.Url.AbsolutePath);
                var batch = JObject.Parse(new StreamReader(request.Result.Request.InputStream).ReadToEnd());
                // The response is closed before waiting on the action, so the sender's request can
                // complete.
                request.Result.Response.Close();
                sending.Wait();
                // Only entries whose type is track are returned; other batch entries are dropped.
                return batch["batch"].Cast<JObject>().Where(a => (string)a["type"] == "track").ToArray();
            }
        }

        [Fact]
        public void TrackedFeatureReachesTheHostAsABatch()
        {
            Start(IdeType.Standalone, true);
            var track = PostedTracks(() => ServiceManager.Analytics.Track("Oracle.InvalidObjectManager", new { Checked = true })).Single();
            Assert.Equal("Oracle.InvalidObjectManager", (string)track["event"]);
            Assert.True((bool)track["properties"]["Checked"]);
        }

        [Fact]
        public void NothingIsSentWhileStatisticsAreOff()
        {
            Start(IdeType.Standalone, true);
            // Analytics is switched on and then off, so the test shows that switching off takes
            // effect after it was on.
            Start(IdeType.Standalone, false);
            Assert.Empty(PostedTracks(() => ServiceManager.Analytics.TrackFeature("Oracle.InvalidObjectManager")));
        }

        [Fact]
        public void HandledExceptionIsReportedWithItsInnerOne()
        {
            Start(IdeType.Cmd, true);
            var error = new InvalidOperationException("outer", new IOException("inner"));
            var track = PostedTracks(() => ServiceManager.HandleException(this, error)).Single();
            // The exception arrives as a JSON string inside properties, and the inner exception
            // sits under the key io.
            var exception = JObject.Parse((string)track["properties"]["exception"]);
            Assert.Equal("outer", (string)exception["message"]);
            Assert.Equal("IOException", (string)exception["io"]["type"]);
            Assert.Equal("InvalidOperationException", (string)track["properties"]["type"]);
        }
    }
}

/*
 * Tests usage analytics built on GainsightAnalyticsService. Two tests drive a service set up as
 * the program does and read the shared Gainsight.Client: its Pending list before sending and its
 * Sent list after FinalReports. Events are queued only once a user is identified. The third test
 * starts the viewer in a ViewerDomain and creates an ActionReportProbe inside it, reached across
 * the domain through MarshalByRefObject. The probe identifies a user, runs the Exit action and
 * copies the reported values into strings the test reads after the viewer has closed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AnalyticsReporter;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint;
using AnalyticsReporter.ServiceProviders.Gainsight.Universal;
using GainsightPX;
using GainsightPX.Model;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Usage analytics: the Gainsight service the program sets up sends each event, with the
    /// account and application values added, once the user is identified.
    /// </summary>
    public class AnalyticsReporterTests
    {
        /// <summary>
        /// Key, environment and service identifier go with the account config; name, version,
        /// language and install id go with the registration. The asserts later find the
        /// environment, service identifier, name and version among the values sent.
        /// </summary>
        private static GainsightAnalyticsService CreateService()
        {
            // As the program sets it up at start.
            return new GainsightAnalyticsService(
                new GainsightAccountConfig("product-key") { GainsightProductKey = "product-key", Environment = "Production", ServiceIdentifier = "Novapoint" },
                new AppRegistration { AppName = "Cyvovo Novapoint", AppVersion = "1.2.3", AppLanguage = "ENU", AppInstallId = "7" });
        }

        [Fact]
        public void AnIdentifiedUsersEventIsSentWithTheAppAndAccountValues()
        {
            var service = CreateService();
            // The service works on the static Gainsight.Client, so its state is read from there.
            var client = (GainsightPXClient)Gainsight.Client;

            // The UserId asserted below is a fixed value and not the address passed here.
            service.IdentifyUser("Some.User@Example.com");
            var eventParams = new EventParams("Tools.Measure") { EventCategory = "Measure", EventLabel = "Length", EventValue = "3" };
            eventParams.OptionalParameters.Add(new KeyValuePair<string, string>("Unit", "m"));
            service.UsageReportEvent(eventParams);
            // FinalReports moves the queued event from Pending to Sent, so Pending is empty
            // afterwards.
            service.FinalReports();

            Assert.Equal("c3e34e34125716f777fd06a8be8a782e", client.UserId);
            Assert.Equal("Production", client.User.CustomAttributes["AppEnvironment"]);
            Assert.Equal("Desktop", client.Context["Channel"]);
            Assert.Empty(client.Pending);
            // Each sent event is a pair: the event's action as key, and its values. The optional
            // Unit parameter sits beside the category, label, value and the app and account
            // values.
            var sent = Assert.Single(client.Sent);
            Assert.Equal("Tools.Measure", sent.Key);
            Assert.Equal("Measure", sent.Value["EventCategory"]);
            Assert.Equal("Length", sent.Value["EventLabel"]);
            Assert.Equal("3", sent.Value["EventValue"]);
            Assert.Equal("m", sent.Value["Unit"]);
            Assert.Equal("Novapoint", sent.Value["ServiceIdentifier"]);
            Assert.Equal("Cyvovo Novapoint", sent.Value["AppName"]);
            Assert.Equal("1.2.3", sent.Value["AppVersion"]);
        }

        [Fact]
        public void NothingIsSentBeforeTheUserIsIdentifiedAndAnEventWithoutActionIsUnknown()
        {
            var service = CreateService();
            var client = (GainsightPXClient)Gainsight.Client;

            // Before IdentifyUser neither the usage event nor the custom event is queued, so after
            // identifying only the two later events are pending.
            service.UsageReportEvent(new EventParams("Tools.Measure"));
            service.CustomReportEvent("Tool_In_Use", new Dictionary<string, string> { { "ToolInUse", "Measure" } });
            Assert.Empty(client.Pending);

            service.IdentifyUser("someone");
            service.UsageReportEvent(new EventParams());
            service.CustomReportEvent("Tool_In_Use", new Dictionary<string, string> { { "ToolInUse", "Measure" } });

            // An EventParams without an action is queued under UNKNOWN_EVENT, while a custom event
            // keeps its own name and values.
            Assert.Equal(new[] { "UNKNOWN_EVENT", "Tool_In_Use" }, client.Pending.Select(e => e.Key));
            Assert.Equal("Measure", client.Pending[1].Value["ToolInUse"]);
        }
    
        /// <summary>
        /// Watches the viewer started in its own application domain: once its main window is shown, identifies
        /// the user (as a sign-in does), leaves by the Home tab's Exit action and notes what the analytics
        /// client was given for it.
        /// </summary>
        private class ActionReportProbe : MarshalByRefObject
        {
            public string Product { get; private set; }
            public string[] Reported { get; private set; }
            public string Error { get; private set; }

            public void ExitWhenShown()
            {
                // This WinForms timer ticks on the viewer's UI thread every 200 ms until the main
                // form exists and is visible, then stops so the work runs only once.
                var timer = new Timer { Interval = 200 };
                timer.Tick += (sender, e) =>
                {
                    if (ApplicationBase.Instance?.MainForm == null || !ApplicationBase.Instance.MainForm.Visible)
                        return;
                    timer.Stop();
                    try
                    {
                        // The service is the one the action manager holds, so running Exit below
                        // reports through it.
                        ApplicationBase.Instance.ActionManager.GetAnalyticsService().IdentifyUser("Some.User@Example.com");
                        var client = (GainsightPXClient)Gainsight.Client;
                        ApplicationBase.Instance.ActionManager.Find("Cyvovo.Core.Application.ApplicationBase.Exit").Execute();
                        // The Exit report is searched in both Pending and Sent, and Single fails
                        // if it is missing or there twice. Its key is the action id without the
                        // leading Cyvovo.Core.
                        var reported = client.Pending.Concat(client.Sent).Single(p => p.Key == "Application.ApplicationBase.Exit").Value;
                        // Only strings are kept, since the test reads these values from its own
                        // domain after the viewer has closed.
                        Reported = new[] { reported["EventCategory"], reported["AppName"], reported["AppVersion"] }.Select(v => v?.ToString()).ToArray();
                        Product = Application.ProductName + " " + Application.ProductVersion;
                    }
                    catch (Exception ex)
                    {
                        // On failure the error text is kept for the test and the viewer is closed,
                        // so viewer.Run returns.
                        Error = ex.ToString();
                        ApplicationBase.Exit();
                    }
                };
                timer.Start();
            }
        }

        [Fact]
        public void TheStartedViewerReportsAnActionRunToTheAnalyticsServiceWithTheAppValues()
        {
            using (var viewer = new ViewerDomain())
            {
                var probe = viewer.Create<ActionReportProbe>();
                probe.ExitWhenShown();
                viewer.Run();

                Assert.True(probe.Error == null, probe.Error);
                Assert.Equal("Exit", probe.Reported[0]);
                // The app name and version sent must equal the viewer's Application.ProductName
                // and ProductVersion.
                Assert.Equal(probe.Product, probe.Reported[1] + " " + probe.Reported[2]);
            }
        }
    }
}

/*
 * Tests the viewer's usage report. The first test writes an Environment.QA.config, copied from the
 * default one with its local address pointed at a free port, and a service.staging.config holding
 * user and password encrypted with the staging key. It starts the viewer with --environment:QA,
 * receives the report on a local HttpListener, checks its Basic authorization header and JSON
 * body, and deletes both files afterwards. The second test checks when
 * AccessReportHelper.CredFromFile accepts a credentials file.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.AccessReporter;
using Cyvovo.Novapoint.Properties;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The usage report the viewer sends after its start (AccessReportManager's delayed report), as the
    /// usage-report library stand-in posts it to the environment's SmartFlowUrl.
    /// </summary>
    public class AnalyticsUsageReportTests
    {
        /// <summary>
        /// Watches the viewer started in its own application domain: once its main window is shown, runs
        /// the report the delayed report runs when its wait is over, notes the product and leaves by Exit.
        /// </summary>
        private class ReportProbe : ViewerJob
        {
            public string Product { get; private set; }
            public string LicenseMode { get; private set; }

            protected override void Run()
            {
                // Runs the report at once instead of waiting for the delayed one.
                AccessReportManager.Create().GetReportService().StartReport();
                Product = Application.ProductName + " " + Application.ProductVersion;
                // The expected LicenseType, read through AccessReportHelper from the running
                // Novapoint instance's licence.
                LicenseMode = AccessReportHelper.GetLicenseMode(Cyvovo.Novapoint.Novapoint.Instance.NovapointLicense.LicenseMode);
            }
        }

        /// <summary>
        /// Encrypts text with AES under the staging key from the settings and returns Base64.
        /// Closing the writer closes the CryptoStream, which writes the final padded block; ToArray
        /// still works on the closed MemoryStream.
        /// </summary>
        private static string Encrypt(string text)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Convert.FromBase64String(Settings.Default.SmKeyStaging);
                aes.IV = new byte[16];
                using (var stream = new MemoryStream())
                {
                    using (var writer = new StreamWriter(new CryptoStream(stream, aes.CreateEncryptor(), CryptoStreamMode.Write)))
                        writer.Write(text);
                    return Convert.ToBase64String(stream.ToArray());
                }
            }
        }

        [Fact]
        public void TheStartedViewersUsageReportReachesTheReportServiceWithItsProductAndCredentials()
        {
            string program = typeof(NovapointViewer).Assembly.Location;
            string configuration = Path.Combine(Path.GetDirectoryName(program), "Configuration");
            // Binding to port 0 lets the system pick a free port, which is read back and released
            // so the HTTP listener can take it.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string environmentFile = Path.Combine(configuration, "Environment.QA.config");
            string credentialsFile = Path.Combine(configuration, "service.staging.config");
            // The QA environment is the default one with its localhost:8099 address replaced by
            // the chosen port.
            File.WriteAllText(environmentFile, File.ReadAllText(Path.Combine(configuration, "Environment.Default.config"))
                .Replace("http://localhost:8099/", "http://localhost:" + port + "/"));
            File.WriteAllText(credentialsFile, "<configuration><smCred name=\"smUser\" value=\"" + Encrypt("report-user") +
                "\" /><smCred name=\"smPassword\" value=\"" + Encrypt("report-secret") + "\" /></configuration>");
            var listener = new HttpListener();
            // Listens only under /smartflow/ on that port, where the report is expected.
            listener.Prefixes.Add("http://localhost:" + port + "/smartflow/");
            listener.Start();
            try
            {
                // Waits on a worker thread for one request, answers it with 200 and returns its
                // Authorization header and body.
                Task<string[]> received = Task.Run(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    context.Response.StatusCode = 200;
                    context.Response.Close();
                    return new[] { context.Request.Headers["Authorization"], body };
                });
                using (var viewer = new ViewerDomain())
                {
                    var probe = viewer.Create<ReportProbe>();
                    probe.RunWhenShown();
                    viewer.Run("--environment:QA");

                    Assert.True(probe.Error == null, probe.Error);
                    // The report must arrive within 10 seconds.
                    Assert.True(received.Wait(10000));
                    // The credentials arrive decrypted, as HTTP Basic authentication:
                    // user:password in UTF-8, then Base64.
                    Assert.Equal("Basic " + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("report-user:report-secret")), received.Result[0]);
                    JObject report = JObject.Parse(received.Result[1]);
                    Assert.Equal(probe.Product, report["ProductName"] + " " + report["ProductVersion"]);
                    Assert.Equal("0", (string)report["Fields"]["EventType"]);
                    Assert.Equal(probe.LicenseMode, (string)report["Fields"]["LicenseType"]);
                }
            }
            finally
            {
                listener.Close();
                File.Delete(environmentFile);
                File.Delete(credentialsFile);
            }
        }

        [Fact]
        public void TheReportsCredentialsFileCountsOnlyWithBothUserAndPassword()
        {
            string file = Path.Combine(Path.GetTempPath(), "service." + Guid.NewGuid().ToString("N") + ".config");
            try
            {
                // A missing file gives false, a file with only the user gives false, and a file
                // with both gives true and returns both values.
                Assert.False(AccessReportHelper.CredFromFile(file, out _, out _));
                File.WriteAllText(file, "<configuration><smCred name=\"smUser\" value=\"u\" /></configuration>");
                Assert.False(AccessReportHelper.CredFromFile(file, out _, out _));
                File.WriteAllText(file, "<configuration><smCred name=\"smUser\" value=\"u\" /><smCred name=\"smPassword\" value=\"p\" /></configuration>");
                Assert.True(AccessReportHelper.CredFromFile(file, out string user, out string password));
                Assert.Equal("u", user);
                Assert.Equal("p", password);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}

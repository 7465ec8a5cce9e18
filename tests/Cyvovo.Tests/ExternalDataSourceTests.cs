/*
 * Exercises the WMS capabilities retriever against an HttpListener that serves a fixed
 * capabilities document on loopback. Retrieve starts a retriever and blocks on its Done event for
 * up to 30 seconds, then returns the event's arguments. One test reads a version 1.1.1 document
 * into layers, coordinate systems, queryability and the GetMap address. Another shows a 1.3.0
 * server reported as the wrong version until the alternative version is asked for. The last points
 * at a port nobody listens on and expects an error.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Cyvovo.Beldalio.Extensions.EDS.WmsCapabilitiesParser;
using Cyvovo.Novapoint.Extensions.EDS.WmsCapabilitiesParser;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// External data sources: the WMS layer task reads the layers and coordinate systems a map server offers from its
    /// capabilities, fetched by the capabilities retriever from a small map server on this machine.
    /// </summary>
    public class ExternalDataSourceTests
    {
        /// <summary>
        /// A map server on loopback answering GetCapabilities in the one WMS version it speaks.
        /// </summary>
        private sealed class MapServer : IDisposable
        {
            private readonly HttpListener m_Listener = new HttpListener();
            public readonly string Url;

            public MapServer(string version)
            {
                // A listener bound to port 0 gets a free port from the system. It is stopped at
                // once so the HttpListener can take that port.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/wms";
                probe.Stop();
                // HttpListener prefixes must end in a slash. Requests to Url with a query string
                // fall under this one.
                m_Listener.Prefixes.Add(Url + "/");
                m_Listener.Start();
                // A background thread answers requests one at a time until the listener is closed.
                // GetContext then throws, which ends the loop, and IsBackground keeps the thread
                // from holding the process open.
                new Thread(() =>
                {
                    while (m_Listener.IsListening)
                    {
                        HttpListenerContext context;
                        try { context = m_Listener.GetContext(); } catch (Exception) { return; }
                        // The root element follows the version: 1.3.0 gives WMS_Capabilities, any
                        // other gives WMT_MS_Capabilities. The document has a titled parent layer
                        // with EPSG:25832 and one queryable child, roads, with EPSG:4326.
                        string root = version == "1.3.0" ? "WMS_Capabilities" : "WMT_MS_Capabilities";
                        string body = "<?xml version=\"1.0\"?><" + root + " version=\"" + version + "\"><Service><Title>Test maps</Title></Service>" +
                            "<Capability><Request><GetMap><DCPType><HTTP><Get><OnlineResource xmlns:xlink=\"http://www.w3.org/1999/xlink\" xlink:href=\"" + Url +
                            "?\"/></Get></HTTP></DCPType></GetMap></Request><Layer><Title>Base</Title><SRS>EPSG:25832</SRS>" +
                            "<Layer queryable=\"1\"><Name>roads</Name><Title>Roads</Title><SRS>EPSG:4326</SRS></Layer></Layer></Capability></" + root + ">";
                        byte[] bytes = Encoding.UTF8.GetBytes(body);
                        context.Response.ContentType = "application/vnd.ogc.wms_xml";
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        context.Response.Close();
                    }
                }) { IsBackground = true }.Start();
            }

            public void Dispose() => m_Listener.Close();
        }

        private static RetrieverDoneArgs Retrieve(string url, bool alternativeVersion)
        {
            // The downloaded document goes to a new temporary file.
            var retriever = new CapabilitiesRetriever(null)
            {
                Request = new CapabilitiesRequestBuilder(new Uri(url), alternativeVersion),
                Destination = Path.GetTempFileName()
            };
            RetrieverDoneArgs done = null;
            var ended = new ManualResetEvent(false);
            // The arguments are stored before the event is set, so they are in place when WaitOne
            // returns.
            retriever.Done += (s, e) => { done = e; ended.Set(); };
            retriever.Start();
            // Fails the test instead of hanging if Done does not fire in time.
            Assert.True(ended.WaitOne(TimeSpan.FromSeconds(30)));
            return done;
        }

        [Fact]
        public void CapabilitiesOfAMapServerGiveItsLayersAndCoordinateSystems()
        {
            using (var server = new MapServer("1.1.1"))
            {
                RetrieverDoneArgs done = Retrieve(server.Url, false);

                Assert.Equal(RetrieverDoneArgs.CompletionReason.DownloadOk, done.Reason);
                Assert.Contains("wms_xml", done.ContentType);
                var capabilities = ((Server)done.DestinationObject).Capabilities;
                Assert.Equal("Test maps", capabilities.ServiceTitle);
                WmsLayer top = capabilities.WmsLayers.Single();
                WmsLayer roads = top.WmsLayers.Single();
                Assert.Equal("roads", roads.Name);
                Assert.True(roads.Queryable);
                Assert.Equal(new[] { "EPSG:4326" }, roads.Srs);
                // Each layer keeps only the systems it lists itself. The child does not take on
                // its parent's EPSG:25832.
                Assert.Equal(new[] { "EPSG:25832" }, roads.Parent.Srs);
                // The GetMap OnlineResource in the document is Url followed by "?", so the map
                // request built from it starts with the server's address.
                Assert.StartsWith(server.Url, ((Server)done.DestinationObject).CreateMapRequest().ToString());
            }
        }

        [Fact]
        public void AServerOfTheOtherWmsVersionIsAskedAgainInIt()
        {
            using (var server = new MapServer("1.3.0"))
            {
                // Without the alternative version the 1.3.0 answer ends as IncorrectVersion. Asked
                // again with it, the retriever reads the layers, ending as Completed rather than
                // DownloadOk.
                Assert.Equal(RetrieverDoneArgs.CompletionReason.IncorrectVersion, Retrieve(server.Url, false).Reason);
                RetrieverDoneArgs done = Retrieve(server.Url, true);
                Assert.Equal(RetrieverDoneArgs.CompletionReason.Completed, done.Reason);
                Assert.Equal("roads", ((Server)done.DestinationObject).Capabilities.WmsLayers.Single().WmsLayers.Single().Name);
            }
        }

        [Fact]
        public void AnUnreachableServerEndsInAnError()
        {
            // The port is freed again before the request, so the connection is refused.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/wms";
            probe.Stop();

            RetrieverDoneArgs done = Retrieve(url, false);
            Assert.Equal(RetrieverDoneArgs.CompletionReason.Error, done.Reason);
            Assert.Null(done.DestinationObject);
            Assert.NotEmpty(done.Message);
        }
    }
}

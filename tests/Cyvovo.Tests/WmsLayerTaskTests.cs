/*
 * Tests four external map sources (WMS, WMTS, TMS and a folder of orthophotos), each through a
 * task defined on a model that OnModel makes with a 100 by 50 m area of interest. For the three
 * web sources, a MapServer on loopback plays the service. It answers its capabilities document,
 * draws a plain red 256 by 256 PNG for any map or tile request, and records each request URL so
 * the tests can read the parameters back through Query. Each test sets the task's serializer, asks
 * the TaskPerformerRegistry for the task's result, finds the model that result names, updates it
 * and checks the picture, then deletes the task in finally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.ExternalModels;
using Cyvovo.Novapoint.Extensions.EDS.TaskSerializers;
using Cyvovo.Novapoint.Extensions.EDS.Tools;
using Cyvovo.Novapoint.Terrain.Orthophoto;
using Cyvovo.Novapoint.Terrain.TMS;
using Cyvovo.Novapoint.Terrain.WMS;
using Cyvovo.Novapoint.Terrain.WMTS;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// External data sources: a map layer task on a model made here gives a model of the map service, whose picture of
    /// the model's area of interest is fetched from a small map server on this machine, and fetched again on a refresh.
    /// </summary>
    public class WmsLayerTaskTests
    {
        /// <summary>A map server on loopback: GetCapabilities (or a tile map resource) answers the document given, any other request a picture it draws.</summary>
        internal sealed class MapServer : IDisposable
        {
            /// <summary>
            /// Shared with the serving thread: closing it in Dispose makes the thread's GetContext
            /// throw, which ends the serving loop.
            /// </summary>
            private readonly HttpListener m_Listener = new HttpListener();
            /// <summary>
            /// Base address of the service, with no trailing slash; the listener prefix adds one,
            /// since HttpListener prefixes must end in '/'.
            /// </summary>
            public readonly string Url;
            /// <summary>
            /// Every request URL in arrival order, capabilities requests included; the serving
            /// thread adds to it under a lock on the list itself.
            /// </summary>
            public readonly List<Uri> Requests = new List<Uri>();

            /// <summary>
            /// The capabilities text is served verbatim as text/xml to every capability request.
            /// </summary>
            public MapServer(string capabilities)
            {
                // Binding port 0 lets the system pick a free port; the probe is released again so
                // that HttpListener can bind the same port.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/maps";
                probe.Stop();
                m_Listener.Prefixes.Add(Url + "/");
                m_Listener.Start();
                // A background thread serves one request at a time and does not keep the test
                // process alive.
                new Thread(() =>
                {
                    while (m_Listener.IsListening)
                    {
                        HttpListenerContext context;
                        // Once Dispose has closed the listener, GetContext throws, and returning
                        // ends the thread quietly.
                        try { context = m_Listener.GetContext(); } catch (Exception) { return; }
                        lock (Requests)
                            Requests.Add(context.Request.Url);
                        byte[] bytes;
                        // Query upper-cases the keys, so the parameter matches in any case; a
                        // request without it leaves request null.
                        Query(context.Request.Url.Query).TryGetValue("REQUEST", out string request);
                        // The TMS tile map resource comes without REQUEST and its tiles end in
                        // ".png", so a request without REQUEST gets the document unless it asks
                        // for a tile; WMS and WMTS ask for GetCapabilities by name.
                        if (request == "GetCapabilities" || (request == null && !context.Request.Url.AbsolutePath.EndsWith(".png")))
                        {
                            bytes = Encoding.UTF8.GetBytes(capabilities);
                            context.Response.ContentType = "text/xml";
                        }
                        else
                            using (var picture = new Bitmap(256, 256))
                            using (Graphics graphics = Graphics.FromImage(picture))
                            using (var stream = new MemoryStream())
                            {
                                // Every map and tile is plain red, so any pixel of a stitched
                                // picture shows whether the picture was built from this server's
                                // answers.
                                graphics.Clear(Color.Red);
                                picture.Save(stream, ImageFormat.Png);
                                bytes = stream.ToArray();
                            }
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        // Closing the response sends it and ends the exchange, so the client stops
                        // waiting.
                        context.Response.Close();
                    }
                }) { IsBackground = true }.Start();
            }

            public void Dispose() => m_Listener.Close();
        }

        /// <summary>The parameters of a request (not by System.Web, which under Mono takes the test's appSettings away).</summary>
        private static Dictionary<string, string> Query(string query)
        {
            // Example: "?REQUEST=GetMap&BBOX=1000,2000,1100,2050" gives REQUEST → "GetMap" and
            // BBOX → "1000,2000,1100,2050"; keys are unescaped and upper-cased, values only
            // unescaped. A part without exactly one '=' is dropped, an empty query gives an empty
            // dictionary, and a key given twice makes ToDictionary throw.
            return query.TrimStart('?').Split('&').Select(p => p.Split('=')).Where(p => p.Length == 2).ToDictionary(p => Uri.UnescapeDataString(p[0]).ToUpperInvariant(), p => Uri.UnescapeDataString(p[1]));
        }

        /// <summary>Runs the check on a model made here with an area of interest from (1000, 2000) to (1100, 2050).</summary>
        private static void OnModel(Action<ApplicationBase, QuadriModel> check)
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out _);
            // A folder unique to each run holds the type registry and the model file, and it is
            // removed with all its contents afterwards.
            string folder = Path.Combine(Path.GetTempPath(), "WmsLayerTaskTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string registryFile = Path.Combine(folder, "Roads.xml");
            // A minimal type registry with a single feature type, which is all
            // QuadriModel.CreateNew needs here to build a project.
            File.WriteAllText(registryFile, "<TypeRegistry id=\"7\" name=\"Roads\" standard=\"Test\" owner=\"Qg4\" producer=\"WmsLayerTaskTests\"><FeatureType id=\"1\" name=\"Road\" /></TypeRegistry>");
            try
            {
                // The usings unwind in reverse order, so the model is disposed before the
                // configuration scope.
                using (RibbonConfigurationTests.TestApplication.ConfigureModel(application))
                using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(folder, "Roads" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local))
                {
                    // Corners run counter-clockwise from (1000, 2000): 100 m east to west and 50 m
                    // north to south, the extent the map tests expect in BBOX and in the picture
                    // sizes.
                    model.Information.AreaOfInterest = new Polygon2D(new[] { new Point2D(1000, 2000), new Point2D(1100, 2000), new Point2D(1100, 2050), new Point2D(1000, 2050) });
                    check(application, model);
                }
            }
            finally
            {
                // This runs after both usings have disposed the model, so its file is closed
                // before the folder is deleted.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AWmsTaskGivesTheMapOfTheAreaOfInterestAndARefreshFetchesItAgain()
        {
            // WMS 1.1.1 capabilities with one named layer, "roads", inside the group "Base", which
            // has no Name of its own.
            using (var server = new MapServer("<?xml version=\"1.0\"?><WMT_MS_Capabilities version=\"1.1.1\"><Capability><Layer><Title>Base</Title>" +
                "<SRS>EPSG:25832</SRS><Layer><Name>roads</Name><Title>Roads</Title></Layer></Layer></Capability></WMT_MS_Capabilities>"))
                OnModel((application, model) =>
                {
                    new WmsTool();
                    var serializer = new WmsTaskSerializer();
                    // The serializer is initialized from the new task before any of its settings
                    // are assigned; every test here keeps this order.
                    QuadriTaskDefinition task = model.TaskTree.Root.CreateTaskDefinition(serializer.Definition, "Map");
                    serializer.Initialize(task);
                    serializer.WmsUrl = server.Url;
                    serializer.WmsLayers = "roads";
                    serializer.Crs = "EPSG:25832";
                    serializer.TargetFeatures = new QuadriSelection(model.ModelId);

                    // The tool made for the configuration answers the task's result: the query of the map model.
                    var registry = (TaskPerformerRegistry)ServiceManager.Instance.GetService(typeof(TaskPerformerRegistry));
                    // The provider is found by the serializer's TAG, and the result is cast to
                    // TerrainModelQuery, whose ModelId names the map model in the data manager.
                    var result = (TerrainModelQuery)registry.FindTaskResultProvider(WmsTaskSerializer.TAG).GetTaskResult(task);
                    WmsModel wms = ApplicationBase.DataManager.Models.OfType<WmsModel>().Single(m => m.ModelId == result.ModelId);
                    try
                    {
                        // GetLeftPart(UriPartial.Path) drops the query string, so layer 0's
                        // requests must go to exactly the configured URL.
                        Assert.Equal(server.Url, wms.GetLayer(0).GetLeftPart(UriPartial.Path));
                        wms.UpdateModel();
                        // CreateDefaultQueries(true) must give exactly one query; its background
                        // image is the file the fetched map was saved to.
                        string picture = wms.CreateDefaultQueries(true).Cast<TerrainModelQuery>().Single().BackgroundImageFullName;
                        using (var image = new Bitmap(picture))
                            Assert.Equal(Color.Red.ToArgb(), image.GetPixel(1, 1).ToArgb());

                        // After UpdateModel, the last request is the map itself, and its
                        // parameters are read back through Query.
                        var query = Query(server.Requests.Last().Query);
                        Assert.Equal("GetMap", query["REQUEST"]);
                        Assert.Equal("roads", query["LAYERS"]);
                        Assert.Equal("EPSG:25832", query["SRS"]);
                        // BBOX is minx, miny, maxx, maxy of the area of interest: (1000, 2000) to
                        // (1100, 2050).
                        Assert.Equal(new[] { 1000.0, 2000.0, 1100.0, 2050.0 }, query["BBOX"].Split(',').Select(double.Parse));

                        // The same task gives the same model; a refresh asks the server again.
                        Assert.Equal(result.ModelId, ((TerrainModelQuery)registry.FindTaskResultProvider(WmsTaskSerializer.TAG).GetTaskResult(task)).ModelId);
                        // Count taken before the refresh; exactly one more request afterwards
                        // shows that the refresh fetched the map again, once.
                        int asked = server.Requests.Count;
                        wms.RefreshCacheDiskData();
                        Assert.Equal(asked + 1, server.Requests.Count);
                        // The picture file is still in place after the refresh.
                        Assert.True(File.Exists(picture));
                    }
                    finally
                    {
                        // In finally, so the task and its model are removed even when an assertion
                        // above fails.
                        task.Delete();
                    }
                    // Deleting the task also removed its map model from the data manager.
                    Assert.DoesNotContain(wms, ApplicationBase.DataManager.Models);
                });
        }

        [Fact]
        public void AWmtsTaskLaysTheTilesOfTheNearestZoomLevelTogetherIntoTheMapOfTheArea()
        {
            // One tile matrix: {0} is its identifier and {1} its scale denominator; both levels
            // share the top-left corner (0, 3000), 256-pixel tiles and a grid of 1000 by 1000
            // tiles.
            string matrix = "<TileMatrix><ows:Identifier>{0}</ows:Identifier><ScaleDenominator>{1}</ScaleDenominator><TopLeftCorner>0 3000</TopLeftCorner>" +
                "<TileWidth>256</TileWidth><TileHeight>256</TileHeight><MatrixWidth>1000</MatrixWidth><MatrixHeight>1000</MatrixHeight></TileMatrix>";
            // WMTS 1.0.0 capabilities: layer "roads" with the default style and PNG tiles, linked
            // to the matrix set "utm" that holds "coarse" and "fine".
            using (var server = new MapServer("<?xml version=\"1.0\"?><Capabilities xmlns=\"http://www.opengis.net/wmts/1.0\" xmlns:ows=\"http://www.opengis.net/ows/1.1\" version=\"1.0.0\"><Contents>" +
                "<Layer><ows:Title>Roads</ows:Title><ows:Identifier>roads</ows:Identifier><Style isDefault=\"true\"><ows:Identifier>default</ows:Identifier></Style>" +
                "<Format>image/png</Format><TileMatrixSetLink><TileMatrixSet>utm</TileMatrixSet></TileMatrixSetLink></Layer>" +
                "<TileMatrixSet><ows:Identifier>utm</ows:Identifier><ows:SupportedCRS>EPSG:25832</ows:SupportedCRS>" +
                string.Format(matrix, "coarse", "3571.42857142857") + string.Format(matrix, "fine", "357.142857142857") + "</TileMatrixSet></Contents></Capabilities>"))
                OnModel((application, model) =>
                {
                    new WmtsTool();
                    var serializer = new WmtsTaskSerializer();
                    QuadriTaskDefinition task = model.TaskTree.Root.CreateTaskDefinition(serializer.Definition, "Tiles");
                    serializer.Initialize(task);
                    serializer.WmtsUrl = server.Url;
                    serializer.Layer = "roads";
                    serializer.Style = "default";
                    serializer.Format = "image/png";
                    serializer.Crs = "EPSG:25832";
                    serializer.TargetFeatures = new QuadriSelection(model.ModelId);

                    var registry = (TaskPerformerRegistry)ServiceManager.Instance.GetService(typeof(TaskPerformerRegistry));
                    var result = (TerrainModelQuery)registry.FindTaskResultProvider(WmtsTaskSerializer.TAG).GetTaskResult(task);
                    WmtsModel wmts = ApplicationBase.DataManager.Models.OfType<WmtsModel>().Single(m => m.ModelId == result.ModelId);
                    try
                    {
                        wmts.UpdateModel();

                        // A pixel of 0.1 m is nearest 100 m over the picture; tiles of 25.6 m from (0, 3000): columns 39 to 42, rows 37 to 39.
                        var tiles = server.Requests.Select(r => Query(r.Query)).Where(q => q["REQUEST"] == "GetTile").ToList();
                        // With the standard WMTS pixel of 0.28 mm, 357.142857… gives 0.1 m a pixel
                        // ("fine") and 3571.42857… gives 1 m ("coarse"). A tile spans 256 × 0.1 =
                        // 25.6 m: 1000 / 25.6 = 39.06 and 1100 / 25.6 = 42.97 give columns 39 to
                        // 42. Rows count down from 3000: 950 / 25.6 = 37.1 and 1000 / 25.6 = 39.06
                        // give rows 37 to 39, so 4 × 3 = 12 tiles.
                        Assert.Equal(12, tiles.Count);
                        Assert.All(tiles, q => Assert.Equal("fine", q["TILEMATRIX"]));
                        Assert.All(tiles, q => Assert.Equal("utm", q["TILEMATRIXSET"]));
                        Assert.Equal(new[] { 39, 40, 41, 42 }, tiles.Select(q => int.Parse(q["TILECOL"])).Distinct().OrderBy(c => c));
                        Assert.Equal(new[] { 37, 38, 39 }, tiles.Select(q => int.Parse(q["TILEROW"])).Distinct().OrderBy(r => r));
                        using (var image = new Bitmap(wmts.CreateDefaultQueries(true).Cast<TerrainModelQuery>().Single().BackgroundImageFullName))
                        {
                            // The 100 by 50 m area at 0.1 m a pixel gives 1000 by 500 pixels.
                            Assert.Equal(new Size(1000, 500), image.Size);
                            // The bottom-right pixel is red as well, so the stitched tiles reach
                            // the far corner of the picture.
                            Assert.Equal(Color.Red.ToArgb(), image.GetPixel(999, 499).ToArgb());
                        }
                    }
                    finally
                    {
                        task.Delete();
                    }
                });
        }
            [Fact]
        public void ATmsTaskLaysTheTilesOfTheNearestTileSetOfItsMapTogether()
        {
            // A TMS tile map with origin (0, 0) and two tile sets: order 0 at 1 unit a pixel and
            // order 1 at 0.1 units a pixel.
            using (var server = new MapServer("<TileMap version=\"1.0.0\"><SRS>EPSG:25832</SRS><Origin x=\"0\" y=\"0\" />" +
                "<TileFormat width=\"256\" height=\"256\" mime-type=\"image/png\" extension=\"png\" /><TileSets profile=\"none\">" +
                "<TileSet units-per-pixel=\"1\" order=\"0\" /><TileSet units-per-pixel=\"0.1\" order=\"1\" /></TileSets></TileMap>"))
                OnModel((application, model) =>
                {
                    new TmsTool();
                    var serializer = new TmsTaskSerializer();
                    QuadriTaskDefinition task = model.TaskTree.Root.CreateTaskDefinition(serializer.Definition, "Tiles");
                    serializer.Initialize(task);
                    serializer.TmsUrl = server.Url;
                    // The map number is the first part of each tile path after the service base.
                    serializer.TmsMap = 7;
                    serializer.TargetFeatures = new QuadriSelection(model.ModelId);

                    var registry = (TaskPerformerRegistry)ServiceManager.Instance.GetService(typeof(TaskPerformerRegistry));
                    var result = (TerrainModelQuery)registry.FindTaskResultProvider(TmsTaskSerializer.TAG).GetTaskResult(task);
                    TmsModel tms = ApplicationBase.DataManager.Models.OfType<TmsModel>().Single(m => m.ModelId == result.ModelId);
                    try
                    {
                        tms.UpdateModel();

                        // Tiles of 25.6 m from (0, 0), rows counted up: columns 39 to 42, rows 78 to 80 of map 7's finer set.
                        var tiles = server.Requests.Select(r => r.AbsolutePath).Where(p => p.EndsWith(".png")).ToList();
                        // Rows count up from y 0: 2000 / 25.6 = 78.1 and 2050 / 25.6 = 80.1 give
                        // rows 78 to 80, and columns 39 to 42 come from x as for WMTS, so 4 × 3 =
                        // 12 tiles.
                        Assert.Equal(12, tiles.Count);
                        // Tile paths read /maps/{map}/{tile set order}/{column}/{row}.png, so all
                        // of these come from the 0.1 set.
                        Assert.All(tiles, p => Assert.StartsWith("/maps/7/1/", p));
                        // The first column with the first row and the last column with the last
                        // row: both corners of the range were asked for.
                        Assert.Contains("/maps/7/1/39/78.png", tiles);
                        Assert.Contains("/maps/7/1/42/80.png", tiles);
                        using (var image = new Bitmap(tms.CreateDefaultQueries(true).Cast<TerrainModelQuery>().Single().BackgroundImageFullName))
                        {
                            Assert.Equal(new Size(1000, 500), image.Size);
                            // The top-left pixel is red, so the tiles cover the picture's opposite
                            // corner too.
                            Assert.Equal(Color.Red.ToArgb(), image.GetPixel(0, 0).ToArgb());
                        }
                    }
                    finally
                    {
                        task.Delete();
                    }
                });
        }

        [Fact]
        public void AnOrthophotoTaskPlacesThePicturesOfItsFolderByTheirWorldFiles()
        {
            OnModel((application, model) =>
            {
                // A folder of its own for the pictures, deleted in the outer finally even when the
                // task or a check fails.
                string folder = Path.Combine(Path.GetTempPath(), "Orthophotos_" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                try
                {
                    // A picture of 100 by 50 pixels of 1 m whose upper left pixel is centred at (1000.5, 2049.5); one with no world file.
                    foreach (string name in new[] { "photo.png", "unplaced.png" })
                        using (var picture = new Bitmap(100, 50))
                        using (Graphics graphics = Graphics.FromImage(picture))
                        {
                            graphics.Clear(name == "photo.png" ? Color.Blue : Color.Green);
                            picture.Save(Path.Combine(folder, name), ImageFormat.Png);
                        }
                    // World-file lines in order: pixel width 1, two rotation terms of 0, pixel
                    // height −1 (rows go down), then the centre of the upper-left pixel. The
                    // picture's edge is thus at (1000, 2050), and 100 by 50 pixels reach (1100,
                    // 2000), exactly the area of interest.
                    File.WriteAllLines(Path.Combine(folder, "photo.pgw"), new[] { "1", "0", "0", "-1", "1000.5", "2049.5" });

                    new OrthophotoTool();
                    var serializer = new OrthophotoTaskSerializer();
                    QuadriTaskDefinition task = model.TaskTree.Root.CreateTaskDefinition(serializer.Definition, "Photos");
                    serializer.Initialize(task);
                    // The folder is given, not the files; the task finds the pictures inside it.
                    serializer.OrthophotoPaths = new List<string> { folder };
                    serializer.TargetFeatures = new QuadriSelection(model.ModelId);

                    var registry = (TaskPerformerRegistry)ServiceManager.Instance.GetService(typeof(TaskPerformerRegistry));
                    var result = (TerrainModelQuery)registry.FindTaskResultProvider(OrthophotoTaskSerializer.TAG).GetTaskResult(task);
                    OrthophotoModel photos = ApplicationBase.DataManager.Models.OfType<OrthophotoModel>().Single(m => m.ModelId == result.ModelId);
                    try
                    {
                        photos.UpdateModel();
                        using (var image = new Bitmap(photos.CreateDefaultQueries(true).Cast<TerrainModelQuery>().Single().BackgroundImageFullName))
                        {
                            // The check expects 1024 by 512 pixels for the 100 by 50 m area.
                            Assert.Equal(new Size(1024, 512), image.Size);
                            // The centre pixel comes from photo.png, placed by its world file over
                            // the whole area.
                            Assert.Equal(Color.Blue.ToArgb(), image.GetPixel(512, 256).ToArgb());
                        }
                    }
                    finally
                    {
                        task.Delete();
                    }
                }
                finally
                {
                    // Runs after the task is deleted in the inner finally, so the pictures are
                    // removed last.
                    Directory.Delete(folder, true);
                }
            });
        }
    }
}

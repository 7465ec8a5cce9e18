using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Xml;
using Cyvovo.Beldalio.Extensions.BrimetoConnect;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.EDS.Controls;
using Cyvovo.Novapoint.Extensions.EDS.TaskSerializers;
using Cyvovo.Novapoint.Extensions.EDS.Tools;
using Cyvovo.Novapoint.Tools;
using Divelements.SandGrid;
using QuadriBIMClientAPI.Server;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The External Data chunk's tools, used through their buttons and option panels in the shipped ribbon: a WMS
    /// or WMTS layer task of the map server typed in, its layer chosen (in the WMS layer selection, the WMTS layer list)
    /// and its coordinate system from those the server offers, made by the finish chunk's Finish, whose map of the area
    /// of interest is fetched.
    /// </summary>
    public class ExternalDataToolsTests
    {
        /// <summary>
        /// Runs the check on a model with an area of interest, the shipped ribbon read, the tool of the button of the
        /// action id started, with the items of the External Data chunk (each read of the configuration registers its
        /// panels again: those of the last read are used).
        /// </summary>
        private static void WithTool(string toolActionId, Action<List<UiRibbonChunkItem>> check)
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            Assert.True(RibbonConfigurationTests.TestApplication.LoadViewerConfiguration(application));
            UiRibbonChunk chunk = application.UI.RibbonManager.FindRibbon("QuadriViewerRibbon").FindRibbonTab("TasksTab")
                .RibbonChunks.Last(c => c.ID == "TasksExternalDataChunk");
            RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Roads", "<FeatureType id=\"1\" name=\"Road\" />", (model, folder) =>
            {
                model.Information.AreaOfInterest = new Polygon2D(new[] { new Point2D(1000, 2000), new Point2D(1100, 2000), new Point2D(1100, 2050), new Point2D(1000, 2050) });
                application.ActionManager.Find(toolActionId).Execute();
                var items = chunk.RibbonChunkItems.Where(item => item.Visible).SelectMany(item => new[] { item }.Concat(item.RibbonChunkItems).Concat(item.RibbonChunkItems.SelectMany(i => i.RibbonChunkItems))).ToList();
                try
                {
                    check(items);
                }
                finally
                {
                    // the layer task's model goes with the model holding the task, as the model set is cleared
                    application.ToolManager.CancelActiveTool();
                }
            });
        }

        [Fact]
        public void AWmsLayerTaskIsMadeFromTheServerLayerAndCoordinateSystemChosenInItsPanels()
        {
            using (var server = new WmsLayerTaskTests.MapServer("<?xml version=\"1.0\"?><WMT_MS_Capabilities version=\"1.1.1\"><Capability><Layer><Title>Base</Title>" +
                "<SRS>EPSG:25832</SRS><Layer><Name>roads</Name><Title>Roads</Title></Layer></Layer></Capability></WMT_MS_Capabilities>"))
                WithTool("Cyvovo.Novapoint.Extensions.EDS.Tools.WmsTool", items =>
                {
                    items.OfType<UiRibbonComboBox>().Last(box => box.Caption == "WMS URL").Text = server.Url;
                    ServerExplorerTests.ServerExplorerJob.Answering<WmsLayerSelectionForm>(form =>
                    {
                        var layers = (SandGrid)form.Controls.Find("sandGridLayers", true).Single();
                        // the form asks the server for its layers in the background
                        for (int wait = 0; wait < 100 && layers.Rows.Count == 0; wait++)
                        {
                            Application.DoEvents();
                            System.Threading.Thread.Sleep(50);
                        }
                        layers.Rows.Cast<GridRow>().SelectMany(row => row.NestedRows.Cast<GridRow>()).Single(row => row.Cells.Cast<GridCell>().Any(cell => cell.Text == "roads")).Checked = true;
                        ((Button)form.Controls.Find("buttonOK", true).Single()).PerformClick();
                    }, () => items.OfType<UiRibbonButton>().Last(button => button.Text == "Layers").PerformClick());
                    UiRibbonComboBox crs = items.OfType<UiRibbonComboBox>().Last(box => box.Caption == "Coordinate system");
                    crs.SelectedItem = crs.RibbonChunkItems.Single(item => "EPSG:25832".Equals(item.Tag));
                    UiRibbonToolManager.FinishComprehensiveAction.Execute();

                    QuadriTaskDefinition task = ((QuadriModel)ApplicationBase.DataManager.ActiveModel).TaskTree.Root.SubTaskTypes.OfType<QuadriTaskDefinition>().Single();
                    var serializer = new WmsTaskSerializer();
                    serializer.Initialize(task);
                    Assert.Equal(new[] { "roads", "EPSG:25832" }, new[] { serializer.WmsLayers, serializer.Crs });
                    Assert.Contains(server.Requests.ToList(), request => request.Query.Contains("REQUEST=GetMap") && request.Query.Contains("LAYERS=roads"));
                });
        }
        [Fact]
        public void AWmtsLayerTaskIsMadeFromTheServerLayerAndCoordinateSystemChosenInItsPanels()
        {
            string matrix = "<TileMatrix><ows:Identifier>{0}</ows:Identifier><ScaleDenominator>{1}</ScaleDenominator><TopLeftCorner>0 3000</TopLeftCorner>" +
                "<TileWidth>256</TileWidth><TileHeight>256</TileHeight><MatrixWidth>1000</MatrixWidth><MatrixHeight>1000</MatrixHeight></TileMatrix>";
            using (var server = new WmsLayerTaskTests.MapServer("<?xml version=\"1.0\"?><Capabilities xmlns=\"http://www.opengis.net/wmts/1.0\" xmlns:ows=\"http://www.opengis.net/ows/1.1\" version=\"1.0.0\"><Contents>" +
                "<Layer><ows:Title>Roads</ows:Title><ows:Identifier>roads</ows:Identifier><Style isDefault=\"true\"><ows:Identifier>default</ows:Identifier></Style>" +
                "<Format>image/png</Format><TileMatrixSetLink><TileMatrixSet>utm</TileMatrixSet></TileMatrixSetLink></Layer>" +
                "<TileMatrixSet><ows:Identifier>utm</ows:Identifier><ows:SupportedCRS>EPSG:25832</ows:SupportedCRS>" +
                string.Format(matrix, "fine", "357.142857142857") + "</TileMatrixSet></Contents></Capabilities>"))
                WithTool("Cyvovo.Novapoint.Extensions.EDS.Tools.WmtsTool", items =>
                {
                    // the address typed is read once typing pauses
                    items.OfType<UiRibbonComboBox>().Last(box => box.Caption == "WMTS URL").Text = server.Url;
                    UiRibbonComboBox layer = items.OfType<UiRibbonComboBox>().Last(box => box.Caption == "Layer");
                    for (int wait = 0; wait < 60 && !layer.RibbonChunkItems.Any(item => "roads".Equals(item.Tag)); wait++)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(50);
                    }
                    layer.SelectedItem = layer.RibbonChunkItems.Single(item => "roads".Equals(item.Tag));
                    UiRibbonComboBox crs = items.OfType<UiRibbonComboBox>().Last(box => box.Caption == "Coordinate system");
                    crs.SelectedItem = crs.RibbonChunkItems.Single(item => "EPSG:25832".Equals(item.Tag));
                    UiRibbonToolManager.FinishComprehensiveAction.Execute();

                    QuadriTaskDefinition task = ((QuadriModel)ApplicationBase.DataManager.ActiveModel).TaskTree.Root.SubTaskTypes.OfType<QuadriTaskDefinition>().Single();
                    var serializer = new WmtsTaskSerializer();
                    serializer.Initialize(task);
                    Assert.Equal(new[] { "roads", "default", "image/png", "EPSG:25832" }, new[] { serializer.Layer, serializer.Style, serializer.Format, serializer.Crs });
                });
        }

        /// <summary>
        /// The model server preview's panel takes the address of a project typed in; Finish logs on to its server (the
        /// user's name and password asked) and downloads the project's objects into a model of the task's own.
        /// </summary>
        [Fact]
        public void AModelServerPreviewTaskDownloadsTheObjectsOfTheProjectWhoseAddressIsTyped()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using (var server = new QuadriServer(port, "qmm"))
                WithTool("Cyvovo.Novapoint.Extensions.EDS.Tools.QuadriDcmPreviewTool", items =>
                {
                    var model = (QuadriModel)ApplicationBase.DataManager.ActiveModel;
                    model.Project.GetEmptyFeatureSet().CreateNewFeature(1);
                    model.Save();
                    server.AddSchema("Road", "Road model", 25832, "");
                    int project = server.AddProject("Road", "Ring road", "");
                    server.SetProjectObjects(project, File.ReadAllText(Path.ChangeExtension(model.FileName, QuadriModel.GddFileExtension)));
                    server.Start();

                    items.OfType<UiRibbonComboBox>().Last(box => box.Caption == "URL").Text = "http://127.0.0.1:" + port + "/qmm/?schema=Road&project=" + project;
                    ServerExplorerTests.ServerExplorerJob.Answering<NovapointLoginForm>(form => ServerExplorerTests.ServerExplorerJob.LogOnAs(form, "surveyor"),
                        () => UiRibbonToolManager.FinishComprehensiveAction.Execute());

                    var serializer = new QuadriDcmPreviewTaskSerializer();
                    serializer.Initialize(model.TaskTree.Root.SubTaskTypes.OfType<QuadriTaskDefinition>().Single().LastExecution);
                    // the preview's model database, opened with the server's feature catalogue installed here, as a machine
                    // working with the server has it
                    QuadriModel.InstallTypeRegistry(Path.Combine(Path.GetDirectoryName(model.FileName), "Roads.xml"), "Qg4", "Cyvovo.Tests", false, false);
                    try
                    {
                        using (QuadriModel preview = QuadriModel.CreateFromExistingGDD(QuadriDcmPreviewToolOptions.CreateFromSerializer(serializer, model).CacheFileName))
                            Assert.Equal(1, preview.Project.GetCompleteFeatureSet().Count);
                    }
                    finally
                    {
                        QuadriModel.UninstallTypeRegistry(7, "Qg4", "Cyvovo.Tests");
                    }
                });
        }

        /// <summary>A model with neither an area of interest nor objects gives the preview no area to download: Finish is refused.</summary>
        [Fact]
        public void AModelServerPreviewOfAModelWithNoAreaIsRefused()
        {
            WithTool("Cyvovo.Novapoint.Extensions.EDS.Tools.QuadriDcmPreviewTool", items =>
            {
                var model = (QuadriModel)ApplicationBase.DataManager.ActiveModel;
                model.Information.AreaOfInterest = null;
                items.OfType<UiRibbonComboBox>().Last(box => box.Caption == "URL").Text = "http://127.0.0.1:1/qmm/?schema=Road&project=1";
                UiRibbonToolManager.FinishComprehensiveAction.Execute();
                Assert.Empty(model.TaskTree.Root.SubTaskTypes);
            });
        }

        /// <summary>
        /// With the Brimeto Connect client registered, as the viewer's start does, the reference model's panel offers Select
        /// files: the file chosen in the open dialog (its coordinates taken as the model's) is read on Finish into a
        /// reference model, its task added.
        /// </summary>
        [Fact]
        public void AReferenceModelTaskIsMadeFromTheFileSelectedInItsPanel()
        {
            RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            ImportExportProcessTests.ShippedAdapters();
            var client = new BrimetoConnectServiceClient(new BrimetoIdentityAuthenticationService(), new BrimetoDataService(new Uri("http://localhost:8095/connect/api/")));
            ApplicationBase.DataManager.ConnectionServiceClients.Add(client);
            try
            {
                WithTool("Cyvovo.Novapoint.Extensions.EDS.Tools.ReferenceModelTool", items =>
                {
                    var model = (QuadriModel)ApplicationBase.DataManager.ActiveModel;
                    // the shipped catalogue of the file's format installed, as the viewer does at its start
                    QuadriModel.InstallTypeRegistry(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration", "Default", "FeatureCatalogs", "KOF.xml"), "Qg4", "Novapoint", false, false);
                    string file = Path.Combine(Path.GetDirectoryName(model.FileName), "Survey.kof");
                    File.WriteAllLines(file, new[] { "-05 PPPPPPPPPP KKKKKKKK XXXXXXXX.XXX YYYYYYY.YYY ZZZZ.ZZZ", " 05 P1         2000     6649000.125  599000.250   12.500" });
                    // The open dialog: the file's type and name chosen, Open clicked; the coordinate system check after it confirmed.
                    string shown = null;
                    ServerExplorerTests.ServerExplorerJob.Answering<NewCrsValidationForm>(crs => ((Button)crs.Controls.Find("m_OkButton", true).Single()).PerformClick(),
                        () => shown = ViewerJob.AnsweringFileDialog(file, "Open", () => items.OfType<UiRibbonButton>().Last(button => button.Text.StartsWith("Select files")).PerformClick(), "KOF"));
                    Assert.Null(shown);
                    UiRibbonToolManager.FinishComprehensiveAction.Execute();

                    QuadriTaskDefinition task = model.TaskTree.Root.SubTaskTypes.OfType<QuadriTaskDefinition>().Single();
                    Assert.Equal(new[] { "ReferenceModel", "Reference_Model_Survey" }, new[] { task.TaskTypeTag, task.Name });
                });
            }
            finally
            {
                ApplicationBase.DataManager.ConnectionServiceClients.Remove(client);
            }
        }
    }
}

using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.EDS.Controls;
using Cyvovo.Novapoint.Extensions.EDS.TaskSerializers;
using Divelements.SandGrid;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The External Data chunk's tools, used through their buttons and option panels in the shipped ribbon: a WMS
    /// layer task of the map server typed in, its layer chosen in the layer selection and its coordinate system from
    /// those the server offers, made by the finish chunk's Finish, whose map of the area of interest is fetched.
    /// </summary>
    public class ExternalDataToolsTests
    {
        [Fact]
        public void AWmsLayerTaskIsMadeFromTheServerLayerAndCoordinateSystemChosenInItsPanels()
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            Assert.True(RibbonConfigurationTests.TestApplication.LoadViewerConfiguration(application));
            // (each read of the configuration registers its panels again: those of the last read are used)
            UiRibbonChunk chunk = application.UI.RibbonManager.FindRibbon("QuadriViewerRibbon").FindRibbonTab("TasksTab")
                .RibbonChunks.Last(c => c.ID == "TasksExternalDataChunk");
            using (var server = new WmsLayerTaskTests.MapServer("<?xml version=\"1.0\"?><WMT_MS_Capabilities version=\"1.1.1\"><Capability><Layer><Title>Base</Title>" +
                "<SRS>EPSG:25832</SRS><Layer><Name>roads</Name><Title>Roads</Title></Layer></Layer></Capability></WMT_MS_Capabilities>"))
                RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Roads", "<FeatureType id=\"1\" name=\"Road\" />", (model, folder) =>
                {
                    model.Information.AreaOfInterest = new Polygon2D(new[] { new Point2D(1000, 2000), new Point2D(1100, 2000), new Point2D(1100, 2050), new Point2D(1000, 2050) });
                    application.ActionManager.Find("Cyvovo.Novapoint.Extensions.EDS.Tools.WmsTool").Execute();
                    var items = chunk.RibbonChunkItems.SelectMany(item => new[] { item }.Concat(item.RibbonChunkItems).Concat(item.RibbonChunkItems.SelectMany(i => i.RibbonChunkItems))).ToList();
                    items.OfType<UiRibbonComboBox>().Last(box => box.Caption == "WMS URL" && box.Visible).Text = server.Url;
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
                    }, () => items.OfType<UiRibbonButton>().Last(button => button.Text == "Layers" && button.Visible).PerformClick());
                    UiRibbonComboBox crs = items.OfType<UiRibbonComboBox>().Last(box => box.Caption == "Coordinate system" && box.Visible);
                    crs.SelectedItem = crs.RibbonChunkItems.Single(item => "EPSG:25832".Equals(item.Tag));
                    UiRibbonToolManager.FinishComprehensiveAction.Execute();

                    QuadriTaskDefinition task = model.TaskTree.Root.SubTaskTypes.OfType<QuadriTaskDefinition>().Single();
                    try
                    {
                        var serializer = new WmsTaskSerializer();
                        serializer.Initialize(task);
                        Assert.Equal(new[] { "roads", "EPSG:25832" }, new[] { serializer.WmsLayers, serializer.Crs });
                        Assert.Contains(server.Requests.ToList(), request => request.Query.Contains("REQUEST=GetMap") && request.Query.Contains("LAYERS=roads"));
                    }
                    finally
                    {
                        task.Delete();
                    }
                });
        }
    }
}

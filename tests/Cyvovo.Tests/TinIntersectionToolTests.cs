using System;
using System.IO;
using System.Linq;
using System.Xml;
using Cyvovo.Beldalio.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO.TaskSerializers;
using Cyvovo.Novapoint.Core.UI;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The Design chunk's TIN Intersection button in the viewer: on Finish its task is made and the region where the
    /// top surface chosen lies above the bottom one is written as the shipped default catalogue's proxy solid.
    /// </summary>
    public class TinIntersectionToolTests
    {
        /// <summary>
        /// Once the viewer's main window is shown: makes a model of the shipped catalogue's proxy solid and two flat
        /// surfaces, chooses them as top and bottom surfaces in the tool's features selectors and finishes; notes the
        /// model's tasks and the types of its features.
        /// </summary>
        public class TinIntersectionJob : ViewerJob
        {
            /// <summary>Chooses the features of the type in the query dialog of the tab's first or last features selector.</summary>
            private static void ChooseType(UiRibbonTab tasks, string featureType, bool first)
            {
                ExportSelectionTests.ChooseFeatures(tasks, dialog =>
                {
                    ImportExportProcessTests.Controls(dialog).OfType<FeatureQueryControl>().Single().ActivePage = QueryControlBase.TabPages.FeatureTypes;
                    var grid = ImportExportProcessTests.Controls(dialog).OfType<Divelements.SandGrid.SandGrid>().Single(g => g.Name == "gridSelection");
                    grid.Rows.Cast<Divelements.SandGrid.GridRow>().Single(r => (r.GetType().GetProperty("FeatureType")?.GetValue(r) as QuadriFeatureTypeItem)?.Name == featureType).Checked = true;
                }, first);
            }

            protected override void Run()
            {
                Directory.CreateDirectory(Folder);
                var catalogue = new XmlDocument();
                catalogue.Load(ShippedCatalogue("Default"));
                string registryFile = Path.Combine(Folder, "Terrain.xml");
                File.WriteAllText(registryFile, "<TypeRegistry id=\"7\" name=\"Terrain\" standard=\"Test\" owner=\"Qg4\" producer=\"TinIntersectionToolTests\">" +
                    catalogue.GetElementsByTagName("FeatureType").OfType<XmlElement>().Single(type => type.GetAttribute("id") == "1111001").OuterXml +
                    "<FeatureType id=\"1\" name=\"Design\"><AttributeType id=\"101\" name=\"Surface\" spatialType=\"5\" /></FeatureType>" +
                    "<FeatureType id=\"2\" name=\"Terrain\"><AttributeType id=\"201\" name=\"Surface\" spatialType=\"5\" /></FeatureType></TypeRegistry>");
                OnModel(registryFile, "Terrain", model =>
                {
                    foreach (var surface in new[] { Tuple.Create(1, 12.0), Tuple.Create(2, 10.0) })
                    {
                        QuadriFeatureItem feature = model.Project.GetEmptyFeatureSet().CreateNewFeature(surface.Item1);
                        var polygon = new Polygon3D();
                        double z = surface.Item2;
                        polygon.AddRange(new[] { new Point3D(0, 0, z), new Point3D(10, 0, z), new Point3D(10, 10, z), new Point3D(0, 10, z), new Point3D(0, 0, z) });
                        new ApplyPolygonGeometryCommand(feature, feature.FeatureType.SpatialAttributeTypes[0], polygon).Execute();
                    }
                    UiRibbonTab tasks = ApplicationBase.Instance.UI.RibbonManager.FindRibbon("QuadriViewerRibbon").FindRibbonTab("TasksTab");
                    FinishChunkTests.Run(tasks, "TasksTinIntersectionButton");
                    ChooseType(tasks, "Design", first: true);
                    ChooseType(tasks, "Terrain", first: false);
                    FinishChunkTests.Click(tasks, "FinishRibbonButton");

                    QuadriFeatureSet features = model.Project.GetCompleteFeatureSet();
                    Result = model.TaskTree.GetAllTaskDefinitions().Select(t => t.TaskTypeTag)
                        .Concat(Enumerable.Range(0, features.Count).Select(i => features.GetItem(i).FeatureType.Name)).ToArray();
                });
            }
        }

        [Fact]
        public void TheTinIntersectionButtonsToolWritesTheRegionWhereTheTopSurfaceLiesAboveTheBottomOneAsAProxySolid()
        {
            using (var viewer = new ViewerDomain())
            {
                var job = viewer.Create<TinIntersectionJob>();
                job.RunWhenShown();
                viewer.Run();

                Assert.True(job.Error == null, job.Error);
                Assert.Equal(new[] { new TinIntersectionTaskSerializer().Definition.Tag, "Design", "Terrain", "Proxy solid" }, job.Result);
            }
        }
    }
}

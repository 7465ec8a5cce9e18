/*
 * Builds a network model from an inline registry in a fresh temp folder. It adds a 500 m road,
 * makes the road's reference link with CreateFromFeature and locates a road marking on that link
 * from 25 % to 75 %. The tests check that saving and reopening keeps the link, its single main
 * part and the marking's extent, and that deleting the link removes the marking's locational
 * attribute. They also check how alignment stations turn into link positions. NewModel and
 * AddRoadAndMarking are internal, so other tests can reuse the same setup.
 */
using System;
using System.IO;
using System.Threading;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// A road's reference link made from its centre line: the link's part and ports, and a road marking located along
    /// it, are in the model it saves and come back when it is opened again; deleting the link takes the marking off it.
    /// </summary>
    public class RefLinkTests : ModelTestBase
    {
        private const string Registry =
            "<TypeRegistry id=\"7\" name=\"Network\" standard=\"Test\" owner=\"Qg4\" producer=\"RefLinkTests\">" +
            "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType>" +
            "<FeatureType id=\"2\" name=\"Road marking\"><LocationalAttributeType id=\"201\" name=\"Location\" extent=\"Line\" /></FeatureType>" +
            "<NetElementType id=\"1\" name=\"Reference link\" />" +
            "<RefLinkPartType id=\"5\" name=\"Main part\" kind=\"1\" />" +
            "</TypeRegistry>";

        /// <summary>
        /// Creates the folder, writes the registry and makes a new local model there. The model is
        /// handed out for the caller to dispose, and its file path is returned for reopening.
        /// </summary>
        internal static string NewModel(string folder, out QuadriModel model)
        {
            Directory.CreateDirectory(folder);
            string registryFile = Path.Combine(folder, "Network.xml");
            File.WriteAllText(registryFile, Registry);
            QuadriProjectCreateArgs args = new QuadriProjectCreateArgs();
            args.TypeRegistryFileName = registryFile;
            string modelFile = Path.Combine(folder, "Roads" + QuadriModel.FileExtension);
            model = QuadriModel.CreateNew(modelFile, args, QuadriModelCategory.Local);
            return modelFile;
        }

        /// <summary>A road 500 m long along (0,0)-(300,400), its reference link, and a marking from 25 % to 75 % of it.</summary>
        internal static QuadriRefLink AddRoadAndMarking(QuadriModel model, out QuadriFeatureItem marking)
        {
            QuadriFeatureSet features = model.Project.GetEmptyFeatureSet();
            QuadriFeatureItem road = features.CreateNewFeature(1);
            // From (0,0,10) to (300,400,10) the length is √(300² + 400²) = 500 m at a constant
            // height.
            new ApplyLineGeometryCommand(road, road.FeatureType.SpatialAttributeTypes[0],
                new LineString3D(new[] { new Point3D(0, 0, 10), new Point3D(300, 400, 10) })).Execute();
            QuadriRefLink link = (QuadriRefLink)model.Project.GetEmptyNetElementSet().CreateFromFeature(road, 1);
            marking = features.CreateNewFeature(2);
            QuadriLineExtentAttribute extent = (QuadriLineExtentAttribute)marking.LocationalAttributes.CreateNewLocationalAttribute(201);
            extent.RefLink = link;
            // Start and End are fractions of the link's length.
            extent.Start = 0.25;
            extent.End = 0.75;
            return link;
        }

        [Fact]
        public void ARoadLinkWithItsPartPortsAndALocatedMarkingIsReadBack()
        {
            string folder = Path.Combine(Path.GetTempPath(), "RefLinkTests_" + Guid.NewGuid().ToString("N"));
            QuadriModel model;
            string modelFile = NewModel(folder, out model);
            using (model)
            {
                QuadriFeatureItem marking;
                AddRoadAndMarking(model, out marking);
                // Saved before disposing, so that CreateFromExisting below reads the same file
                // back.
                model.Save(false);
            }

            using (model = QuadriModel.CreateFromExisting(modelFile))
            {
                QuadriNetElementSet netElements = model.Project.GetCompleteNetElementSet();
                Assert.Equal(1, netElements.Count);
                QuadriRefLink link = Assert.IsType<QuadriRefLink>(netElements.GetItem(0));
                Assert.Equal(0, link.TopologyLevel);
                // The link's alignment leads back to the road it was made from.
                Assert.Equal("Road", QuadriAlignment.Create(link).ReferenceFeature.FeatureType.Name);

                QuadriRefLinkPartSet parts = link.GetRefLinkParts();
                Assert.Equal(1, parts.Count);
                QuadriRefLinkPart part = parts.GetItem(0);
                Assert.Equal(QuadriRefLinkPartType.MainPart, part.RefLinkPartType);
                // The one main part spans the whole link, from 0.0 to 1.0.
                Assert.Equal(0.0, part.StartPort.Location);
                Assert.Equal(1.0, part.EndPort.Location);
                Assert.Equal(QuadriPortType.LinkPort, part.EndPort.PortType);

                QuadriFeatureSet located = link.GetAllFeatures();
                Assert.Equal(1, located.Count);
                QuadriLineExtentAttribute extent = Assert.IsType<QuadriLineExtentAttribute>(located.GetItemFromIndex(0).LocationalAttributes.GetLocationalAttributeAt(0));
                Assert.Equal(link.NetElementId, extent.RefLink.NetElementId);
                // 0.25 × 500 = 125 m and 0.75 × 500 = 375 m, compared to 6 decimals.
                Assert.Equal(125.0, extent.StartMeter, 6);
                Assert.Equal(375.0, extent.EndMeter, 6);
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void DeletingALinkTakesTheFeaturesLocatedOnItOffIt()
        {
            string folder = Path.Combine(Path.GetTempPath(), "RefLinkTests_" + Guid.NewGuid().ToString("N"));
            QuadriModel model;
            NewModel(folder, out model);
            using (model)
            {
                QuadriFeatureItem marking;
                QuadriRefLink link = AddRoadAndMarking(model, out marking);
                Assert.True(link.CanBeDeleted());
                link.Delete();

                Assert.False(link.IsAlive);
                Assert.Equal(0, model.Project.GetCompleteNetElementSet().Count);
                // The marking itself remains; only its location on the deleted link is gone.
                Assert.Equal(0, marking.LocationalAttributes.Count);
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void StationsAlongARoadsAlignmentGiveSectionsOfItsLink()
        {
            string folder = Path.Combine(Path.GetTempPath(), "RefLinkTests_" + Guid.NewGuid().ToString("N"));
            QuadriModel model;
            NewModel(folder, out model);
            using (model)
            {
                QuadriFeatureItem marking;
                QuadriRefLink link = AddRoadAndMarking(model, out marking);
                QuadriFeatureItem road = QuadriAlignment.Create(link).ReferenceFeature;
                // An alignment made from the road is expected to use the same link.
                QuadriAlignment alignment = QuadriAlignment.Create(road);
                Assert.Equal(link.NetElementId, alignment.RefLink.NetElementId);
                Assert.Equal(0.0, alignment.StartStation, 6);
                Assert.Equal(500.0, alignment.EndStation, 6);
                // Station 125 gives 125 / 500 = 0.25 along the link.
                Assert.Equal(0.25, alignment.ComputePosition(125.0), 6);

                // The stations run from 375 down to 125. They give positions 0.25–0.75 with the
                // direction Backward.
                QuadriLocationRefLinkSection against = alignment.ConvertStationIntervalToReflinkSection(new QuadriAlignment.StationInterval { fromStation = 375.0, toStation = 125.0 });
                Assert.Equal(link.NetElementId, against.NetElementId);
                Assert.Equal(0.25, against.StartPosition, 6);
                Assert.Equal(0.75, against.EndPosition, 6);
                Assert.Equal(QuadriDirection.Backward, against.Direction);

                QuadriLocationRefLinkSection markingSection = Assert.Single(QuadriLocationRefLinkSection.CreateMultipleFromFeature(marking));
                Assert.Equal(0.25, markingSection.StartPosition, 6);
                // NetElementLength is the whole link's 500 m, not the marking's 250 m.
                Assert.Equal(500.0, markingSection.NetElementLength, 6);
                QuadriLocationRefLinkSection roadSection = Assert.Single(QuadriLocationRefLinkSection.CreateMultipleFromFeature(road));
                // The road's section covers the whole link, a difference of 1.0.
                Assert.Equal(1.0, roadSection.EndPosition - roadSection.StartPosition, 6);
                // A marking has no alignment of its own, so Create is expected to return null.
                Assert.Null(QuadriAlignment.Create(marking));
            }
            Directory.Delete(folder, true);
        }
    }
}

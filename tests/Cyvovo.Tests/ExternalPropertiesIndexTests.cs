/*
 * Checks that the by-lanes link-sequence index gives a shown feature only those external features
 * that share its lane and overlap its stretch of one reference link. The test builds a local model
 * from a registry it writes, turns a road's line into a reference link, and places a marking and
 * three speed limits on that link. It prepares the index in a fixed order: external type ids, a
 * data provider fed the road, the shown feature ids, then Build. Queries follow, before and after
 * the point extent changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Network;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The segment editor's index of external properties: a shown feature gets the features of the external types
    /// that lie with it on a stretch and a lane of the link sequence.
    /// </summary>
    public class ExternalPropertiesIndexTests : ModelTestBase
    {
        /// <summary>
        /// Speed limit (3) is the external type the index searches and Road marking (2) is the
        /// shown type; both carry a line locational attribute, which Locate relies on when it
        /// casts.
        /// </summary>
        private const string Registry =
            "<TypeRegistry id=\"7\" name=\"Network\" standard=\"Test\" owner=\"Q6\" producer=\"ExternalPropertiesIndexTests\">" +
            "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType>" +
            "<FeatureType id=\"2\" name=\"Road marking\"><LocationalAttributeType id=\"201\" name=\"Location\" extent=\"Line\" /></FeatureType>" +
            "<FeatureType id=\"3\" name=\"Speed limit\"><LocationalAttributeType id=\"301\" name=\"Location\" extent=\"Line\" /></FeatureType>" +
            "<NetElementType id=\"1\" name=\"Reference link\" />" +
            "<RefLinkPartType id=\"5\" name=\"Main part\" kind=\"1\" />" +
            "</TypeRegistry>";

        /// <summary>
        /// Creates a feature of the given type with one line-extent location on the link; the cast
        /// throws unless the locational type is a line extent, as 201 and 301 are here.
        /// </summary>
        private static QuadriFeatureItem Locate(QuadriModel model, int featureTypeId, int locationalTypeId, QuadriRefLink link, double start, double end, string lane)
        {
            QuadriFeatureItem feature = model.Project.GetEmptyFeatureSet().CreateNewFeature(featureTypeId);
            QuadriLineExtentAttribute extent = (QuadriLineExtentAttribute)feature.LocationalAttributes.CreateNewLocationalAttribute(locationalTypeId);
            extent.RefLink = link;
            extent.Start = start;
            extent.End = end;
            extent.Lane = lane;
            return feature;
        }

        [Fact]
        public void AShownFeatureGetsTheExternalFeatureOnItsStretchAndLaneAtTheExtentOnly()
        {
            Directory.CreateDirectory(m_Folder);
            string registryFile = Path.Combine(m_Folder, "Network.xml");
            File.WriteAllText(registryFile, Registry);
            QuadriProjectCreateArgs args = new QuadriProjectCreateArgs();
            args.TypeRegistryFileName = registryFile;
            using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(m_Folder, "Roads" + QuadriModel.FileExtension), args, QuadriModelCategory.Local))
            {
                QuadriFeatureItem road = model.Project.GetEmptyFeatureSet().CreateNewFeature(1);
                // The line runs from (0,0) to (300,400), so the road is 500 long in plan.
                new ApplyLineGeometryCommand(road, road.FeatureType.SpatialAttributeTypes[0],
                    new LineString3D(new[] { new Point3D(0, 0, 10), new Point3D(300, 400, 10) })).Execute();
                QuadriRefLink link = (QuadriRefLink)model.Project.GetEmptyNetElementSet().CreateFromFeature(road, 1);
                QuadriFeatureItem marking = Locate(model, 2, 201, link, 0.25, 0.75, "1");
                QuadriFeatureItem limit = Locate(model, 3, 301, link, 0.5, 1.0, "1");
                // This lane-2 limit overlaps the marking's 0.25 to 0.75 but lies on another lane,
                // and the next lane-1 limit starts at 0.8, after the marking ends, so only the
                // limit from 0.5 to 1.0 should be found.
                Locate(model, 3, 301, link, 0.0, 0.5, "2");
                Locate(model, 3, 301, link, 0.8, 1.0, "1");

                using (LinkSeqExternalPropertiesIndexerByLanes index = new LinkSeqExternalPropertiesIndexerByLanes())
                {
                    index.SetExternalFTypeIds(new[] { 3 });
                    IExternalPropertiesIndexerDataProvider provider = index.CreateDataProvider();
                    provider.AddFeature(road);
                    // Shown features keyed by their feature type id: only the marking, of type 2.
                    index.SetFeatureTypeIds(new Dictionary<int, List<int>> { { 2, new List<int> { marking.FeatureId } } });
                    index.Build(provider);

                    QuadriFeatureSet found = index.GetExternalFeatureProp(marking);
                    Assert.Equal(1, found.Count);
                    Assert.Equal(limit.FeatureId, found.GetItem(0).FeatureId);

                    // The extent is changed after Build without rebuilding: at 100 the marking
                    // gets nothing, and at 300 it gets the lane-1 limit again.
                    index.SetPointExtent(100.0);
                    Assert.Null(index.GetExternalFeatureProp(marking));
                    index.SetPointExtent(300.0);
                    Assert.Equal(limit.FeatureId, index.GetExternalFeatureProp(marking).GetItem(0).FeatureId);
                }
            }
        }
    }
}

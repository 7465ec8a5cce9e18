/*
 * Checks that copying one model into another carries a reference link built from a road feature
 * across with its single part and end port. The copied link points back at the copied road, and a
 * road marking's line extent is moved onto the copied link. Both models are made from one type
 * registry written into a temporary folder, and the source is filled before CopyModel runs.
 * Everything is then asserted through the target model's own sets, and the folder is removed at
 * the end.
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
    /// Copying one model into another: the reference links come with their ports and parts, the features located on
    /// them with their locational attributes on the copies, and each link still knows the feature it was made from.
    /// </summary>
    public class ModelCoreCopyTests : ModelTestBase
    {
        /// <summary>
        /// Defines feature type 1 (Road, with spatial attribute 104), feature type 2 (Road marking,
        /// whose locational attribute 201 has a Line extent), net element type 1 and part type 5.
        /// The numbers used below refer to these ids.
        /// </summary>
        private const string Registry =
            "<TypeRegistry id=\"7\" name=\"Network\" standard=\"Test\" owner=\"Qg4\" producer=\"ModelCoreCopyTests\">" +
            "<FeatureType id=\"1\" name=\"Road\"><AttributeType id=\"104\" name=\"Centre line\" spatialType=\"3\" /></FeatureType>" +
            "<FeatureType id=\"2\" name=\"Road marking\"><LocationalAttributeType id=\"201\" name=\"Location\" extent=\"Line\" /></FeatureType>" +
            "<NetElementType id=\"1\" name=\"Reference link\" />" +
            "<RefLinkPartType id=\"5\" name=\"Main part\" kind=\"1\" />" +
            "</TypeRegistry>";

        [Fact]
        public void ACopiedModelKeepsItsLinksPartsPortsAndLocatedFeatures()
        {
            // A new GUID in "N" form (32 hex digits, no hyphens) gives each run its own folder, so
            // runs never share model files.
            string folder = Path.Combine(Path.GetTempPath(), "ModelCoreCopyTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string registryFile = Path.Combine(folder, "Network.xml");
                File.WriteAllText(registryFile, Registry);
                QuadriProjectCreateArgs args = new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile };
                // Both models are disposed when these using blocks end, which is before the
                // finally block deletes the folder that holds their files.
                using (QuadriModel source = QuadriModel.CreateNew(Path.Combine(folder, "Source" + QuadriModel.FileExtension), args, QuadriModelCategory.Local))
                using (QuadriModel copy = QuadriModel.CreateNew(Path.Combine(folder, "Copy" + QuadriModel.FileExtension), args, QuadriModelCategory.Local))
                {
                    QuadriFeatureSet features = source.Project.GetEmptyFeatureSet();
                    QuadriFeatureItem road = features.CreateNewFeature(1);
                    // Index 0 is the Road type's only spatial attribute type, 104. The line runs
                    // from (0,0) to (300,400), so it is 500 long.
                    new ApplyLineGeometryCommand(road, road.FeatureType.SpatialAttributeTypes[0],
                        new LineString3D(new[] { new Point3D(0, 0, 10), new Point3D(300, 400, 10) })).Execute();
                    // The 1 here is net element type 1 from the registry; the cast holds because
                    // that type yields a reference link.
                    QuadriRefLink sourceLink = (QuadriRefLink)source.Project.GetEmptyNetElementSet().CreateFromFeature(road, 1);
                    // Locational attribute type 201 has a Line extent, which is why the new
                    // attribute is cast to a line extent.
                    QuadriLineExtentAttribute extent = (QuadriLineExtentAttribute)features.CreateNewFeature(2).LocationalAttributes.CreateNewLocationalAttribute(201);
                    extent.RefLink = sourceLink;
                    // Start and End are fractions of the link: 0.25 and 0.75 of the 500-long line
                    // cover 125 to 375.
                    extent.Start = 0.25;
                    extent.End = 0.75;

                    copy.CopyModel(source, null, new QuadriModelCopyArgs());

                    QuadriNetElementSet netElements = copy.Project.GetCompleteNetElementSet();
                    Assert.Equal(1, netElements.Count);
                    QuadriRefLink link = Assert.IsType<QuadriRefLink>(netElements.GetItem(0));
                    QuadriRefLinkPartSet parts = link.GetRefLinkParts();
                    Assert.Equal(1, parts.Count);
                    // The link's single part ends at location 1.0, the far end of the normalized
                    // link.
                    Assert.Equal(1.0, parts.GetItem(0).EndPort.Location);
                    Assert.Equal("Road", QuadriAlignment.Create(link).ReferenceFeature.FeatureType.Name);
                    // The copied link's reference feature must be the target's first feature (the
                    // copied road), not the road in the source model.
                    Assert.Equal(copy.Project.GetCompleteFeatureSet().GetItemFromIndex(0).FeatureId, QuadriAlignment.Create(link).ReferenceFeature.FeatureId);

                    QuadriFeatureSet located = link.GetAllFeatures();
                    Assert.Equal(1, located.Count);
                    QuadriLineExtentAttribute copiedExtent = Assert.IsType<QuadriLineExtentAttribute>(located.GetItemFromIndex(0).LocationalAttributes.GetLocationalAttributeAt(0));
                    // The copied extent refers to the copied link by its id, not to the source
                    // link.
                    Assert.Equal(link.NetElementId, copiedExtent.RefLink.NetElementId);
                    // EndMeter is End times the link length: 0.75 × 500 = 375, compared to 6
                    // decimal places.
                    Assert.Equal(375.0, copiedExtent.EndMeter, 6);
                }
            }
            finally
            {
                // Deleting recursively in finally clears the folder even when an assertion above
                // has failed.
                Directory.Delete(folder, true);
            }
        }
    }
}

/*
 * Builds a small drainage model in a fresh temp folder for each test: manholes, and pipes whose
 * attribute 201 points at a manhole with the Owner affiliation. The first test reads a pipe's
 * association parents filtered by affiliation. The second runs an in-memory query for pipes, first
 * on its own and then pulling in associated features. Each folder is deleted in finally, after the
 * using block has disposed the model.
 */
using System;
using System.IO;
using System.Threading;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// A feature's parents in its associations (as the doublet check reads them): those its association attributes
    /// point at, of the affiliation the feature catalogue declares for them.
    /// </summary>
    public class ModelCoreAssociationTests : ModelTestBase
    {
        /// <summary>
        /// The catalogue declares attribute 201 as an integer that associates feature type 1 with
        /// the Owner affiliation, and both tests depend on that declaration.
        /// </summary>
        private const string Registry =
            "<TypeRegistry id=\"8\" name=\"Drainage\" standard=\"Test\" owner=\"Qg4\" producer=\"ModelCoreAssociationTests\">" +
            "<FeatureType id=\"1\" name=\"Manhole\" />" +
            "<FeatureType id=\"2\" name=\"Pipe\"><AttributeType id=\"201\" name=\"Manhole\" valueType=\"VALUE_INT_T\" associatedFeatureType=\"1\" affiliation=\"Owner\" /></FeatureType>" +
            "</TypeRegistry>";

        [Fact]
        public void AFeaturesOwnerIsItsParentInItsOwnerAssociation()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ModelCoreAssociationTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string registryFile = Path.Combine(folder, "Drainage.xml");
                File.WriteAllText(registryFile, Registry);
                using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(folder, "Drainage" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local))
                {
                    QuadriFeatureSet features = model.Project.GetEmptyFeatureSet();
                    QuadriFeatureItem manhole = features.CreateNewFeature(1);
                    QuadriFeatureItem pipe = features.CreateNewFeature(2);
                    // Setting the value to the manhole feature makes the manhole the pipe's
                    // parent.
                    pipe.Attributes.CreateNewAttribute(201).SetValue(manhole);

                    QuadriFeatureSet owners = pipe.GetAssociationParents(QuadriAffiliationType.Owner);
                    Assert.Equal(1, owners.Count);
                    Assert.Equal(manhole.Guid, owners.GetItemFromIndex(0).Guid);
                    // The affiliation read back from the attribute is the Owner one that the
                    // catalogue declared.
                    Assert.Equal(QuadriAffiliationType.Owner, ((QuadriAssociationAttribute)pipe.Attributes.GetAttribute(201)).AffiliationTypeForAssociatedFeature);
                    // Parents are filtered by affiliation, so asking for Reference finds none. The
                    // manhole has no association attribute, so it has no owner either.
                    Assert.Equal(0, pipe.GetAssociationParents(QuadriAffiliationType.Reference).Count);
                    Assert.Equal(0, manhole.GetAssociationParents(QuadriAffiliationType.Owner).Count);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AQueryThatIncludesAssociatedFeaturesTakesThoseItsFeaturesPointAt()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ModelCoreAssociationTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string registryFile = Path.Combine(folder, "Drainage.xml");
                File.WriteAllText(registryFile, Registry);
                using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(folder, "Drainage" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local))
                {
                    QuadriFeatureSet features = model.Project.GetEmptyFeatureSet();
                    QuadriFeatureItem manhole = features.CreateNewFeature(1);
                    // A second manhole that no pipe points at shows that only the referenced
                    // manhole joins the result.
                    features.CreateNewFeature(1);
                    features.CreateNewFeature(2).Attributes.CreateNewAttribute(201).SetValue(manhole);

                    QuadriFeatureQuery pipes = new QuadriFeatureQuery(model.ModelId);
                    // FullType selects every feature of type 2, and the count of 1 shows that no
                    // associated manhole is included before the option is set.
                    pipes.SelectedFeatureTypes.Add(2).SelectionMode = FeatureTypeSelectionMode.FullType;
                    Assert.Equal(1, ((QuadriFeatureSet)model.RunQueryInMemory(pipes)).Count);

                    pipes.IncludeAssociatedFeaturesInQuery = IncludeAssociatedFeatures.All;
                    QuadriFeatureSet result = (QuadriFeatureSet)model.RunQueryInMemory(pipes);
                    // With All, the single pipe brings in its single manhole, 1 + 1 = 2, and the
                    // unreferenced manhole stays out.
                    Assert.Equal(2, result.Count);
                    Assert.Contains(manhole.FeatureId, result.GetFeaturesIdList());
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}

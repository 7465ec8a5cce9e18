/*
 * Checks that only read-only associated features block deleting a feature. The registry gives the
 * Cover type an integer attribute associated with the Manhole type. Two covers each point at a
 * different manhole. While the covers are writable none of them blocks the manhole's delete; once
 * their set is read-only, only the cover pointing at that manhole is returned. The test uses its
 * own temporary folder and removes it afterwards.
 */
using System;
using System.IO;
using System.Threading;
using Cyvovo.Novapoint.Core;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Deleting a feature: a read-only feature whose association points at it prevents the delete, a writable one
    /// does not.
    /// </summary>
    public class FeatureDeleteTests : ModelTestBase
    {
        private const string Registry =
            "<TypeRegistry id=\"8\" name=\"Drainage\" standard=\"Test\" owner=\"Qg4\" producer=\"FeatureDeleteTests\">" +
            "<FeatureType id=\"1\" name=\"Manhole\" />" +
            "<FeatureType id=\"2\" name=\"Cover\"><AttributeType id=\"201\" name=\"Manhole\" valueType=\"VALUE_INT_T\" associatedFeatureType=\"1\" /></FeatureType>" +
            "</TypeRegistry>";

        [Fact]
        public void AReadOnlyFeatureAssociatedWithAFeaturePreventsItsDelete()
        {
            // A folder of its own, unique by a GUID, so runs do not share files; the finally block
            // deletes it with everything in it.
            string folder = Path.Combine(Path.GetTempPath(), "FeatureDeleteTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string registryFile = Path.Combine(folder, "Drainage.xml");
                File.WriteAllText(registryFile, Registry);
                QuadriModel model = QuadriModel.CreateNew(Path.Combine(folder, "Drainage" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local);
                QuadriFeatureSet features = model.Project.GetEmptyFeatureSet();
                QuadriFeatureItem manhole = features.CreateNewFeature(1);
                QuadriFeatureItem otherManhole = features.CreateNewFeature(1);
                QuadriFeatureSet covers = model.Project.GetEmptyFeatureSet();
                // Each cover stores the feature id of its manhole in attribute 201, the
                // association to type 1.
                covers.CreateNewFeature(2).Attributes.CreateNewAttribute(201).SetValue(manhole.FeatureId);
                covers.CreateNewFeature(2).Attributes.CreateNewAttribute(201).SetValue(otherManhole.FeatureId);
                Assert.Equal(0, manhole.GetReadOnlyAssociatedFeaturesThatPreventDelete().Count);

                // The covers' set is made read-only; the second cover points at the other manhole
                // and should not be returned.
                covers.DebugSetReadOnly(true);
                QuadriFeatureSet preventing = manhole.GetReadOnlyAssociatedFeaturesThatPreventDelete();
                Assert.Equal(1, preventing.Count);
                Assert.Equal(covers.GetItemFromIndex(0).FeatureId, preventing.GetItemFromIndex(0).FeatureId);
                // The model is disposed inside the try, before the finally block removes the
                // folder that holds its file.
                model.Dispose();
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}

/*
 * Sends a file attached to a feature through a saved model and back. A blob attribute loads a
 * small file, and the model is saved, disposed and reopened from disk. The attribute must then
 * give back the file name, the extension as its format, and the same bytes when written to a new
 * path.
 */
using System;
using System.IO;
using System.Threading;
using Cyvovo.Novapoint.Core;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// A file attached to a feature (a blob attribute) is kept with the model: saved and opened again, it gives back
    /// the file's name and content.
    /// </summary>
    public class ModelCoreBlobTests : ModelTestBase
    {
        private const string Registry =
            "<TypeRegistry id=\"6\" name=\"Documents\" standard=\"Test\" owner=\"Qg4\" producer=\"ModelCoreBlobTests\">" +
            "<FeatureType id=\"1\" name=\"Bridge\"><AttributeType id=\"101\" name=\"Drawing\" valueType=\"VALUE_BLOB_T\" /></FeatureType>" +
            "</TypeRegistry>";

        [Fact]
        public void AnAttachedFileIsKeptWithTheModel()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ModelCoreBlobTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string registryFile = Path.Combine(folder, "Documents.xml");
                File.WriteAllText(registryFile, Registry);
                string drawing = Path.Combine(folder, "plan.pdf");
                // The content includes the byte values 0 and 255, and the comparison at the end
                // checks every byte.
                File.WriteAllBytes(drawing, new byte[] { 37, 80, 68, 70, 0, 255 });
                string modelFile = Path.Combine(folder, "Bridges" + QuadriModel.FileExtension);
                using (QuadriModel model = QuadriModel.CreateNew(modelFile, new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local))
                {
                    QuadriBlobAttribute attachment = (QuadriBlobAttribute)model.Project.GetEmptyFeatureSet().CreateNewFeature(1).Attributes.CreateNewAttribute(101);
                    attachment.LoadFromFile(drawing);
                    // Save(false) writes the model file before the using block disposes the model,
                    // and the reopening below reads that file.
                    model.Save(false);
                }

                using (QuadriModel model = QuadriModel.CreateFromExisting(modelFile))
                {
                    // Index 0 is the only feature created, so it is the bridge that holds the
                    // attachment.
                    QuadriBlobAttribute attachment = Assert.IsType<QuadriBlobAttribute>(model.Project.GetCompleteFeatureSet().GetItemFromIndex(0).Attributes.GetAttribute(101));
                    Assert.Equal("plan.pdf", attachment.GetBlobFilename());
                    Assert.Equal("pdf", attachment.GetBlobFormat());
                    // The copy's path lies inside the temp folder, so the finally block removes it
                    // too.
                    string copy = Path.Combine(folder, "Tempfiles", "plan.pdf");
                    attachment.SaveToFile(copy);
                    Assert.Equal(File.ReadAllBytes(drawing), File.ReadAllBytes(copy));
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}

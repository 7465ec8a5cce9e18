/*
 * Checks that a reference model task's settings are kept in the task itself. One serializer writes
 * the input file, model name and both coordinate system ids into a task of a new local model. A
 * second serializer, initialized from the same task, reads them back.
 */
using System;
using System.IO;
using System.Threading;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.EDS.TaskSerializers;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// External data sources: a reference model task keeps the file read into the reference model as its attachment,
    /// with the model's name and the file's coordinate systems, and gives them back when read again.
    /// </summary>
    public class ExternalDataReferenceModelTests : ModelTestBase
    {
        [Fact]
        public void AReferenceModelTaskKeepsItsFileNameAndCoordinateSystems()
        {
            // The model below is created with this file as its type registry, which declares a
            // single feature type.
            string registryFile = Path.Combine(m_Folder, "Terrain.xml");
            File.WriteAllText(registryFile, "<TypeRegistry id=\"7\" name=\"Terrain\" standard=\"Test\" owner=\"Qg4\" producer=\"ExternalDataReferenceModelTests\"><FeatureType id=\"1\" name=\"Ground\" /></TypeRegistry>");
            string file = Path.Combine(m_Folder, "Survey.xml");
            File.WriteAllText(file, "<survey />");
            using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(m_Folder, "Roads" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local))
            {
                var serializer = new ReferenceModelTaskSerializer();
                // The task hangs under the task tree's root. The serializer is bound to it by
                // Initialize before any value is set.
                QuadriTaskDefinition task = model.TaskTree.Root.CreateTaskDefinition(serializer.Definition, "Survey");
                serializer.Initialize(task);
                serializer.ApplyInputFile(file);
                serializer.ModelName = "Survey 2024";
                serializer.ProjectedCrsId = 25832;
                serializer.VerticalCrsId = 5941;

                // This serializer shares nothing with the first but the task, so equal values show
                // they were stored there. The transformed flag was never set and reads false.
                var read = new ReferenceModelTaskSerializer();
                read.Initialize(task);
                Assert.Equal("Survey.xml", Path.GetFileName(read.InputFile));
                Assert.Equal("Survey 2024", read.ModelName);
                Assert.Equal(25832, read.ProjectedCrsId);
                Assert.Equal(5941, read.VerticalCrsId);
                Assert.False(read.IsTransformed);
            }
        }
    }
}

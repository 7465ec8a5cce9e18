/*
 * Checks the model's two ways of recording changes, on a model with a single sign type. WithModel
 * gives each test a fresh model in its own temp folder and deletes the folder afterwards. Plain
 * recording runs BeginRecordChanges, then the edits, then EndRecordChanges, whose argument decides
 * whether the edits are rolled back. The undo mechanism is switched on with ActivateUndo and
 * groups the edits between UndoBeginRecordChanges and UndoEndRecordChanges into one named step
 * that Undo takes back.
 */
using System;
using System.IO;
using System.Threading;
using Cyvovo.Novapoint.Core;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Recording a model's changes, as the editing tools do: a cancelled edit takes its changes back, a kept one
    /// stays; an undo step takes back what was done inside it.
    /// </summary>
    public class ModelCoreChangeRecordingTests : ModelTestBase
    {
        private const string Registry =
            "<TypeRegistry id=\"9\" name=\"Signs\" standard=\"Test\" owner=\"Qg4\" producer=\"ModelCoreChangeRecordingTests\">" +
            "<FeatureType id=\"1\" name=\"Sign\"><AttributeType id=\"101\" name=\"Text\" valueType=\"VALUE_STRING_T\" /></FeatureType>" +
            "</TypeRegistry>";

        private static void WithModel(Action<QuadriModel> test)
        {
            string folder = Path.Combine(Path.GetTempPath(), "ModelCoreChangeRecordingTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string registryFile = Path.Combine(folder, "Signs.xml");
                File.WriteAllText(registryFile, Registry);
                using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(folder, "Signs" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local))
                {
                    test(model);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ACancelledEditTakesItsChangesBackAndAKeptOneStays()
        {
            WithModel(model =>
            {
                model.Project.GetEmptyFeatureSet().CreateNewFeature(1).Attributes.CreateNewAttribute(101).SetValue("Stop");
                // Saving first gives a clean baseline, so after the rollback Modified is false
                // again.
                model.Save(false);

                model.BeginRecordChanges();
                // Right after Begin nothing is recorded; the changed value and the new feature
                // then count as recorded changes.
                Assert.False(model.HasRecordedChanges());
                model.Project.GetCompleteFeatureSet().GetItemFromIndex(0).Attributes.GetAttributeAt(0).SetValue("Yield");
                model.Project.GetEmptyFeatureSet().CreateNewFeature(1);
                Assert.True(model.HasRecordedChanges());
                // Passing true rolls the edits back: the value returns to Stop and the added
                // feature goes, leaving a count of 1.
                model.EndRecordChanges(true);

                QuadriFeatureSet features = model.Project.GetCompleteFeatureSet();
                Assert.Equal(1, features.Count);
                Assert.Equal("Stop", features.GetItemFromIndex(0).Attributes.GetAttributeAt(0).GetValue());
                Assert.False(model.Modified);

                model.BeginRecordChanges();
                model.Project.GetEmptyFeatureSet().CreateNewFeature(1);
                // Passing false keeps the recorded change, so the new feature stays and the count
                // rises to 2.
                model.EndRecordChanges(false);
                Assert.Equal(2, model.Project.GetCompleteFeatureSet().Count);
            });
        }

        [Fact]
        public void AnUndoStepTakesBackWhatWasDoneInIt()
        {
            WithModel(model =>
            {
                model.ActivateUndo(true);
                model.UndoBeginRecordChanges("Add sign");
                model.Project.GetEmptyFeatureSet().CreateNewFeature(1);
                model.UndoEndRecordChanges();
                Assert.True(model.UndoHasRecordedChanges());

                // Undo removes the feature created in the step and leaves no recorded undo change
                // behind.
                model.Undo();
                Assert.Equal(0, model.Project.GetCompleteFeatureSet().Count);
                Assert.False(model.UndoHasRecordedChanges());
            });
        }
    }
}

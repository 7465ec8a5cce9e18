/*
 * Each test writes a task tree to its own temporary file, saves it, disposes it and opens the file
 * again read-only, then checks what came back. Task definitions are made from a task type
 * definition. Their property values are written and read through a serializer initialized on the
 * task, and the same serializer type is used on both sides of the save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// A model's task tree: folders and task definitions added to it, with the properties their task
    /// serializer sets, are in the task file it saves and come back when it is read again.
    /// </summary>
    public class TaskTreeTests
    {
        private static readonly TaskPropertyDefinition Depth = new TaskPropertyDefinition("DEPTH", "Depth", "Depth of the trench", TaskPropertyType.Double);
        private static readonly TaskPropertyDefinition Layers = new TaskPropertyDefinition("LAYERS", "Layers", "Layer names", TaskPropertyType.StringList);
        /// <summary>
        /// Task type that holds both properties, so a double and a string list are both carried
        /// through the save; each trench task is created with it and read through a
        /// GenericTaskSerializer built on it.
        /// </summary>
        private static readonly TaskTypeDefinition Trench = new TaskTypeDefinition("TaskTreeTestTrench", "Trench", "Trench of the test", new[] { Depth, Layers });

        private static string TaskFile()
        {
            // A new GUID in the "N" format (32 hex digits, no dashes) makes each call a different
            // path in the temp folder, so a test never opens another test's file; the extension is
            // the tree's own XML one.
            return Path.Combine(Path.GetTempPath(), "TaskTreeTests_" + Guid.NewGuid().ToString("N") + QuadriTaskTree.FileExtensionXml);
        }

        [Fact]
        public void AFolderAndATaskDefinitionWithItsPropertiesAreReadBackFromTheTaskFile()
        {
            string file = TaskFile();
            Guid taskGuid;
            using (QuadriTaskTree tree = QuadriTaskTree.CreateNew(file))
            {
                // Passing true creates the missing folders along the path; the read-back below
                // passes false, which finds them only if they were saved.
                ITaskFolder folder = tree.FindTaskFolderByPath("/Design/Trenches", true);
                QuadriTaskDefinition task = folder.CreateTaskDefinition(Trench, "Trench 1");
                // The GUID is kept past the using block so the reopened tree's index can be
                // searched for the same task.
                taskGuid = task.GUID;
                var serializer = new GenericTaskSerializer(Trench);
                serializer.Initialize(task);
                serializer.SetDoubleProperty(Depth, 2.5);
                serializer.SetStringListProperty(Layers, new List<string> { "Top soil", "Clay" });
                // Saved before the tree is disposed; the values set above reach the file only
                // through this call.
                tree.Save();
            }

            using (QuadriTaskTree tree = QuadriTaskTree.CreateFromFile(file, FileAccess.Read))
            {
                ITaskFolder folder = tree.FindTaskFolderByPath("/Design/Trenches", false);
                Assert.NotNull(folder);
                // The folder must hold exactly one child, and it must be a task definition.
                QuadriTaskDefinition task = Assert.IsType<QuadriTaskDefinition>(Assert.Single(folder.SubTaskTypes));
                Assert.Equal("Trench 1", task.Name);
                Assert.Equal("/Design/Trenches/Trench 1", task.Path);
                // Same, not Equal: the index must hand back the very object the folder holds.
                Assert.Same(task, tree.TaskIndex.FindTaskDefinition(taskGuid));
                var serializer = new GenericTaskSerializer(Trench);
                serializer.Initialize(task);
                Assert.Equal(2.5, serializer.GetDoubleProperty(Depth));
                Assert.Equal(new[] { "Top soil", "Clay" }, serializer.GetStringListProperty(Layers));
            }
            // Deleted only after the read-only tree is disposed.
            File.Delete(file);
        }

        [Fact]
        public void ADeletedTaskAndAMovedFolderAreSavedAsTheyAreNow()
        {
            string file = TaskFile();
            using (QuadriTaskTree tree = QuadriTaskTree.CreateNew(file))
            {
                ITaskFolder design = tree.Root.CreateTaskFolder("Design");
                ITaskFolder roads = tree.Root.CreateTaskFolder("Roads");
                // Created and deleted before the save, so the saved file must hold no task
                // definition at all.
                design.CreateTaskDefinition(Trench, "Old").Delete();
                // After this call Roads is found under Design and no longer at the root, as the
                // read-back shows; the call returns true when the move is done.
                Assert.True(design.MoveInto(roads));
                tree.Save();
            }

            using (QuadriTaskTree tree = QuadriTaskTree.CreateFromFile(file, FileAccess.Read))
            {
                Assert.Null(tree.FindTaskFolderByPath("/Roads", false));
                Assert.NotNull(tree.FindTaskFolderByPath("/Design/Roads", false));
                Assert.Empty(tree.GetAllTaskDefinitions());
            }
            File.Delete(file);
        }

        [Fact]
        public void ATaskOfAnExportSerializerIsReadBackWithItsProperties()
        {
            string file = TaskFile();
            using (QuadriTaskTree tree = QuadriTaskTree.CreateNew(file))
            {
                var serializer = new GroundSurfaceToIFCSiteTaskSerializer();
                QuadriTaskDefinition task = tree.Root.CreateTaskDefinition(serializer.Definition, "IFC site");
                serializer.Initialize(task);
                // Properties are set only after Initialize binds the serializer to the task.
                serializer.IfcFile = "site.ifc";
                serializer.PresentationTask = 7;
                tree.Save();
            }

            using (QuadriTaskTree tree = QuadriTaskTree.CreateFromFile(file, FileAccess.Read))
            {
                QuadriTaskDefinition task = Assert.Single(tree.GetAllTaskDefinitions());
                // The task keeps the serializer's type tag, and a fresh serializer initialized on
                // it reads the values back.
                Assert.Equal(GroundSurfaceToIFCSiteTaskSerializer.TAG, task.TaskTypeTag);
                var serializer = new GroundSurfaceToIFCSiteTaskSerializer();
                serializer.Initialize(task);
                Assert.Equal("site.ifc", serializer.IfcFile);
                Assert.Equal(7, serializer.PresentationTask);
            }
            File.Delete(file);
        }
    }
}

/*
 * Saves a process template with its tasks included, from a model whose document task points at a
 * file. It then checks that the template holds the task and that the file is copied into the
 * task's attachment folder beside the template. The constructor configures QuadriModel once if
 * nothing has configured it yet, registering the document serializers. It also writes a small type
 * registry into a per-instance temp folder. Dispose undoes only the configuration this instance
 * made and deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Forms;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// A process template saved with its tasks (Save as Process Template, Include tasks) from a folder whose tasks keep files.
    /// </summary>
    public class ProcessTemplateTasksTests : IDisposable
    {
        /// <summary>
        /// True only when this instance called Configure, so Dispose leaves a configuration made
        /// elsewhere in place.
        /// </summary>
        private readonly bool m_Configured;
        /// <summary>
        /// A new guid per instance keeps the folders of parallel or repeated runs apart.
        /// </summary>
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "ProcessTemplateTasksTests_" + Guid.NewGuid().ToString("N"));

        public ProcessTemplateTasksTests()
        {
            if (!QuadriModel.IsConfigured)
            {
                // The document root and document task definitions are registered so that
                // EnsureDocumentRoot and CreateTaskDefinition below have performers for these
                // kinds.
                var registry = new TaskPerformerRegistry();
                registry.Register(new ProjectDocumentRootTaskSerializer().Definition);
                registry.Register(new ProjectDocumentTaskSerializer().Definition);
                QuadriModel.Configure(new QuadriConfigurationParams { ApplicationVersion = new Version(1, 0), ApplicationName = "ProcessTemplateTasksTests", MainThread = Thread.CurrentThread, TaskPerformerRegistry = registry });
                m_Configured = true;
            }
            Directory.CreateDirectory(m_Folder);
            // A minimal type registry with a single feature type, enough for CreateNew to build a
            // model from it.
            File.WriteAllText(Path.Combine(m_Folder, "Roads.xml"), "<TypeRegistry id=\"8\" name=\"Roads\" standard=\"Test\" owner=\"Pt6\" producer=\"ProcessTemplateTasksTests\"><FeatureType id=\"1\" name=\"Road\" /></TypeRegistry>");
        }

        /// <summary>
        /// xUnit disposes the test class after each test, so each test gets a fresh folder and
        /// configuration check.
        /// </summary>
        public void Dispose()
        {
            if (m_Configured)
            {
                QuadriModel.Unconfigure();
            }
            Directory.Delete(m_Folder, true);
        }

        [Fact]
        public void AFolderWithADocumentTaskIsSavedWithItsTaskAndTheDocumentsFile()
        {
            string templateName = "Documents " + Guid.NewGuid().ToString("N");
            // The template lands in the shared user-defined templates folder, so the unique name
            // keeps runs from overwriting each other, and the finally block deletes the file.
            string templateFile = Path.Combine(FilePathHelper.PathProcessTemplatesUserDefined(), templateName + ".GDTasks.xml");
            try
            {
                using (QuadriModel source = QuadriModel.CreateNew(Path.Combine(m_Folder, "Source" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = Path.Combine(m_Folder, "Roads.xml") }, QuadriModelCategory.Local))
                {
                    QuadriCompositeTaskDefinition documents = source.EnsureDocumentRoot();
                    QuadriTaskDefinition document = documents.CreateTaskDefinition(new ProjectDocumentTaskSerializer().Definition, "Site report");
                    var serializer = new ProjectDocumentTaskSerializer();
                    // The serializer is bound to the task before DocumentFile is set, so the file
                    // is recorded on that task.
                    serializer.Initialize(document);
                    string report = Path.Combine(m_Folder, "report.txt");
                    File.WriteAllText(report, "Site report");
                    serializer.DocumentFile = report;

                    using (var save = new SaveProcessTemplate(source.TaskRoot))
                    {
                        save.Show();
                        // Controls are looked up by name through all nesting levels; Single fails
                        // the test if the name is missing or appears twice.
                        save.Controls.Find("TextBoxName", true).Single().Text = templateName;
                        ((CheckBox)save.Controls.Find("IncludeTasksCheckbox", true).Single()).Checked = true;
                        ((Button)save.Controls.Find("SaveButton", true).Single()).PerformClick();
                        // Lets the messages queued by the click be handled before DialogResult is
                        // read.
                        Application.DoEvents();
                        Assert.Equal(DialogResult.OK, save.DialogResult);
                    }

                    QuadriTaskTree template = QuadriTaskTree.CreateFromFile(templateFile, FileAccess.Read);
                    // The template's root is expected to hold one folder, and that folder one
                    // task; each Single fails on any other count.
                    var saved = (QuadriTaskDefinition)((ITaskFolder)template.Root.SubTaskTypes.Single()).SubTaskTypes.Single();
                    Assert.Equal("Site report", saved.Name);
                    // The document's file is kept beside the template, in the folder of the template's task.
                    string attachments = Path.Combine(FilePathHelper.PathProcessTemplatesUserDefined(), TaskSerializerBase.GetAttachmentFolderName(saved));
                    // The attachment folder is found from the saved task, so the file is checked
                    // under the name the template gives that task.
                    Assert.Equal("Site report", File.ReadAllText(Path.Combine(attachments, "report.txt")));
                    // This folder sits outside the template file deleted in finally, so it is
                    // removed here.
                    Directory.Delete(attachments, true);
                }
            }
            finally
            {
                File.Delete(templateFile);
            }
        }
    }
}

/*
 * Saves a model's nested task folder as a process template and inserts it into another model. It
 * then checks that the whole folder chain appears under the target folder. Both models are local
 * files built from the same small type registry written by the constructor. Dialogs are driven by
 * finding their controls by name and clicking them through ShowAndClick, and the template file is
 * deleted in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Forms;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Process templates: a task folder saved as a process template is offered by the insert dialog,
    /// and inserting it gives another model's folder the same folders.
    /// </summary>
    public class ProcessTemplateTests : ModelTestBase
    {
        /// <summary>
        /// The smallest registry a model can be created from: one type registry with one feature
        /// type.
        /// </summary>
        private const string Registry =
            "<TypeRegistry id=\"8\" name=\"Roads\" standard=\"Test\" owner=\"Pt5\" producer=\"ProcessTemplateTests\">" +
            "<FeatureType id=\"1\" name=\"Road\" /></TypeRegistry>";

        public ProcessTemplateTests()
        {
            File.WriteAllText(Path.Combine(m_Folder, "Roads.xml"), Registry);
        }

        /// <summary>
        /// Each call creates a new local model file named after the argument, so "Source" and
        /// "Target" do not clash.
        /// </summary>
        private QuadriModel NewModel(string name)
        {
            return QuadriModel.CreateNew(Path.Combine(m_Folder, name + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = Path.Combine(m_Folder, "Roads.xml") }, QuadriModelCategory.Local);
        }

        /// <summary>
        /// Pumps messages before the click so the shown form is ready, and after it so the click's
        /// handlers finish before the caller reads the result.
        /// </summary>
        private static void ShowAndClick(Form form, string button)
        {
            form.Show();
            Application.DoEvents();
            ((Button)form.Controls.Find(button, true).Single()).PerformClick();
            Application.DoEvents();
        }

        [Fact]
        public void AFolderSavedAsProcessTemplateIsInsertedWithItsFoldersIntoAnotherModel()
        {
            // The unique suffix keeps this template apart from others in the shared templates
            // folder.
            string templateName = "Junction " + Guid.NewGuid().ToString("N");
            string templateFile = Path.Combine(FilePathHelper.PathProcessTemplatesUserDefined(), templateName + ".GDTasks.xml");
            try
            {
                using (QuadriModel source = NewModel("Source"))
                using (QuadriModel target = NewModel("Target"))
                {
                    ITaskFolder design = source.TaskRoot.CreateTaskFolder("Design");
                    // Gives the saved folder two levels below it, so the insert can be shown to
                    // bring the whole chain and not only the top folder.
                    design.CreateTaskFolder("Roads").CreateTaskFolder("Ramps");

                    // Only the Design folder is saved, not the model's root, so Design itself
                    // becomes the template's top folder.
                    using (var save = new SaveProcessTemplate(design))
                    {
                        save.Show();
                        save.Controls.Find("TextBoxName", true).Single().Text = templateName;
                        ShowAndClick(save, "SaveButton");
                        Assert.Equal(DialogResult.OK, save.DialogResult);
                    }
                    Assert.True(File.Exists(templateFile));

                    ITaskFolder plans = target.TaskRoot.CreateTaskFolder("Plans");
                    using (var insert = new InsertProcessTemplate(plans))
                    {
                        insert.Show();
                        var templates = (ListBox)insert.Controls.Find("Templates", true).Single();
                        // Picks the list entry whose text starts with the template name; if none
                        // matches, FindIndex gives -1, which leaves nothing selected.
                        templates.SelectedIndex = templates.Items.Cast<object>().ToList().FindIndex(item => item.ToString().StartsWith(templateName));
                        ShowAndClick(insert, "InsertButton");
                    }

                    // The path shows that Design with Roads and Ramps was placed under Plans;
                    // false is passed through unchanged.
                    Assert.NotNull(target.TaskTree.FindTaskFolderByPath("/Plans/Design/Roads/Ramps", false));
                }
            }
            finally
            {
                File.Delete(templateFile);
            }
        }
    }
}

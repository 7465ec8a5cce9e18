/*
 * Runs the ribbon's Home > New Model action and drives the form it opens from an Application.Idle
 * handler. The handler waits for a visible NewModelForm. It then reads the template names, sets a
 * temporary location and types names while recording whether OK is enabled, and finally clicks
 * Cancel. The test relies on the handler having run by the time Execute returns, so the recorded
 * values are asserted afterwards. The test reuses a running application when one has a UI, and
 * otherwise starts the shared test application and its viewer ribbon.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Beldalio.Forms;
using Cyvovo.Core.Application;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Home > New Model: the ribbon entry's action opens the new model form, laid out from its resources, with the
    /// installed templates; an empty or blank name is refused.
    /// </summary>
    public class NewModelFormTests
    {
        [Fact]
        public void TheNewModelButtonOpensTheNewModelFormWhichRefusesAnEmptyOrBlankName()
        {
            ApplicationBase application = ApplicationBase.Instance;
            // With no instance, or one without a UI, a test application is started.
            if (application?.UI == null)
            {
                application = new RibbonConfigurationTests.TestApplication();
                Assert.True(application.Start(new string[0]));
            }
            var ribbon = application.UI.RibbonManager.FindRibbon("QuadriViewerRibbon");
            // The ribbon is only present once the viewer configuration is loaded, so it is loaded
            // on demand and looked up again.
            if (ribbon == null)
            {
                Assert.True(RibbonConfigurationTests.TestApplication.LoadViewerConfiguration(application));
                ribbon = application.UI.RibbonManager.FindRibbon("QuadriViewerRibbon");
            }
            var action = ribbon.FindRibbonTab("HomeTab").RibbonChunks.First(c => c.ID == "HomeModelChunk").RibbonChunkItems.First(i => i.ID == "HomeNewModelButton").Action;

            // The "N" format gives 32 hex digits without hyphens, so each run gets its own folder.
            string folder = Path.Combine(Path.GetTempPath(), "NewModelFormTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // These stay null if the handler never finds the form, so the Assert.Equal checks
            // against true or false then fail.
            bool? okWithEmptyName = null, okWithBlankName = null, okWithName = null;
            string[] templates = null;
            EventHandler fillIn = null;
            // Idle fires many times, and on every call before the form is visible the handler does
            // nothing.
            fillIn = (s, e) =>
            {
                NewModelForm form = Application.OpenForms.OfType<NewModelForm>().FirstOrDefault(f => f.Visible);
                if (form == null)
                    return;
                // Unsubscribing first keeps later idle events during the same dialog from filling
                // the form again.
                Application.Idle -= fillIn;
                // Single throws if the name matches no control of type T or more than one.
                T Find<T>(string name) => form.Controls.Find(name, true).OfType<T>().Single();
                templates = Find<ListView>("listViewTemplates").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                Find<ComboBox>("m_LocationComboBox").Text = folder;
                Find<TextBox>("m_NameTextBox").Text = "";
                okWithEmptyName = Find<Button>("m_OkButton").Enabled;
                Find<TextBox>("m_NameTextBox").Text = "   ";
                okWithBlankName = Find<Button>("m_OkButton").Enabled;
                // The box is cleared again so the letters below are typed from empty.
                Find<TextBox>("m_NameTextBox").Text = "";
                // Typed as the user does, a letter at a time: the binder name follows the model name.
                foreach (char letter in "Roads")
                    Find<TextBox>("m_NameTextBox").Text += letter;
                okWithName = Find<Button>("m_OkButton").Enabled;
                ((Button)form.CancelButton).PerformClick();
            };
            // The handler is attached before Execute, since the form is filled while the action
            // runs.
            Application.Idle += fillIn;
            try
            {
                using (RibbonConfigurationTests.TestApplication.ConfigureModel(application))
                {
                    // Cancel closes the form, which lets Execute return with the values recorded.
                    action.Execute();
                    Assert.Contains("Empty model", templates);
                    Assert.Equal(false, okWithEmptyName);
                    Assert.Equal(false, okWithBlankName);
                    Assert.Equal(true, okWithName);
                    // Because the dialog was cancelled, no model may have been written to the
                    // folder.
                    Assert.Empty(Directory.GetFiles(folder, "*", SearchOption.AllDirectories));
                }
            }
            finally
            {
                // The handler is removed again in case the form never appeared and it is still
                // attached.
                Application.Idle -= fillIn;
                Directory.Delete(folder, true);
            }
        }
    }
}

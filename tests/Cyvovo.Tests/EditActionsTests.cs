using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The edit actions as the viewer's configuration puts them on the ribbon's Home tab: they work
    /// on the focused text box.
    /// </summary>
    public class EditActionsTests
    {
        private static UiRibbonChunk LoadEditChunkOfTheViewersConfiguration()
        {
            ApplicationBase application = ApplicationBase.Instance;
            if (application?.UI == null)
            {
                application = new RibbonConfigurationTests.TestApplication();
                Assert.True(application.Start(new string[0]));
            }
            // Read once: another test may have given the application the viewer's configuration.
            UiRibbon ribbon = application.UI.RibbonManager.FindRibbon("QuadriViewerRibbon");
            if (ribbon == null)
            {
                Assert.True(RibbonConfigurationTests.TestApplication.LoadViewerConfiguration(application));
                ribbon = application.UI.RibbonManager.FindRibbon("QuadriViewerRibbon");
            }
            UiRibbonTab home = ribbon.FindRibbonTab("HomeTab");
            // Each main window another test shows reads the configuration into the one application again:
            // its chunks and buttons then stand more than once, the first as the first read made it.
            return home.RibbonChunks.First(c => c.ID == "HomeEditChunk");
        }

        private static UiRibbonChunkItem Button(UiRibbonChunk chunk, string id)
        {
            UiRibbonChunkItem button = chunk.RibbonChunkItems.First(i => i.ID == id);
            Assert.NotNull(button.Action);
            return button;
        }

        [Fact]
        public void SelectAllDeleteAndUndoOfTheHomeTabWorkOnTheFocusedTextBox()
        {
            UiRibbonChunk edit = LoadEditChunkOfTheViewersConfiguration();

            using (var form = new Form())
            {
                var textBox = new TextBox { Text = "Quadri", Dock = DockStyle.Top };
                form.Controls.Add(textBox);
                form.Show();
                form.Activate();
                textBox.Focus();
                Application.DoEvents();

                Button(edit, "HomeSelectAllButton").PerformClick();
                Assert.Equal(6, textBox.SelectionLength);

                Button(edit, "HomeDeleteButton").PerformClick();
                Assert.Equal(string.Empty, textBox.Text);

                Button(edit, "HomeUndoButton").PerformClick();
                Assert.Equal("Quadri", textBox.Text);

                // Away from the text box the focused window is asked for through Windows' user32,
                // which Mono lacks: then there is nothing to undo.
                var button = new Button { Text = "Quadri", Dock = DockStyle.Bottom };
                form.Controls.Add(button);
                button.Focus();
                Application.DoEvents();
                Assert.False(Button(edit, "HomeUndoButton").Action.IsAllowedToRun());
            }
        }
    }
}

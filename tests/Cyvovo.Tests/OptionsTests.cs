using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Properties;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The options dialog as the viewer's backstage opens it: the program's option pages by
    /// category, each page's values applied to the settings with OK.
    /// </summary>
    public class OptionsTests
    {
        [Fact]
        public void OptionsOfTheBackstageShowThePagesAndOkSavesTheirSettings()
        {
            ApplicationBase application = ApplicationBase.Instance;
            if (application?.UI == null)
            {
                application = new RibbonConfigurationTests.TestApplication();
                Assert.True(application.Start(new string[0]));
            }
            if (application.GetService(typeof(ApplicationOptionsManager)) == null)
            {
                ServiceManager.Instance.AddService(typeof(ApplicationOptionsManager), new ApplicationOptionsManager());
            }
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration", "Default", "Application.xml");
            Assert.True(application.LoadConfiguration(path));
            UiRibbonApplicationMenu backstage = application.UI.RibbonManager.FindRibbon("QuadriViewerRibbon").FindRibbonApplicationMenu("QuadriViewerBackstage");
            UiRibbonChunkItem options = backstage.MenuItems.Single(i => i.ID == "OptionsMainMenuItem");
            Assert.NotNull(options.Action);

            string formatBefore = Settings.Default.CaptureWindow_ImageFormat;
            string[] categories = null;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<AppOptionForm>().FirstOrDefault();
                if (dialog == null)
                    return;
                timer.Stop();
                var categoryList = dialog.Controls.OfType<ListBox>().Single();
                categories = categoryList.Items.Cast<string>().ToArray();

                dialog.SetCategory(Resources.Windows);
                var capture = dialog.Controls.Find("cmbImageFormat", true).OfType<ComboBox>().Single();
                capture.SelectedItem = "JPG";
                dialog.Controls.Find("cmbClipboard", true).OfType<ComboBox>().Single().SelectedIndex = 0;
                ((Button)dialog.AcceptButton).PerformClick();
            };
            timer.Start();
            try
            {
                options.PerformClick();
            }
            finally
            {
                timer.Dispose();
            }

            try
            {
                Assert.NotNull(categories);
                Assert.Contains(Resources.Windows, categories);
                Assert.Equal("JPG", Settings.Default.CaptureWindow_ImageFormat);
                Assert.Equal("Clipboard", Settings.Default.CaptureWindow_Clipboard);
            }
            finally
            {
                Settings.Default.CaptureWindow_ImageFormat = formatBefore;
                Settings.Default.Save();
            }
        }
    }
}

using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using DevExpress.XtraBars.Ribbon;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core.Licensing;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.Properties;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The start of the viewer.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void TextsAndPicturesOfTheStartComeFromTheProgramsResources()
        {
            Assert.Equal("Quadri Viewer", Resources.NovapointViewerTitle);
            Assert.Contains("{0}", Resources.FolderLengthTooLongMsg);
            Assert.NotNull(Resources.Appl_Icon_48_24_16);
            Assert.NotNull(Resources.embarrassed_100_error);
        }

        [Fact]
        public void LanguageCodeGivesTheUserInterfaceCultureAndConfigurationTheCountry()
        {
            var norwegian = new NovapointEnvironment(NovapointLicenseModeEnum.ViewerOnly, "0.0", "NOR", "NOR");
            Assert.Equal("no", norwegian.UiCulture.Name);
            Assert.Equal("NOR", norwegian.CountryCode);
            Assert.Equal("en", norwegian.UiCultureFallbacks.Last().Name);

            var unknown = new NovapointEnvironment(NovapointLicenseModeEnum.ViewerOnly, "0.0", "XYZ", "US");
            Assert.Equal("en-GB", unknown.UiCulture.Name);
            Assert.Equal(new[] { "en" }, unknown.UiCultureFallbacks.Select(c => c.Name));
        }

        [Fact]
        public void DefaultConversionRuleOfTheUsersFolderIsFoundVersionFirst()
        {
            var folder = Path.Combine(Path.GetTempPath(), "StartTests_" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                File.WriteAllText(Path.Combine(folder, "SOSI_QUADRI.xml"), "<Conversion />");
                File.WriteAllText(Path.Combine(folder, "SOSI_QUADRI_4.5.xml"), "<Conversion />");
                var manager = new ConversionFileManager { MyConfigFilesFolder = folder };

                Assert.Equal(Path.Combine(folder, "SOSI_QUADRI_4.5.xml"), manager.GetDefaultConversionFile("SOSI", "QUADRI", "4.5"));
                Assert.Equal(Path.Combine(folder, "SOSI_QUADRI.xml"), manager.GetDefaultConversionFile("SOSI", "QUADRI", "4.0"));
                Assert.Null(manager.GetDefaultConversionFile("DWG", "QUADRI", ""));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    
        private static void ShowAndPump(Form form)
        {
            form.Show();
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Watches the viewer started in its own application domain: once its main window is shown,
        /// notes the ribbon's tabs and the windows shown (the start page, as the layout has it) and leaves by the
        /// program's Exit action.
        /// </summary>
        private class MainWindowProbe : MarshalByRefObject
        {
            public string[] Tabs { get; private set; }

            public string[] Windows { get; private set; }

            public bool MainWindowClosed { get; private set; }

            public void ExitWhenShown()
            {
                File.Delete(QuadriForWindowsForm.SessionFilename);
                var timer = new Timer { Interval = 200 };
                timer.Tick += (sender, e) =>
                {
                    var mainForm = ApplicationBase.Instance?.MainForm as QuadriForWindowsForm;
                    if (mainForm == null || !mainForm.Visible)
                        return;
                    timer.Stop();
                    Tabs = mainForm.Ribbon.Pages.Cast<RibbonPage>().Select(p => p.Text).ToArray();
                    Windows = ApplicationBase.Instance.UI.WindowManager.Windows.Where(w => w.Visible).Select(w => w.GetType().Name).ToArray();
                    mainForm.FormClosed += (s, a) => MainWindowClosed = true;
                    ApplicationBase.Exit();
                };
                timer.Start();
            }
        }

        [Fact]
        public void TheViewerStartsWithItsMainWindowAndRibbonAndExitsFromIt()
        {
            // The program runs as its own executable, beside its configuration.
            using (var viewer = new ViewerDomain())
            {
                var probe = viewer.Create<MainWindowProbe>();
                probe.ExitWhenShown();
                viewer.Run();

                Assert.Contains("HOME", probe.Tabs);
                Assert.Contains("VIEW", probe.Tabs);
                Assert.Contains("StartPage", probe.Windows);
                Assert.True(probe.MainWindowClosed);
                Assert.False(File.Exists(QuadriForWindowsForm.SessionFilename));
            }
        }

        [Fact]
        public void AWindowLeftOpenByAnEndedSessionMarksTheNextStartAsAbnormal()
        {
            File.Delete(QuadriForWindowsForm.SessionFilename);
            // Each window reads the viewer's configuration into the application another test made: its tools need the model.
            if (ApplicationBase.Instance != null)
                RibbonConfigurationTests.TestApplication.RestoreShareToolAction(ApplicationBase.Instance);
            using (RibbonConfigurationTests.TestApplication.ConfigureModel(ApplicationBase.Instance))
            using (var crashed = new QuadriForWindowsForm())
            {
                ShowAndPump(crashed);
                Assert.False(crashed.PreviousSessionEndedAbnormally);
                Assert.True(File.Exists(QuadriForWindowsForm.SessionFilename));

                // The first window is never closed, as when its program is killed. Each window reads the configuration once,
                // as the viewer's one window does: its tools register their task result providers in a registry of its own.
                using (RibbonConfigurationTests.TestApplication.ConfigureModel(ApplicationBase.Instance))
                using (var next = new QuadriForWindowsForm())
                {
                    ShowAndPump(next);
                    Assert.True(next.PreviousSessionEndedAbnormally);
                    next.Close();
                }
                Assert.False(File.Exists(QuadriForWindowsForm.SessionFilename));

                using (RibbonConfigurationTests.TestApplication.ConfigureModel(ApplicationBase.Instance))
                using (var clean = new QuadriForWindowsForm())
                {
                    ShowAndPump(clean);
                    Assert.False(clean.PreviousSessionEndedAbnormally);
                    clean.Close();
                }
                crashed.Hide();
            }
            // The windows read the viewer's configuration into the test application: its extension manager's action
            // and server actions stand aside there, as LoadViewerConfiguration has it.
            if (ApplicationBase.Instance != null)
                RibbonConfigurationTests.TestApplication.SetViewerActionsAside(ApplicationBase.Instance);
        }
    }
}

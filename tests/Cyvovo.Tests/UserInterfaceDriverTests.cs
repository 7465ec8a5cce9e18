using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.IO;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.DivElements;
using Cyvovo.Core.UI.Driver;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core.Licensing;
using DevExpress.XtraBars.Ribbon;
using Moq;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The user interface driver of the main window: with the DevExpress controls the application
    /// configuration chooses, the ribbon read from the configuration is shown by the DevExpress
    /// ribbon, with a page for each tab, a group for each chunk and an item for each button, and
    /// the application menu as its backstage; a window is a tab of the client area, a view a dock
    /// panel; the status bar is the ribbon's status bar.
    /// </summary>
    public class UserInterfaceDriverTests
    {
        private class DriverApplication : ApplicationBase
        {
            private readonly ApplicationClientArea m_ClientArea = new ApplicationClientArea { Dock = DockStyle.Fill };

            /// <summary>As the viewer has from its start, the application has its environment: the actions ask its
            /// feature toggles on every idle update.</summary>
            public DriverApplication()
            {
                Environment = new NovapointEnvironment(NovapointLicenseModeEnum.ViewerOnly, "0.0", "ENU", "Norway");
            }

            public override void OnStart(CommandLineInterpreter commandLine)
            {
            }

            public override CommandLineInterpreter OnInterpretArgs(string[] args)
            {
                var commandLine = new NovapointCommandLineInterpreter();
                commandLine.Interpret(args);
                return commandLine;
            }

            public override bool OnInitConfiguration()
            {
                // As the viewer does: the debug settings come from the command line.
                DebugSettings = new NovapointDebugSettings((NovapointCommandLineInterpreter)CommandLine, new FeatureToggles());
                return true;
            }

            public override IDataManager OnCreateDataManager()
            {
                return new DataManager();
            }

            public override ConfigurationBase Configuration
            {
                get { return null; }
            }

            protected override Form OnCreateMainForm()
            {
                var form = new Form();
                form.Controls.Add(m_ClientArea);
                return form;
            }

            protected override UiDriver OnCreateUserInterfaceDriver(UiManager uiManager)
            {
                return new DivElementsDriver(uiManager, m_ClientArea);
            }
        }

        private const string Configuration = @"<?xml version=""1.0"" encoding=""utf-8""?>
<Application xmlns=""Cyvovo.Core.Application"">
  <SectionHandlers>
    <SectionHandler SectionName=""Ribbons"" ClassID=""Cyvovo.Core.UI.Configuration.RibbonSectionHandler, Cyvovo.Novapoint"" />
  </SectionHandlers>
  <UI xmlns=""Cyvovo.Core.UI.Config"">
    <Ribbons>
      <Ribbon ID=""DriverRibbon"" Text=""Main"">
        <ApplicationMenu ID=""DriverBackstage"" ExitButtonText=""Exit"">
          <ApplicationMenuItem ID=""OpenMainMenuItem"" Text=""Open"" PopupHeading=""Open"" IsBackstageEmbedded=""true"" />
          <ApplicationMenuItem ID=""AccountMenuItem"" Text=""Account"" PopupHeading=""Account"" IsBackstageEmbedded=""true"" />
          <ApplicationMenuItem ID=""ExitMainMenuItem"" Text=""Exit"" PopupHeading=""Exit"" ActionID=""Cyvovo.Core.Application.ApplicationBase.ExitFromBackstage"" CloseBackstageBeforeActionMethod=""true"" />
        </ApplicationMenu>
        <RibbonTab ID=""HomeTab"" Text=""Home"">
          <RibbonChunk ID=""FileChunk"" Text=""File"">
            <RibbonButton ID=""HelpButton"" Text=""Help"" />
          </RibbonChunk>
        </RibbonTab>
      </Ribbon>
    </Ribbons>
  </UI>
</Application>";

        [Fact]
        public void ConfiguredRibbonAndTheWindowsAndViewsAreShownWithDevExpress()
        {
            Assert.True(DevExpressMigrationSwitch.isDevExpressRibbonAndWindows());
            // The program sets up its access manager (sign-in) before the main window is built.
            if (ApplicationBase.AccessManager == null)
            {
                typeof(AccessManagerBase).GetField("m_AccessManager", BindingFlags.NonPublic | BindingFlags.Static)
                    .SetValue(null, new Mock<AccessManagerBase>().Object);
            }
            var application = new DriverApplication();
            Assert.True(application.Start(new string[0]));
            var driver = application.UI.Driver;
            Assert.IsType<DivElementsDriver>(driver);
            Assert.IsType<DevExpressRibbonDriver>(driver.RibbonDriver);
            Assert.IsType<DevExpressWindowDriver>(driver.WindowDriver);
            Assert.IsType<DevExpressStatusbarDriver>(driver.StatusbarDriver);

            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, Configuration);
                Assert.True(application.LoadConfiguration(path));
            }
            finally
            {
                File.Delete(path);
            }

            RibbonControl control = application.MainForm.Controls.OfType<RibbonControl>().Single();
            RibbonPage page = Assert.Single(control.Pages.Cast<RibbonPage>());
            // Tab captions are shown in capitals.
            Assert.Equal("HOME", page.Text);
            RibbonPageGroup group = Assert.Single(page.Groups.Cast<RibbonPageGroup>());
            Assert.Equal("File", group.Text);
            Assert.Equal("Help", Assert.Single(group.ItemLinks.Cast<DevExpress.XtraBars.BarItemLink>()).Item.Caption);

            // A window opens as a tab of the client area, a view in a dock panel.
            var window = new Cyvovo.Core.UI.Forms.UiWindowBase { Text = "Plan" };
            application.UI.WindowManager.Windows.Add(window);
            var view = new Cyvovo.Core.UI.Forms.UiViewBase { Text = "Properties", OnScreen = true };
            application.UI.WindowManager.Views.Add(view);
            Assert.Equal(1, driver.WindowDriver.WindowsCount);
            Assert.Equal(1, driver.WindowDriver.ViewsCount);
            Assert.True(driver.WindowDriver.FindOpenStatus(view));
            // A view the layout leaves off the screen opens when it is opened, and closes when it is hidden (docked
            // on a shown form of its own: Mono tells a form on a form not shown of no change of its visibility).
            DevExpress.XtraBars.Docking.DockManager docks = ((DivElementsDriver)driver).DevExDockManager;
            Control mainForm = docks.Form;
            using (var form = new Form())
            {
                docks.Form = form;
                form.Show();
                var closed = new Cyvovo.Core.UI.Forms.UiViewBase { Text = "Segments" };
                application.UI.WindowManager.Views.Add(closed);
                Assert.False(closed.IsOpen);
                closed.Open();
                Assert.True(closed.IsOpen);
                closed.Hide();
                Assert.False(closed.IsOpen);
                application.UI.WindowManager.Views.Remove(closed);
                docks.Form = mainForm;
            }
            var tabs = application.MainForm.Controls.OfType<ApplicationClientArea>().Single().Controls.OfType<TabControl>().Single();
            Assert.Equal("Plan", Assert.Single(tabs.TabPages.Cast<TabPage>()).Text);

            // The status bar of the model is shown in the ribbon's status bar.
            application.UI.StatusbarManager.Statusbar = new UiStatusbar();
            application.UI.StatusbarManager.SetStatusbarText("Ready");
            Assert.Contains("Ready", control.StatusBar.ItemLinks.Cast<DevExpress.XtraBars.BarItemLink>().Select(l => l.Item.Caption));

            // The application menu is the backstage, with a tab for each of its items, headed as
            // the configuration says.
            var backstage = Assert.IsAssignableFrom<BackstageViewControl>(control.ApplicationButtonDropDownControl);
            Assert.Equal(new[] { "Open", "Account", "Exit" }, backstage.Items.OfType<BackstageViewItemBase>().Select(i => i.Caption));
        }
    }
}

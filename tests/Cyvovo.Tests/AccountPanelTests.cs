using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI.DivElements;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core.UI;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The account page of the viewer's backstage: opened without a licence, the backstage shows
    /// it, and it offers the sign-in.
    /// </summary>
    public class AccountPanelTests
    {
        /// <summary>
        /// Watches the viewer started in its own application domain: once its main window is shown,
        /// opens the backstage, notes the account page's sign-in button and leaves by Exit.
        /// </summary>
        private class BackstageProbe : MarshalByRefObject
        {
            public string SignInText { get; private set; }

            public void OpenBackstageWhenShown()
            {
                var timer = new Timer { Interval = 200 };
                timer.Tick += (sender, e) =>
                {
                    Form mainForm = ApplicationBase.Instance?.MainForm;
                    if (mainForm == null || !mainForm.Visible)
                        return;
                    timer.Stop();
                    try
                    {
                        DevExpressRibbonDriver.OpenBackstage();
                        AccountPanel panel = ApplicationBase.Instance.UI.Driver.RibbonDriver.Backstage.ActiveTabControls.OfType<AccountPanel>().SingleOrDefault();
                        Button signIn = panel?.Controls.Find("m_signInButton", true).OfType<Button>().SingleOrDefault();
                        SignInText = signIn != null && signIn.Visible ? signIn.Text : null;
                    }
                    catch (Exception ex)
                    {
                        SignInText = ex.ToString();
                    }
                    finally
                    {
                        ApplicationBase.Exit();
                    }
                };
                timer.Start();
            }
        }

        [Fact]
        public void TheBackstageOfAViewerWithoutLicenceShowsTheAccountPageWithItsSignIn()
        {
            string program = typeof(NovapointViewer).Assembly.Location;
            var domain = AppDomain.CreateDomain("Viewer", null, new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(program), ConfigurationFile = program + ".config" });
            try
            {
                var probe = (BackstageProbe)domain.CreateInstanceAndUnwrap(typeof(BackstageProbe).Assembly.FullName, typeof(BackstageProbe).FullName);
                probe.OpenBackstageWhenShown();
                domain.ExecuteAssembly(program, new[] { "--language", "ENU", "--config", "NOR" });

                Assert.Equal("Sign In", probe.SignInText);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    }
}

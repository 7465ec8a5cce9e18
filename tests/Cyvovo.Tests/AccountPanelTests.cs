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
        private class BackstageProbe : ViewerJob
        {
            public string SignInText { get; private set; }

            protected override void Run()
            {
                DevExpressRibbonDriver.OpenBackstage();
                AccountPanel panel = ApplicationBase.Instance.UI.Driver.RibbonDriver.Backstage.ActiveTabControls.OfType<AccountPanel>().SingleOrDefault();
                Button signIn = panel?.Controls.Find("m_signInButton", true).OfType<Button>().SingleOrDefault();
                SignInText = signIn != null && signIn.Visible ? signIn.Text : null;
            }
        }

        [Fact]
        public void TheBackstageOfAViewerWithoutLicenceShowsTheAccountPageWithItsSignIn()
        {
            using (var viewer = new ViewerDomain())
            {
                var probe = viewer.Create<BackstageProbe>();
                probe.RunWhenShown();
                viewer.Run();

                Assert.True(probe.Error == null, probe.Error);
                Assert.Equal("Sign In", probe.SignInText);
            }
        }
    }
}

/*
 * Shows the account page in the backstage: sign-in state, the current user, web links, license
 * information and a count of old worksets. The constructor fills every control once and subscribes
 * to the access manager's AccessChanged event, so UpdateText and UpdateImage run again whenever
 * access changes. The buttons call SignIn, SwitchUser or SignOut; the first two run on a worker
 * task through SignInAsync, which logs the outcome, reports failures and signs out after invalid
 * credentials. UpdateText chooses between four layouts depending on sign-in and license state.
 * ShowAccountPanelInBackstage is the action entry point that creates or reuses the panel and sets
 * whether sign-out is enabled.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core.Actions;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Novapoint.QuadriDCM;
using Cyvovo.Novapoint.Core.Licensing;
using Cyvovo.Core.UI;

namespace Cyvovo.Novapoint.Core.UI
{
    public partial class AccountPanel : UserControl
    {
        /// <summary>
        /// Matches the parameterless access manager methods that return an IAccessResult, so SignIn
        /// and SwitchUser can share the one logging and error path in SignInAsync.
        /// </summary>
        private delegate IAccessResult SignInMethod();

        /// <summary>
        /// Full name of the action that the worksets link looks up in the ActionManager; if no
        /// action is registered under this name, clicking the link does nothing.
        /// </summary>
        private const string SERVERACTIONS_REMOVEWORKSETFORM = "Cyvovo.Novapoint.Core.Server.UI.ServerActions.RemoveWorksets";

        /// <summary>
        /// One logger for the class, named after the declaring type found by reflection.
        /// </summary>
        private static readonly ILog m_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Stored as LinkData on m_linkLabel in both the signed-in and not-licensed layouts, so
        /// m_linkLabel_LinkClicked can open it.
        /// </summary>
        private static readonly Uri MY_PROFILE_URL = new Uri("https://myprofile.brimeto.com");

        /// <summary>
        /// Background applied to the whole panel in the constructor.
        /// </summary>
        private static System.Drawing.Color BackstageDefinitionsWhiteWhite = System.Drawing.Color.FromArgb(243, 243, 247);

        /// <summary>
        /// InitializeComponent must run first because the update methods write to the designer
        /// controls. SetOldWorksetsText is async void, so the constructor continues after it shows
        /// the "?" placeholder and the real count arrives later.
        /// </summary>
        public AccountPanel()
        {
            InitializeComponent();
            Dock = DockStyle.Fill;
            BackColor = BackstageDefinitionsWhiteWhite;
            SetOldWorksetsText();
            UpdateText();
            UpdateImage();
            Cyvovo.Core.Application.ApplicationBase.AccessManager.AccessChanged += AccessManager_AccessChanged;
        }

        /// <summary>
        /// Detaches the handler from the application-wide AccessChanged event when this object is
        /// finalized.
        /// </summary>
        ~AccountPanel()
        {
            Cyvovo.Core.Application.ApplicationBase.AccessManager.AccessChanged -= AccessManager_AccessChanged;
        }

        /// <summary>
        /// Returns silently when the ribbon has no backstage and throws when more than one account
        /// panel is already on the active tab. EnableControls runs on every call, so the sign-out
        /// state matches whether a binder is open at the moment the page is shown.
        /// </summary>
        [ActionMethod("Account Page", "Shows account page in backstage")]
        public static void ShowAccountPanelInBackstage()
        {
            UiBackstage backstage = Cyvovo.Core.Application.ApplicationBase.Instance.UI.Driver.RibbonDriver.Backstage;
            if (backstage == null)
            {
                return;
            }

            // OfType is deferred, so each Count() and First() below enumerates the tab's controls
            // again.
            IEnumerable<AccountPanel> accountPage = backstage.ActiveTabControls.OfType<AccountPanel>();
            if (accountPage.Count() > 1)
            {
                throw new InvalidOperationException("Multiple account pages found");
            }

            if (accountPage.Count() == 0)
            {
                AccountPanel control = new AccountPanel();
                control.EnableControls();
                // Removes any other controls so the new panel is the only content of the active
                // tab.
                backstage.ActiveTabControls.Clear();
                backstage.ActiveTabControls.Add(control);
            }
            else
            {
                accountPage.First().EnableControls();
            }
        }

        /// <summary>
        /// Runs both refreshes so text, visibility and the profile picture follow the new sign-in
        /// or license state.
        /// </summary>
        private void AccessManager_AccessChanged(object sender, AccessEventArgs e)
        {
            UpdateText();
            UpdateImage();
        }

        /// <summary>
        /// Shared by m_linkLabel and m_linkLabelSubs. Only a link whose LinkData is a Uri opens a
        /// browser; a link with null data, such as a subscriptions link never given a URL, is
        /// ignored.
        /// </summary>
        private void m_linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Uri uri = e.Link.LinkData as Uri;
            if (uri != null)
            {
                LaunchBrowser(uri);
            }
        }

        /// <summary>
        /// The action is executed only when it was found and reports that it is allowed to run;
        /// otherwise the click has no effect.
        /// </summary>
        private void m_cleanupOldWorksetsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ActionBase ServerActionRemoveOldWorkset = Cyvovo.Core.Application.ApplicationBase.Instance.ActionManager.Find(SERVERACTIONS_REMOVEWORKSETFORM);
            if (ServerActionRemoveOldWorkset != null && ServerActionRemoveOldWorkset.IsAllowedToRun())
            {
                ServerActionRemoveOldWorkset.Execute();
            }
        }

        private void m_signInButton_Click(object sender, EventArgs e)
        {
            SignIn();
        }

        private void m_signOutButton_Click(object sender, EventArgs e)
        {
            SignOut();
        }

        private void m_switchUserButton_Click(object sender, EventArgs e)
        {
            SwitchUser();
        }

        /// <summary>
        /// Process.Start is first given the quoted URI itself; any exception from that falls
        /// through to starting explorer.exe with the quoted URI as its argument. An exception from
        /// the second call reaches the click handler.
        /// </summary>
        private void LaunchBrowser(Uri uri)
        {
            // ensure quotes in  link
            var link = string.Format("\"{0}\"", uri);
            // launch the default browser and make it display the link
            // The default browser can be configured in Windows Settings/Apps/Default apps i.e. select your browser under the Web browser option.
            try
            {
                System.Diagnostics.Process.Start(link);
            }
            catch
            {
                System.Diagnostics.Process.Start("explorer.exe", link);
            }
        }

        /// <summary>
        /// Keeps scheme, host, port and query from the default access service's sign-in issues link
        /// and replaces its path with "manage". Returns null when there is no default service or it
        /// has no such link.
        /// </summary>
        private Uri GetMyPageUri()
        {
            IAccessLinkInfo linkInfo = Cyvovo.Core.Application.ApplicationBase.AccessManager.GetDefaultAccessService()?.SignInIssuesLink;
            if (linkInfo != null)
            {
                UriBuilder uriBuilder = new UriBuilder(linkInfo.Uri);
                uriBuilder.Path = "manage";
                return uriBuilder.Uri;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// The work is started with Task.Run and not awaited, so the button handler returns at once
        /// and all logging, messages and the fallback sign-out happen on a thread-pool thread. The
        /// UI itself is refreshed through AccessChanged.
        /// </summary>
        private void SignInAsync(SignInMethod method)
        {
            Task.Run(() =>
            {
                IAccessManager accessManager = Cyvovo.Core.Application.ApplicationBase.AccessManager;
                // Logs the delegate's method name, for example SignIn or SwitchUser, with the
                // sign-in state before the call.
                m_log.Debug(string.Format("Before SignInAsync({0}): Signed in = {1}.", method.Method.Name, accessManager.IsSignedIn));
                IAccessResult result = method.Invoke();
                // Success is judged by IsSignedIn after the call, not by the returned result,
                // which may be null in either branch.
                if (accessManager.IsSignedIn)
                {
                    m_log.Debug(string.Format("After SignInAsync({0}): Signed in. Result = {1} (status code = {2} {3}, msg = '{4}'). IsSignedIn = {5}.", method.Method.Name, result?.Status, (int?)result?.StatusCode, result?.StatusCode, result?.Message, accessManager.IsSignedIn));
                }
                else
                {
                    if (result == null)
                    {
                        m_log.Debug(string.Format("After SignInAsync({0}): Failed to sign in. Result = null. IsSignedIn = {1}.", method.Method.Name, accessManager.IsSignedIn));
                    }
                    else
                    {
                        m_log.Debug(string.Format("After SignInAsync({0}): Failed to sign in. Result = {1} (status code = {2} {3}, msg = '{4}'). IsSignedIn = {5}.", method.Method.Name, result?.Status, (int)result.StatusCode, result.StatusCode, result?.Message, accessManager.IsSignedIn));
                        // A 407 status gets the proxy-specific message; every other failing status
                        // code gets the generic one.
                        if (result.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                        {
                            MessageBox.Show(this, global::Cyvovo.Novapoint.Core.UI.Properties.Resources.SignInFailedBecauseProxyAuthenticationIsMissingOrWrong);
                        }
                        else
                        {
                            MessageBox.Show(this, global::Cyvovo.Novapoint.Core.UI.Properties.Resources.SignInFailedForUnknownReason);
                        }
                    }
                }
                // If we failed to sign in to the selected environment, we sign out from the current environment. We do this because the selected environment
                // it the one that will be used when trying to open some existing binders or using "Select User" dialog.
                if (AccessStatus.InvalidCredentials == result?.Status)
                {
                    m_log.Debug(string.Format("SignInAsync(" + method.Method.Name + "): Sign out because sign-in failed."));
                    accessManager.SignOut(false);
                }

            });
        }

        /// <summary>
        /// Passes the access manager's SignIn method group as the SignInMethod delegate.
        /// </summary>
        private void SignIn()
        {
            SignInAsync(Cyvovo.Core.Application.ApplicationBase.AccessManager.SignIn);
        }

        /// <summary>
        /// Same path as SignIn but with the access manager's SwitchUser method.
        /// </summary>
        private void SwitchUser()
        {
            SignInAsync(Cyvovo.Core.Application.ApplicationBase.AccessManager.SwitchUser);
        }

        /// <summary>
        /// Runs synchronously on the caller's thread. Returns true when the access manager reports
        /// not signed in after the call, whatever the result says; the click handler ignores the
        /// return value.
        /// </summary>
        private bool SignOut()
        {
            IAccessManager accessManager = Cyvovo.Core.Application.ApplicationBase.AccessManager;
            IAccessResult result = accessManager.SignOut(false);
            if (!accessManager.IsSignedIn)
            {
                m_log.Debug(string.Format("Signed out. Result = {0} (status code = {1} {2}, msg = '{3}'). IsSignedIn = {4}.", result?.Status, (int?)result?.StatusCode, result?.StatusCode, result?.Message, accessManager.IsSignedIn));
                return true;
            }
            else
            {
                if (result == null)
                {
                    m_log.Debug(string.Format("Failed to sign out. Result = null. IsSignedIn = {0}.", accessManager.IsSignedIn));
                }
                else
                {
                    m_log.Debug(string.Format("Failed to sign out. Result = {0} (status code = {1} {2}, msg = '{3}'). IsSignedIn = {4}.", result?.Status, (int)result.StatusCode, result.StatusCode, result?.Message, accessManager.IsSignedIn));
                }
                return false;
            }
        }

        /// <summary>
        /// SuspendLayout and ResumeLayout bracket all edits so the many text and visibility changes
        /// cause one layout pass.
        /// </summary>
        private void UpdateText()
        {
            SuspendLayout();
            m_pageHeadingLabel.Text = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.AccountPanelHeading;
            m_signInExplanationLabel.Text = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.SignInExplanation;
            m_signInButton.Text = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.SignInText;
            m_signOutButton.Text = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.SignOut;
            // Sign-in and sign-out are never visible together, so sign-out takes the sign-in
            // button's position; switch-user then sits 10 pixels to its right. With designer
            // sizes: sign-out at 82, width 81, right edge 163, so switch-user goes to 173.
            m_signOutButton.Left = m_signInButton.Left;
            m_switchUserButton.Text = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.SwitchUser;
            m_switchUserButton.Left = m_signOutButton.Right + 10;

            IAccessManager accessManager = Cyvovo.Core.Application.ApplicationBase.AccessManager;
            // Four layouts: signed in; licensed but not signed in under the viewer product name;
            // licensed but not signed in otherwise; and neither signed in nor licensed.
            if (accessManager.IsSignedIn)
            {
                m_subHeadingLabel.Text = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.AccountPanelSubHeadingUserInfo;
                // Shows the user's full name and sign-in name on two lines.
                m_textLabel.Text = accessManager.CurrentUser.FullName + "\n" + accessManager.CurrentUser.SignInName;
                m_linkLabel.Visible = true;
                m_linkLabel.Text = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.MyPageLinkText;
                m_linkLabel.Links.Clear();
                // The link range covers the whole text, so a click anywhere on it carries the
                // profile Uri.
                m_linkLabel.Links.Add(0, m_linkLabel.Text.Length, MY_PROFILE_URL);
                // If environment has MyBrimeto Subscriptions link configured, add subscriptions link and make it visible.
                if (!string.IsNullOrWhiteSpace(Cyvovo.Core.Application.ApplicationBase.Instance.Environment.EnvironmentInfo.MyBrimetoSubscriptionsUrl))
                {
                    // new Uri throws for a string that is not a valid absolute URI, which would
                    // stop this update.
                    Uri myBrimetoSubscriptionsUri = new Uri(Cyvovo.Core.Application.ApplicationBase.Instance.Environment.EnvironmentInfo.MyBrimetoSubscriptionsUrl);
                    m_linkLabelSubs.Visible = true;
                    m_linkLabelSubs.Links.Clear();
                    m_linkLabelSubs.Links.Add(0, m_linkLabelSubs.Text.Length, myBrimetoSubscriptionsUri);
                }
                m_signInButton.Visible = false;
                m_signOutButton.Visible = true;
                m_signInExplanationLabel.Visible = false;
                m_cleanupOldWorksetsLinkLabel.Visible = true;
                m_signOutDisabledLabel.Visible = true;

                m_productInfoSubHeadingLabel.Text = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.AccountPanelSubHeadingProductInfo;
                m_licenseStatusLabel.Text = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.AccountPanelLicenseStatus;
                m_licenseSystemLabel.Text = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.AccountPanelLicenseSystem;
                m_licenseStatusValueLabel.Text = GetLicenseStatusString();
                m_licenseSystemValueLabel.Text = GetLicenseSystemString();
                // Signed-in users see no days-remaining caption or value; both texts are cleared.
                m_licenseDaysRemainingLabel.Text = "";
                m_licenseDaysRemainingValueLabel.Text = "";
                m_changeLicenseSystemLinkLabel.Text = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.AccountPanelChangeLicenseSystem;
                m_changeLicenseSystemLinkLabel.Links.Clear();
                m_changeLicenseSystemLinkLabel.Links.Add(0, m_changeLicenseSystemLinkLabel.Text.Length, null);
            }
            else if (accessManager.IsLicensed && System.Windows.Forms.Application.ProductName == "QuadriViewer")
            {
                m_subHeadingLabel.Text = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.AccountPanelSubHeadingUserInfo;
                m_textLabel.Text = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.AccountPanelSubHeadingNotLoggedIn;
                m_linkLabel.Visible = false;
                m_linkLabelSubs.Visible = false;
                m_signInButton.Visible = true;
                m_signOutButton.Visible = false;
                m_switchUserButton.Visible = false;
                m_signInExplanationLabel.Visible = true;
                m_cleanupOldWorksetsLinkLabel.Visible = false;
                m_signOutDisabledLabel.Visible = false;
                m_productInfoSubHeadingLabel.Text = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.AccountPanelSubHeadingProductInfo;
                m_licenseStatusLabel.Text = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.AccountPanelLicenseStatus;
                m_licenseSystemLabel.Text = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.AccountPanelLicenseSystem;
                m_licenseStatusValueLabel.Text = GetLicenseStatusString();
                m_licenseSystemValueLabel.Text = GetLicenseSystemString();
                // This layout hides the days-remaining pair instead of filling it.
                m_licenseDaysRemainingLabel.Visible = false;
                m_licenseDaysRemainingValueLabel.Visible = false;
                m_changeLicenseSystemLinkLabel.Text = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.AccountPanelChangeLicenseSystem;
                m_changeLicenseSystemLinkLabel.Links.Clear();
                m_changeLicenseSystemLinkLabel.Links.Add(0, m_changeLicenseSystemLinkLabel.Text.Length, null);

            }
            else if (accessManager.IsLicensed)
            {
                m_subHeadingLabel.Text = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.AccountPanelSubHeadingUserInfo;
                m_textLabel.Text = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.AccountPanelSubHeadingOfflineMode;
                m_linkLabel.Visible = false;
                m_linkLabelSubs.Visible = false;
                m_signInButton.Visible = true;
                m_signOutButton.Visible = false;
                m_switchUserButton.Visible = false;
                m_signInExplanationLabel.Visible = true;
                m_cleanupOldWorksetsLinkLabel.Visible = false;
                m_signOutDisabledLabel.Visible = false;
                m_productInfoSubHeadingLabel.Text = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.AccountPanelSubHeadingProductInfo;
                m_licenseStatusLabel.Text = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.AccountPanelLicenseStatus;
                m_licenseSystemLabel.Text = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.AccountPanelLicenseSystem;
                m_licenseStatusValueLabel.Text = GetLicenseStatusString();
                m_licenseSystemValueLabel.Text = GetLicenseSystemString();
                m_licenseDaysRemainingLabel.Text = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.LicenseDaysRemaining;
                // A non-empty value only comes when the license is valid offline; an empty value
                // hides the caption so no bare heading remains.
                m_licenseDaysRemainingValueLabel.Text = GetLicenseDaysRemaining();
                if (String.IsNullOrEmpty(m_licenseDaysRemainingValueLabel.Text))
                {
                    m_licenseDaysRemainingLabel.Visible = false;
                }
                m_changeLicenseSystemLinkLabel.Text = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.AccountPanelChangeLicenseSystem;
                m_changeLicenseSystemLinkLabel.Links.Clear();
                m_changeLicenseSystemLinkLabel.Links.Add(0, m_changeLicenseSystemLinkLabel.Text.Length, null);

            }
            else
            {
                m_subHeadingLabel.Text = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.AccountPanelSubHeadingSignIn;
                m_textLabel.Text = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.NeedToSignInText;
                m_linkLabel.Visible = true;
                m_linkLabel.Text = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.CreateBrimetoIdLinkText;
                m_linkLabel.Links.Clear();
                m_linkLabel.Links.Add(0, m_linkLabel.Text.Length, MY_PROFILE_URL);
                m_linkLabelSubs.Visible = false;
                m_signInButton.Visible = true;
                m_signOutButton.Visible = false;
                m_switchUserButton.Visible = false;
                m_signInExplanationLabel.Visible = true;
                m_cleanupOldWorksetsLinkLabel.Visible = false;
                m_signOutDisabledLabel.Visible = false;
                // Without sign-in or license, every product-information text is blanked and the
                // change-license link keeps no link ranges.
                m_productInfoSubHeadingLabel.Text = "";
                m_licenseStatusLabel.Text = "";
                m_licenseSystemLabel.Text = "";
                m_licenseStatusValueLabel.Text = "";
                m_licenseSystemValueLabel.Text = "";
                m_licenseDaysRemainingLabel.Text = "";
                m_licenseDaysRemainingValueLabel.Text = "";
                m_changeLicenseSystemLinkLabel.Text = "";
                m_changeLicenseSystemLinkLabel.Links.Clear();
            }

            // Switch user is not offered.
            m_switchUserButton.Visible = false;

            // Value labels start at the rightmost edge of the three caption labels, hidden or not.
            // With designer sizes: status 22+110=132, system 22+119=141, days remaining
            // 22+126=148, so all values start at 148.
            int labelRight = System.Math.Max(m_licenseStatusLabel.Right, System.Math.Max(m_licenseSystemLabel.Right, m_licenseDaysRemainingLabel.Right));
            m_licenseStatusValueLabel.Left = labelRight;
            m_licenseSystemValueLabel.Left = labelRight;
            m_licenseDaysRemainingValueLabel.Left = labelRight;

            ResumeLayout();
        }

        /// <summary>
        /// Signed in, the headings move right of the profile picture; signed out, the picture is
        /// hidden and they align with m_linkLabel. With designer sizes that is 82+70+10=162 against
        /// 80.
        /// </summary>
        private void UpdateImage()
        {
            int labelLeft;
            IAccessManager accessManager = Cyvovo.Core.Application.ApplicationBase.AccessManager;
            if (accessManager.IsSignedIn)
            {
                m_pictureBox.Visible = true;
                labelLeft = m_pictureBox.Right + 10;
                // Appends the query path to whatever path the environment's URL already has; the
                // query passes the user ID and the picture box width, 70 with designer sizes, as
                // the maximum image width.
                UriBuilder uriBuilder = new UriBuilder(((Cyvovo.Core.Application.EnvironmentBase)Novapoint.Instance.Environment).EnvironmentInfo.TcpsUrl);
                uriBuilder.Path += "RunQuery/image/VPS_User.GetProfileImage";
                uriBuilder.Query = string.Format("BrimetoUUID={0}&MaxWidth={1}", accessManager.CurrentUser.ID, m_pictureBox.Width);
                // Setting ImageLocation makes the PictureBox load the image from that address.
                m_pictureBox.ImageLocation = uriBuilder.Uri.ToString();
            }
            else
            {
                m_pictureBox.Visible = false;
                labelLeft = m_linkLabel.Left;
            }
            m_subHeadingLabel.Left = labelLeft;
            m_textLabel.Left = labelLeft;
        }

        /// <summary>
        /// Sign-out and switch-user are blocked while a binder is open, and the explanation label
        /// says why; with no binder the label text is emptied.
        /// </summary>
        private void EnableControls()
        {
            m_signOutButton.Enabled = !Novapoint.HasCurrentBinder;
            m_switchUserButton.Enabled = !Novapoint.HasCurrentBinder;
            if (m_signOutButton.Enabled)
            {
                m_signOutDisabledLabel.Text = "";
            }
            else
            {
                m_signOutDisabledLabel.Text = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.CannotSignOutOrSwitchUserWhenABinderIsOpen;
            }
        }

        /// <summary>
        /// Maps the license mode to a display string; NONE and any mode not listed give an empty
        /// string.
        /// </summary>
        private string GetLicenseSystemString()
        {
            switch (Novapoint.Instance.NovapointLicense.LicenseMode)
            {
                case NovapointLicenseModeEnum.CONCURRENT:
                    return global::Cyvovo.Novapoint.Core.UI.Properties.Resources.LicenseSystem_FlexLM;
                case NovapointLicenseModeEnum.SINGLE_USER:
                    return global::Cyvovo.Novapoint.Core.UI.Properties.Resources.LicenseSystem_Free;
                case NovapointLicenseModeEnum.SAAS:
                    return global::Cyvovo.Novapoint.Core.UI.Properties.Resources.LicenseSystem_SAAS;
                case NovapointLicenseModeEnum.NONE:
                default:
                    return "";
            }
        }

        /// <summary>
        /// Maps the connection status to a display string. NONE counts as valid only when the
        /// product name matches the one checked here; any status not listed is shown as invalid.
        /// </summary>
        private string GetLicenseStatusString()
        {
            string result;

            switch (Novapoint.Instance.NovapointLicense.Status)
            {
                case ConnectStatusEnum.VALID:
                    result = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.LicenseValid;
                    break;
                case ConnectStatusEnum.VALID_OFFLINE:
                    result = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.LicenseValidOffline;
                    break;
                case ConnectStatusEnum.NONE:
                    if (System.Windows.Forms.Application.ProductName == "QuadriViewer")
                    {
                        result = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.LicenseValid;
                        break;
                    }

                    result = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.LicenseInvalid;
                    break;
                default:
                    result = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.LicenseInvalid;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Only an offline-valid license reports days remaining; every other status gives an empty
        /// string, which UpdateText uses to hide the caption.
        /// </summary>
        private string GetLicenseDaysRemaining()
        {
            if (ConnectStatusEnum.VALID_OFFLINE == Novapoint.Instance.NovapointLicense.Status)
                return Novapoint.Instance.NovapointLicense.DaysRemainingUntilExpired.ToString();
            else
                return "";
        }

        /// <summary>
        /// async void, so callers cannot await it. A "?" placeholder is shown at once; the count is
        /// computed on a worker task and written back after the await.
        /// </summary>
        private async void SetOldWorksetsText()
        {
            string worksetsCountString = "?";
            m_cleanupOldWorksetsLinkLabel.Text = string.Format(global::Cyvovo.Novapoint.Properties.Resources.Clean_old_workset_0_old, worksetsCountString);
            m_cleanupOldWorksetsLinkLabel.Links.Clear();
            // One link spanning the full text with null data makes the whole label clickable; the
            // click handler ignores LinkData.
            m_cleanupOldWorksetsLinkLabel.Links.Add(0, m_cleanupOldWorksetsLinkLabel.Text.Length, null);
            await Task.Run(() =>
           {
               // The lambda writes to the captured local; the threshold comes from
               // NovapointConfiguration.
               System.Collections.Generic.List<ServerWorksetFile> worksetToBeRemoved = ServerWorksetHelper.GetWorksetOlderThan(NovapointConfiguration.LookForWorksetsOlderThan);
               if (worksetToBeRemoved.Count == 0)
               {
                   // An empty list substitutes the no-worksets resource text for the number in the
                   // format string.
                   worksetsCountString = global::Cyvovo.Novapoint.Properties.Resources.Clean_old_NoActiveWorkset;
               }
               else
               {
                   worksetsCountString = worksetToBeRemoved.Count.ToString();
               }
           });

            // Link ranges are rebuilt after each text change because the earlier range was sized
            // to the placeholder text's length.
            m_cleanupOldWorksetsLinkLabel.Text = string.Format(global::Cyvovo.Novapoint.Properties.Resources.Clean_old_workset_0_old, worksetsCountString);
            m_cleanupOldWorksetsLinkLabel.Links.Clear();
            m_cleanupOldWorksetsLinkLabel.Links.Add(0, m_cleanupOldWorksetsLinkLabel.Text.Length, null);
        }
    }
}

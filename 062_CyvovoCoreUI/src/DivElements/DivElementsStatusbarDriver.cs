/*
 * Builds a SandRibbon StatusBar on the application's main form and keeps it in step with a
 * UiStatusbar model. OnStatusbarAdded fills a main strip with one stretched message label, and an
 * extended strip with mostly hidden widgets. These are the progress bar, coordinates and height
 * labels, a scale button, a drawing-rule button, three count labels, a sign-in button, a separator
 * and a status button bound to AutoCadMode, each kept in a field. The On...Changed overrides read
 * the model and update the text, visibility and menus of those fields. User input flows back the
 * other way: scale edits, drawing-rule picks, menu clicks and sign-in actions write to the model,
 * the access manager or OnScaleFactorChanged. Most overrides dereference the widget fields, so
 * they rely on OnStatusbarAdded having run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Divelements.SandRibbon;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UI.Driver;
using log4net;
using AutoCompleteMode = System.Windows.Forms.AutoCompleteMode;
using AutoCompleteSource = System.Windows.Forms.AutoCompleteSource;
using Control = System.Windows.Forms.Control;
using MenuItem = Divelements.SandRibbon.MenuItem;
using SuperToolTip = Divelements.SandRibbon.SuperToolTip;
using Timer = System.Windows.Forms.Timer;

namespace Cyvovo.Core.UI.DivElements
{
    public class DivElementsStatusbarDriver : UiStatusbarDriver
    {
        /// <summary>
        /// Starts with no widget tree, so HasStatusbar reports false until OnStatusbarAdded creates
        /// one; m_ActivityIndicatorLabel is readonly, so only the constructor can assign it.
        /// </summary>
        public DivElementsStatusbarDriver()
        {
            DivelementsStatusBar = null;
            m_ActivityIndicatorLabel = null;
        }

        protected override void OnStatusbarAdded(UiStatusbar statusbar)
        {
            // A null model is rejected before any widget is created, so no partial status bar
            // reaches the form.
            if (statusbar == null)
            {
                throw new ArgumentNullException("statusbar");
            }

            DivelementsStatusBar = new StatusBar
                                       {
                                           ShowGripper = true,
                                           Visible = true
                                       };

            var mainStrip = new StatusBarStrip
                                {
                                    DrawSeparators = true,
                                    Stretch = true
                                };

            var extendedStrip = new StatusBarStrip
                                    {
                                        DrawSeparators = true,
                                        ItemSpacing = 0
                                    };

            // The order of these calls is the left-to-right order of the widgets in each strip;
            // AddStatusLabel must come first because SetStatusbarMessage writes to the label it
            // creates.
            AddStatusLabel(statusbar, mainStrip);
            AddProgressBar(statusbar, extendedStrip);
            AddCoordinatesLabel(statusbar, extendedStrip);
            AddHeightLabel(statusbar, extendedStrip);
            AddScaleButton(statusbar, extendedStrip);
            AddDrawingRuleButton(statusbar, extendedStrip);
            AddTaskLabel(statusbar, extendedStrip);
            AddFeaturesLabel(statusbar, extendedStrip);
            AddNetworksLabel(statusbar, extendedStrip);
            AddSigninLabel(statusbar, extendedStrip);
            // The separator is kept in a field so OnAutoCadStatusChanged can show or hide it
            // together with the m_AutoCadButton that follows it.
            m_SeparatorBeforeAutoCad = AddSeparatorImage(statusbar, extendedStrip);
            AddAutoCadLabel(statusbar, extendedStrip);

            DivelementsStatusBar.MainStrip = mainStrip;
            DivelementsStatusBar.ExtendedStrip = extendedStrip;
            // Manager may be null here when FindSandRibbonManager finds no ribbon driver on the
            // parent.
            DivelementsStatusBar.Manager = FindSandRibbonManager();
            ApplicationBase.Instance.MainForm.Controls.Add(DivelementsStatusBar);

            m_DivElementsMainStripLabel.ShowText = true;

            // The base is called only after every widget field is assigned, because the other hook
            // overrides in this class write to those fields.
            base.OnStatusbarAdded(statusbar);
        }

        private void AddNetworksLabel(UiStatusbar statusbar, StatusBarStrip strip)
        {
            // The count is formatted with the invariant culture; the label stays hidden until
            // OnStatusTasksChanged sees a task count other than -1.
            m_DivElementsNetworksLabel = new Label
            {
                Text = statusbar.StatusNetworksNumber.ToString(CultureInfo.InvariantCulture),
                Image = statusbar.NetworksImage,
                LabelAlignment = Alignment.MiddleCenter,
                Visible = false
            };
            strip.Items.Add(m_DivElementsNetworksLabel);

            // The tooltip starts empty; OnStatusNetworksChanged fills its FeatureName with the
            // model's NetworksText.
            m_DivElementsNetworksTooltip = new SuperToolTip(string.Empty);
            m_DivElementsNetworksLabel.ToolTip = m_DivElementsNetworksTooltip;
        }

        private void AddHeightLabel(UiStatusbar statusbar, StatusBarStrip strip)
        {
            // TextSpace reserves a fixed width of 60 for the text; OnStatusCoordinatesChanged
            // shows and hides this label together with the coordinates label.
            m_DivElementsHeightLabel = new Label
                                           {
                                               Text = statusbar.HeightText,                                               
                                               LabelAlignment = Alignment.MiddleCenter,
                                               TextSpace = 60,
                                               Visible = false
                                           };
            strip.Items.Add(m_DivElementsHeightLabel);
        }

        private void AddScaleButton(UiStatusbar statusbar, StatusBarStrip strip)
        {
            // Hidden until OnStatusScaleTextChanged receives non-empty scale text; clicking it
            // opens a popup with a "1:" label beside an editable combo box.
            m_DivElementsScaleButton = new Button
                                           {
                                               Text = statusbar.ScaleText,
                                               Image = statusbar.ScaleImage,
                                               LabelAlignment = Alignment.MiddleCenter,
                                               TextSpace = 60,
                                               DropDownStyle = DropDownStyle.Microsoft,
                                               Visible = false
                                           };

            var layoutPopup = new Popup();

            var scaleComboBox = new WindowsComboBox();
            // Three paths feed the scale: showing the combo copies the current button text into
            // it, picking a list entry sends that value at once, and typing is debounced through
            // m_TypingTimer.
            scaleComboBox.ComboBox.VisibleChanged += ScalesComboBox_Activated;
            scaleComboBox.ComboBox.SelectedValueChanged += ScalesComboBox_ValueChanged;
            scaleComboBox.ComboBox.TextUpdate += ScalesComboBox_TypedValue;
            // The entries are denominators stored as strings, so each of them parses in sendScale;
            // for example picking "500" sends 500.0.
            scaleComboBox.Items.Add("1");
            scaleComboBox.Items.Add("2");
            scaleComboBox.Items.Add("5");
            scaleComboBox.Items.Add("10");
            scaleComboBox.Items.Add("20");
            scaleComboBox.Items.Add("50");
            scaleComboBox.Items.Add("100");
            scaleComboBox.Items.Add("200");
            scaleComboBox.Items.Add("500");
            scaleComboBox.Items.Add("1000");
            scaleComboBox.Items.Add("2000");
            scaleComboBox.Items.Add("5000");
            scaleComboBox.Items.Add("10000");
            scaleComboBox.Items.Add("20000");
            scaleComboBox.Items.Add("50000");
            // SuggestAppend with ListItems completes partly typed text from the entries above,
            // such as "50" toward "500".
            scaleComboBox.ComboBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            scaleComboBox.ComboBox.AutoCompleteSource = AutoCompleteSource.ListItems;

            var scaleTextLabel = new Label { Text = "1:" };
           
            var layout = new StripLayout(new WidgetBase[]{scaleTextLabel, scaleComboBox});
            layoutPopup.Items.Add(layout);
            
            m_DivElementsScaleButton.PopupWidget = layoutPopup;
            strip.Items.Add(m_DivElementsScaleButton);
        }

        private void AddAutoCadLabel(UiStatusbar statusbar, StatusBarStrip strip)
        {
            // Starts hidden; OnAutoCadStatusChanged gives it text and an image. Clicking the
            // button itself and clicking m_StartAutoCadItem both run StartAutoCadClicked.
            m_AutoCadButton = new Button
                                  {
                                      Text = string.Empty,
                                      Visible = false
                                  };
            m_AutoCadButton.Activate += StartAutoCadClicked;

            m_AutoCadPopup = new Popup();
            m_AutoCadMenu = new Menu();

            m_StartAutoCadItem = new MenuItem(Resources.Start_AutoCad_MenuItem);
            m_StartAutoCadItem.Activate += StartAutoCadClicked;
            m_AutoCadMenu.Items.Add(m_StartAutoCadItem);

            m_AutoStartAutoCadItem = new MenuItem(Resources.Autostart_AutoCad_with_Novapoint_MenuItem);
            m_AutoStartAutoCadItem.Activate += AutoStartAutoCadClicked;
            // Starts checked; OnAutoCadAutoStartChanged later overwrites the mark from
            // Statusbar.AutoCadAutoStart.
            m_AutoStartAutoCadItem.Checked = true;
            m_AutoCadMenu.Items.Add(m_AutoStartAutoCadItem);

            m_AutoCadPopup.Items.Add(m_AutoCadMenu);
            m_AutoCadButton.PopupWidget = m_AutoCadPopup;

            strip.Items.Add(m_AutoCadButton);
        }

        private void AutoStartAutoCadClicked(object sender, EventArgs e)
        {
            // Flips the clicked item's check mark and writes the new state to the model; a sender
            // that is not a MenuItem is ignored.
            var item = sender as MenuItem;
            if (item != null)
            {
                item.Checked = !item.Checked;
                Statusbar.AutoCadAutoStart = item.Checked;
            }
        }

        private void StartAutoCadClicked(object sender, EventArgs e)
        {
            // Only the Lost and NotRunning states move to Starting, so clicks while Starting,
            // Started or NotAvailable do nothing. The start item is disabled at once, and
            // OnAutoCadStatusChanged enables it again when the status returns to NotRunning or
            // Lost.
            if (Statusbar.AutoCadStatus == AutoCadMode.Lost || Statusbar.AutoCadStatus == AutoCadMode.NotRunning)
            {
                Statusbar.AutoCadStatus = AutoCadMode.Starting;
                m_StartAutoCadItem.Enabled = false;
            }
        }

        private void ScalesComboBox_Activated(Object sender, EventArgs e)
        {
            // The cast throws if the sender is not a FlatComboBox. Only the visible case matters:
            // when the popup shows the combo, it is seeded from the button, so "1:500" becomes
            // "500" (every "1:" is removed).
            var scaleComboBox = (FlatComboBox) sender;
            if (scaleComboBox.Visible)
            {
                scaleComboBox.Text = m_DivElementsScaleButton.Text.Replace("1:", "");
            }
        }

        private void ScalesComboBox_ValueChanged(Object sender, EventArgs eventArgs)
        {
            var scaleComboBox = (FlatComboBox)sender;
            // SelectedItem is one of the list strings; if nothing is selected it is null, TryParse
            // fails and no scale is sent.
            sendScale((string) scaleComboBox.SelectedItem);
        }

        private void ScalesComboBox_TypedValue(Object sender, EventArgs eventArgs)
        {
            var scaleComboBox = (FlatComboBox)sender;
            // The timer is created once and reused, and the Tick handler is attached only at
            // creation, so each tick runs handleTypingTimerTimeout once.
            if (m_TypingTimer == null)
            {
                m_TypingTimer = new Timer();
                m_TypingTimer.Interval = 300;
                m_TypingTimer.Tick += handleTypingTimerTimeout;
            }
            // Stopping and restarting on every keystroke restarts the 300 ms wait, and Tag always
            // carries the latest text. Typing "2", "5", "0" quickly therefore sends only "250",
            // 300 ms after the last key.
            m_TypingTimer.Stop();
            m_TypingTimer.Tag = scaleComboBox.Text;
            m_TypingTimer.Start();
        }

        private void handleTypingTimerTimeout(object sender, EventArgs e)
        {
            // The text comes from Tag, which ScalesComboBox_TypedValue set on the timer to the
            // combo's text at the last keystroke.
            var timer = sender as Timer;
            if (timer == null)
            {
                return;
            }

            // Grab the tag and parse it, then stop the timer
            var comboBoxText = timer.Tag.ToString();
            sendScale(comboBoxText);
            // Stopping after the send makes one idle period produce one send; the next keystroke
            // starts the timer again.
            timer.Stop();
        }

        private void sendScale(string scaleText)
        {
            double scaleFactor;

            // TryParse uses the current culture; empty, non-numeric, zero and negative input are
            // dropped without notice. For example "abc" and "0" send nothing, while "250" raises
            // OnScaleFactorChanged(250.0).
            if (Double.TryParse(scaleText, out scaleFactor))
            {
                if (scaleFactor > 0.0)
                {
                    OnScaleFactorChanged(scaleFactor);
                }
            }
        }

        /// <summary>
        /// Creates the button used for sign in status and sign out
        /// </summary>
        /// <param name="statusbar">The UI statusbar to add sign in</param>
        /// <param name="strip">the parent strip to add the signin</param>
        private void AddSigninLabel(UiStatusbar statusbar, StatusBarStrip strip)
        {
            // The button containing the sign in clikcs and the status
            m_AccessButton = new Button
            {
                Text = "Sign In (Default)",
                Visible = true
            };
            // Initializes the area displayed when the dropdown button is clicked
            m_AccessButton.Activate += AccessButtonSignInClicked;
            // The popup and menu are built here but not attached; UpdateAccessButtonStatus
            // attaches them only when a valid session exists.
            m_AccessPopup = new Popup();
            m_AccessMenu = new Menu();

            m_AccessMyPageItem = new MenuItem("My Page (Default)");
            m_AccessMyPageItem.Activate += AccessMyPageClicked;
            m_AccessMenu.Items.Add(m_AccessMyPageItem);

            // The sign-out item exists only when the UI config supports sign-out; otherwise
            // m_AccessSignOutItem stays null, and AddAccessMenu checks for that.
            if (statusbar.AccessUIConfig != null && statusbar.AccessUIConfig.SupportSignOut)
            {
                m_AccessSignOutItem = new MenuItem("Sign Out (Default)");
                m_AccessSignOutItem.Activate += AccessSignOutClicked;
                m_AccessMenu.Items.Add(m_AccessSignOutItem);
            }

            strip.Items.Add(m_AccessButton);

            // Update the status button
            UpdateAccessButtonStatus(statusbar);
        }

       
        /// <summary>
        /// Sign out the user and disable the autologin
        /// </summary>
        private void AccessSignOutClicked(object sender, EventArgs e)
        {
            // Without an access manager, or when no one is signed in, the click does nothing.
            // Otherwise the user is signed out first and then automatic sign-in is turned off.
            IAccessManager accessManager = Statusbar.AccessManager; 
            if (accessManager == null)
            {
                return;                
            }

            if (accessManager.IsSignedIn)
            {
                accessManager.SignOut(false);
                accessManager.DisableAutoSignIn();
            }
        }
        
        /// <summary>
        /// Sign in by using the current Accessmanager
        /// </summary>
        /// <param name="sender">button</param>
        /// <param name="e">sendeventargs</param>
        private void AccessButtonSignInClicked(object sender, EventArgs e)
        {
            // The product fields are set on the current UI configuration before SignIn, so the
            // sign-in call sees them.
            var accessManager = Statusbar.AccessManager;
            accessManager.CurrentUiConfiguration.ProductID = 2014;
            accessManager.CurrentUiConfiguration.ProductText = "Novapoint DCM";

            accessManager.SignIn();
        }

        /// <summary>
        /// Open the personal accesspage wich is the management page in the service.
        /// </summary>
        private void AccessMyPageClicked(object sender, EventArgs e)
        {
            // Takes the default service's SignInIssuesLink, trims any trailing slashes and appends
            // "/manage", so a URI ending in "x/" opens as "x/manage" through Process.Start. If
            // there is no service or no link, nothing is opened.
            IAccessService service = Statusbar.AccessManager.GetDefaultAccessService();

            IAccessLinkInfo url = null;
            if (service != null)
            {
                url = service.SignInIssuesLink;
            }

            if (url != null)
                Process.Start(string.Format("{0}/manage", url.Uri.ToString().TrimEnd(new[] { '/' })));
        }

        /// <summary>
        /// Update the user's sign in status in the statusbar 
        /// </summary>
        /// <param name="statusbar">The receiving statusbar</param>
        private void UpdateAccessButtonStatus(UiStatusbar statusbar)
        {
            // A null model or a missing access manager leaves the button as it is. Called at
            // creation and on manager, status and UI-config changes.
            if (statusbar == null)
            {
                return;
            }

            // Get the Statusbar accessmanager
            IAccessManager accessManager = statusbar.AccessManager;
            if (accessManager == null)
            {
                return;
            }

            // update status button
            bool isSignedIn = accessManager.CurrentSession != null;

            // is signed in
            if (isSignedIn)
            {
                // Counts as signed in only when a session exists and it reports IsValid; an
                // expired session gets the signed-out button.
                isSignedIn = accessManager.CurrentSession.IsValid;
            }

            if (isSignedIn)
            {
                AddAccessMenu(accessManager.CurrentSession);
            }
            else
            {
                RemoveAccessMenu();
            }
        }


        /// <summary>
        /// Remove the possiblutiy to sign out
        /// </summary>
        private void RemoveAccessMenu()
        {
            // The button is null before AddSigninLabel runs, so nothing can be changed then.
            if (m_AccessButton == null)
            {
                return;
            }

            // With Standard style and no popup the button acts as a plain button, and its Activate
            // handler starts a sign-in.
            m_AccessButton.DropDownStyle = DropDownStyle.Standard;
            m_AccessButton.PopupWidget = null;

            // Remove the menu if it excist
            if (m_AccessPopup.Items.Contains(m_AccessMenu))
            {
                m_AccessPopup.Items.Remove(m_AccessMenu);
            }

            // Falls back to the built-in caption when no UI config is set.
            string caption = "Sign In";
            AccessUIStatusBar uiStatusBar = Statusbar.AccessUIConfig;
            if (uiStatusBar != null)
            {
                caption = uiStatusBar.SignInText;
            }

            m_AccessButton.Text = caption;
        }

        /// <summary>
        /// Adds sign out capapbilities and sets the user info
        /// </summary>
        /// <param name="session">the users current session</param>
        private void AddAccessMenu(ISession session)
        {
            // Does nothing before the button exists or without a session.
            if (m_AccessButton == null || session == null)
            {
                return;
            }

            // Microsoft style plus the popup turns the button into a drop-down that offers the My
            // Page and, if present, Sign Out items.
            m_AccessButton.DropDownStyle = DropDownStyle.Microsoft;
            m_AccessButton.PopupWidget = m_AccessPopup;

            // Add the menu if it does not excist
            if (!m_AccessPopup.Items.Contains(m_AccessMenu))
            {
                // The Contains check keeps the menu from being added twice when the status is
                // refreshed while already signed in.
                m_AccessPopup.Items.Add(m_AccessMenu);
            }

            IUser user = session.User;
            if (user != null)
            {
                // With no user on the session, the button keeps whatever text it had before.
                m_AccessButton.Text = user.FullName;
            }

            // These defaults apply only when AccessUIConfig is null.
            string signOut = "Sign Out (Default)";
            string myPage = "My Page (Default)";

            AccessUIStatusBar uiStatusBar = Statusbar.AccessUIConfig;
            if (uiStatusBar != null)
            {
                signOut = uiStatusBar.SignOutText;
                myPage = uiStatusBar.MyPageText;
            }

            m_AccessMyPageItem.Text = myPage;
            if (m_AccessSignOutItem != null)
            {
                m_AccessSignOutItem.Text = signOut;
            }
        }

        private void AddStatusLabel(UiStatusbar statusbar, ParentWidgetBase strip)
        {
            // The label is first given the model's text, but SetStatusbarMessage() with its
            // default argument then replaces that with a single space. The label stays blank until
            // a status, modus or progress message arrives.
            m_DivElementsMainStripLabel = new Label
                                              {
                                                  Text = statusbar.Text,
                                                  Stretch = true
                                              };
            SetStatusbarMessage();
            strip.Items.Add(m_DivElementsMainStripLabel);
        }

        private void AddProgressBar(UiStatusbar statusbar, StatusBarStrip strip)
        {
            // Starts hidden with no caption text or space. ProgressValueChanged shows it and
            // ProgressMessageChanged writes messages to the main label instead of the bar.
            var progressBar = new ProgressBar
                                  {
                                      Visible = false
                                  };
            ProgressBar = progressBar;
            statusbar.ProgressMessageChanged += ProgressMessageChanged;
            ProgressBar.Text = string.Empty;
            ProgressBar.TextSpace = 0;
            statusbar.ProgressValueChanged += ProgressValueChanged;

            strip.Items.Add(ProgressBar);
        }

        private void AddSnapButton(UiStatusbar statusbar, StatusBarStrip strip)
        {
            // The snap button driver is built from the model; while m_DivElementsSnapButton is
            // null, OnActiveSnapTypesChanged returns early.
            m_DivElementsSnapButton = new DivElementsSnapButtonDriver(statusbar);

            strip.Items.Add(m_DivElementsSnapButton);
        }

        private void AddDrawingRuleButton(UiStatusbar statusbar, StatusBarStrip strip)
        {
            // Hidden until OnDrawingRulesChanged receives a non-null rule list, which also fills
            // m_DivElementsDrawingRulesMenu.
            m_DivElementsDrawingRulesButton = new Button
                                                  {
                                                      Visible = false,
                                                      Image = statusbar.DrawingRulesImage,
                                                      DropDownStyle = DropDownStyle.Microsoft
                                                  };

            m_DivElementsDrawingRulesPopup = new Popup();
            m_DivElementsDrawingRulesMenu = new Menu();

            m_DivElementsDrawingRulesPopup.Items.Add(m_DivElementsDrawingRulesMenu);
            m_DivElementsDrawingRulesButton.PopupWidget = m_DivElementsDrawingRulesPopup;

            strip.Items.Add(m_DivElementsDrawingRulesButton);

            // The tooltip is built once from the model's values at creation and is not refreshed
            // later.
            var superToolTip = new SuperToolTip(statusbar.DrawingRuleToolTip, statusbar.DrawingRuleToolTipDesc,
                                                statusbar.DrawingRulesLargeImage, false);
            m_DivElementsDrawingRulesButton.ToolTip = superToolTip;
        }


        private void ProgressValueChanged(object sender, EventArgs e)
        {
            // Every value change shows the bar and copies the value. When the value equals
            // ProgressMaxValue the bar is hidden again and the main label is blanked, so with a
            // max of 100 a value of 100 ends the display. Any exception is only logged at Debug
            // level.
            if (ProgressBar != null)
            {
                try
                {
                    ProgressBar.Visible = true;
                    ProgressBar.Value = Statusbar.ProgressValue;
                    if (Statusbar.ProgressValue.Equals(Statusbar.ProgressMaxValue))
                    {
                        ProgressBar.Visible = false;
                        m_DivElementsMainStripLabel.Text = " ";
                    }
                }
                catch (Exception ex)
                {
                    m_Log.Debug("Exception!", ex);
                }
            }
        }

        private void ProgressMessageChanged(object sender, EventArgs e)
        {
            if (ProgressBar != null)
            {
                try
                {
                    // If we are unable to display the actual progress value, we show just a message.
                    m_DivElementsMainStripLabel.Text = Statusbar.ProgressMessage;
                }
                catch (Exception ex)
                {
                    m_Log.Debug("Exception!", ex);
                }
            }
        }

        /// <summary>
        /// Assigned once in AddProgressBar and null before that; both progress handlers check for
        /// null before using it.
        /// </summary>
        protected ProgressBar ProgressBar { get; private set; }

        private static Label AddSeparatorImage(UiStatusbar statusbar, ParentWidgetBase strip)
        {
            // Zero margin and no text leave only the separator image; it starts hidden, and
            // OnAutoCadStatusChanged controls its visibility.
            var label = new Label
                            {
                                Image = statusbar.SeparatorImage,
                                Margin = new WidgetEdges(0),
                                ShowText = false,
                                Visible = false
                            };

            strip.Items.Add(label);
            return label;
        }

        private void AddCoordinatesLabel(UiStatusbar statusbar, StatusBarStrip strip)
        {
            // TextSpace of 150 gives the coordinates text more room than the 60 used by the height
            // and scale widgets; OnStatusCoordinatesChanged controls visibility.
            m_DivElementsCoordinatesLabel = new Label
                                                {
                                                    Text = statusbar.CoordinatesText,
                                                    Image = statusbar.CoordinatesImage,
                                                    LabelAlignment = Alignment.MiddleCenter,
                                                    TextSpace = 150,
                                                    Visible = false
                                                };
            strip.Items.Add(m_DivElementsCoordinatesLabel);
        }

        private void AddFeaturesLabel(UiStatusbar statusbar, StatusBarStrip strip)
        {
            // Hidden until OnStatusTasksChanged sees a task count other than -1; the tooltip
            // starts empty and OnStatusFeaturesChanged fills it.
            m_DivElementsFeaturesLabel = new Label
                                             {
                                                 Text = statusbar.StatusFeaturesNumber.ToString(CultureInfo.InvariantCulture),
                                                 Image = statusbar.FeaturesImage,
                                                 LabelAlignment = Alignment.MiddleCenter,
                                                 Visible = false
                                             };
            strip.Items.Add(m_DivElementsFeaturesLabel);

            m_DivElementsFeaturesTooltip = new SuperToolTip(string.Empty);
            m_DivElementsFeaturesLabel.ToolTip = m_DivElementsFeaturesTooltip;
        }

        private void AddTaskLabel(UiStatusbar statusbar, StatusBarStrip strip)
        {
            // Shown and hidden by OnStatusTasksChanged together with the features and networks
            // labels.
            m_DivElementsTasksLabel = new Label
                                          {
                                              Text = statusbar.StatusTasksNumber.ToString(),
                                              Image = statusbar.TasksImage,
                                              LabelAlignment = Alignment.MiddleCenter,
                                              Visible = false
                                          };

            strip.Items.Add(m_DivElementsTasksLabel);

            m_DivElementsTasksTooltip = new SuperToolTip("");
            m_DivElementsTasksLabel.ToolTip = m_DivElementsTasksTooltip;
        }

        /// <summary>
        /// Wraps the action in a UiToolstripItem stored in the button's Tag. Activate forwards
        /// clicks to the action, and Changed feeds ActionChanged, which copies the Enabled and
        /// Checked state back. An unknown id is logged both here and in FindAction, and the caller
        /// gets null instead of the button.
        /// </summary>
        private Button CreateButton(Image smallStatusbarImage, string actionId)
        {
            Button button = new Button();

            // Find action
            ActionBase actionBase = FindAction(actionId);
            if (actionBase == null)
            {
                m_Log.Error("Could not find action " + actionId);
                return null;
            }
            else
            {
                var item = new UiToolstripItem(actionBase);
                item.Changed += ActionChanged;

                button.Image = smallStatusbarImage;
                button.Tag = item;
                button.Activate += DivElementsButton_Activate;

                var superToolTip = new SuperToolTip(actionBase.Text, actionBase.ToolTip,
                                        actionBase.Icons != null ? actionBase.Icons.GetLargestIcon() : null, false);
                button.ToolTip = superToolTip;
            }

            return button;
        }

        private static ActionBase FindAction(string action)
        {
            ActionBase actionBase = ApplicationBase.Instance.ActionManager.Find(action);

            if (actionBase == null)
            {
                m_Log.Error("Action Not Found " + action);
            }

            return actionBase;
        }

        private static void DivElementsButton_Activate(object sender, EventArgs e)
        {
            // Only widgets whose Tag holds a UiToolstripItem, as set by CreateButton, forward the
            // click; any other sender is ignored.
            var item = ((WidgetBase)sender).Tag as UiToolstripItem;

            if (item != null)
            {
                item.PerformClick();
            }
        }

        private void ActionChanged(object sender, ActionChangedEventArgs e)
        {
            var itemSender = sender as UiToolstripItem;
            // The widget is found by searching the extended strip for the one whose Tag is this
            // item. Only Enabled and Checked changes are applied, Checked only to Buttons, and all
            // other change types are ignored.
            WidgetBase widget = FindDivElementsItemFromUiToolstripItem(itemSender, DivelementsStatusBar.ExtendedStrip);

            if ((itemSender == null) || ( widget == null ))
            {
                return;
            }

            switch (e.ChangeType)
            {
                case ActionChangeType.Enabled:
                    widget.Enabled = itemSender.Enabled;
                    break;
                case ActionChangeType.Checked:
                    var widgetButton = widget as Button;
                    if (widgetButton != null)
                    {
                        widgetButton.Checked = itemSender.Checked;
                    }
                    break;
            }
        }

        /// <summary>
        /// Depth-first search that compares Tag by reference and returns the first match, recursing
        /// into nested StripLayouts. If the starting widget is not a StripLayout, nothing is
        /// searched and null is returned.
        /// </summary>
        private static WidgetBase FindDivElementsItemFromUiToolstripItem(UiToolstripItem item, WidgetBase widget)
        {
            WidgetBase foundWidget = null;

            var layoutWidget = widget as StripLayout;
            if ( layoutWidget != null )
            {
                foreach ( WidgetBase btn in layoutWidget.Items )
                {
                    if ( btn.Tag == item )
                    {
                        return btn;
                    }
                    else if ( btn is StripLayout )
                    {
                        foundWidget = FindDivElementsItemFromUiToolstripItem(item, btn);
                        if ( foundWidget != null )
                        {
                            break;
                        }
                    }
                }
            }

            return foundWidget;
        }

        /// <summary>
        /// Clearing DivelementsStatusBar is what makes HasStatusbar report false. The other widget
        /// fields that are not listed here keep their references.
        /// </summary>
        protected override void OnStatusbarRemoved(UiStatusbar statusbar)
        {
            base.OnStatusbarRemoved(statusbar);

            // Set back all used fields
            DivelementsStatusBar = null;
            m_DivElementsMainStripLabel = null;
            m_DivElementsFeaturesLabel = null;
            m_DivElementsTasksLabel = null;
            m_DivElementsTasksTooltip = null;
            m_DivElementsFeaturesTooltip = null;
        }

        public override bool HasStatusbar
        {
            get
            {
                return DivelementsStatusBar != null;
            }
        }

        /// <summary>
        /// Reads the live widget's height, so it needs the status bar to exist; check HasStatusbar
        /// first.
        /// </summary>
        public override int Height
        {
            get { return DivelementsStatusBar.Height; }
        }

        protected override void OnActiveSnapTypesChanged(UiStatusbar statusbar)
        {
            // Without the snap button the base hook is skipped as well.
            if (statusbar == null || m_DivElementsSnapButton == null)
                return;

            m_DivElementsSnapButton.UpdateSnapTypes();
            
            base.OnActiveSnapTypesChanged(statusbar);
        }

        protected override void OnDrawingRulesChanged(UiStatusbar statusbar)
        {
            if (statusbar == null || m_DivElementsDrawingRulesMenu == null)
                return;

            // A null rule list hides the button, blanks its text and empties the menu.
            // m_DrawingRuleMenuItems is left unchanged in this case.
            if (statusbar.DrawingRules == null)
            {
                m_DivElementsDrawingRulesButton.Text = string.Empty;
                m_DivElementsDrawingRulesButton.Visible = false;
                m_DivElementsDrawingRulesMenu.Items.Clear();
                base.OnDrawingRulesChanged(statusbar);
                return;
            }

            // The menu, the path-to-item map and the checked reference are all cleared before the
            // rebuild. This keeps the map's Add from meeting old keys; the check mark returns only
            // on the next OnSelectedDrawingRuleChanged. Two rules with the same FileName.FullName
            // would make Add throw.
            m_DivElementsDrawingRulesMenu.Items.Clear();
            m_DrawingRuleMenuItems.Clear();
            m_CurrentCheckedMenuItem = null;

            // Maps a RelativeDisplayPath to the submenu holding its items; the empty key stands
            // for the root menu.
            var menus = new Dictionary<string, Menu>{{string.Empty, m_DivElementsDrawingRulesMenu}};

            // OrderBy is used to sort the menu structure on the RelativeDisplayName which includes
            // path, which ensures we get a properly sorted structure
            foreach (DrawingRuleItem drawingRuleItem in statusbar.DrawingRules.OrderBy(dr => dr.RelativeDisplayName))
            {
                MenuItem item = CreateMenuItem(drawingRuleItem);
                item.Activate += DrawingRulesMenuItemActivate;
                m_DrawingRuleMenuItems.Add(drawingRuleItem.FileName.FullName, item);

                // For a rule with path "A\B", GetParentMenu creates an "A" item under the root and
                // a "B" item under "A", and the rule's item is added to the "B" submenu.
                Menu parentMenu = GetParentMenu(drawingRuleItem.RelativeDisplayPath, menus);
                parentMenu.Items.Add(item);
            }

            m_DivElementsDrawingRulesButton.Visible = true;
            base.OnDrawingRulesChanged(statusbar);
        }

        private static MenuItem CreateMenuItem(DrawingRuleItem item)
        {
            return new MenuItem(item.DisplayName) { Tag = item,
                                                       Image = item.Image };
        }

        /// <summary>
        /// Resolves a path to its submenu and creates any missing ancestors on the way by recursing
        /// on Path.GetDirectoryName. A single-segment path resolves to the root's empty key. New
        /// folder items go after the parent's leading items that have children and before the first
        /// plain item, so folders stay above rules. For example, with [FolderX, Rule1] a new folder
        /// is inserted at index 1.
        /// </summary>
        private static Menu GetParentMenu(string path, IDictionary<string, Menu> menus)
        {
            Menu menu;
            if (!menus.TryGetValue(path, out menu))
            {
                menu = new Menu();
                var menuItem = new MenuItem(Path.GetFileName(path));
                menuItem.Items.Add(menu);

                Menu grandParent = GetParentMenu(Path.GetDirectoryName(path), menus);
                int firstWithoutChildren = grandParent.Items.Cast<MenuItem>().TakeWhile(item => item.Items.Count != 0).Count();
                grandParent.Items.Insert(firstWithoutChildren, menuItem);
                menus.Add(path, menu);
            }
            return menu;
        }

        /// <summary>
        /// Only the model is updated here; the check mark and the button text change in
        /// OnSelectedDrawingRuleChanged.
        /// </summary>
        private void DrawingRulesMenuItemActivate(object sender, EventArgs e)
        {
            var item = sender as MenuItem;
            if (item != null && Statusbar != null)
            {
                Statusbar.CurrentDrawingRule = item.Tag as DrawingRuleItem;
            }
        }

        protected override void OnSelectedDrawingRuleChanged(UiStatusbar statusbar)
        {
            if (statusbar == null || m_DivElementsDrawingRulesMenu == null)
                return;

            // Matches the menu item by full file path, unchecks the previous item, checks the new
            // one and shows its display name on the button. A null rule or a path with no item
            // leaves the current mark and text unchanged.
            DrawingRuleItem drawingRule = statusbar.CurrentDrawingRule;
            if (drawingRule != null)
            {
                foreach (KeyValuePair<string, MenuItem> kvp in m_DrawingRuleMenuItems)
                {
                    var item = kvp.Value.Tag as DrawingRuleItem;
                    if (item != null && drawingRule.FileName.FullName == item.FileName.FullName)
                    {
                        if (m_CurrentCheckedMenuItem != null)
                        {
                            m_CurrentCheckedMenuItem.Checked = false;    
                        }
                        m_CurrentCheckedMenuItem = kvp.Value;
                        m_CurrentCheckedMenuItem.Checked = true;
                        m_DivElementsDrawingRulesButton.Text = item.DisplayName;
                        break;
                    }
                }
            }

            base.OnSelectedDrawingRuleChanged(statusbar);
        }

        protected override void OnAutoCadAutoStartChanged(UiStatusbar statusbar)
        {
            // Reads the Statusbar property rather than the statusbar parameter, and does not call
            // the base hook.
            m_AutoStartAutoCadItem.Checked = Statusbar.AutoCadAutoStart;
        }

        protected override void OnStatusScaleTextChanged(UiStatusbar statusbar)
        {
            // Non-empty text shows the button with that text; null or empty text hides it but
            // keeps the old text.
            if (!string.IsNullOrEmpty(statusbar.ScaleText))
            {
                m_DivElementsScaleButton.Visible = true;
                m_DivElementsScaleButton.Text = statusbar.ScaleText;
            }
            else
            {
                m_DivElementsScaleButton.Visible = false;
            }
        }

        protected override void OnAutoCadStatusChanged(UiStatusbar statusbar)
        {
            // The tooltip is cleared on every change, and only the Started branch sets a new one.
            // In NotRunning, Starting and Started the separator copies the features label's
            // visibility; Lost and NotAvailable leave it alone, and any other status hides both
            // the button and the separator.
            m_AutoCadButton.ToolTip = null;
            switch (statusbar.AutoCadStatus)
            {
                    case AutoCadMode.NotRunning:
                    m_StartAutoCadItem.Enabled = true;
                    m_AutoCadButton.Text = Resources.Statusbar_AutoCad_Not_started;
                    m_AutoCadButton.Image = statusbar.AutoCadImageYellow;
                    m_AutoCadButton.Visible = true;
                    m_SeparatorBeforeAutoCad.Visible = m_DivElementsFeaturesLabel.Visible;
                    break;

                case AutoCadMode.Starting:
                    m_StartAutoCadItem.Enabled = false;
                    m_AutoCadButton.Text = Resources.Statusbar_AutoCad_Starting;
                    m_AutoCadButton.Image = statusbar.AutoCadImageYellow;
                    m_AutoCadButton.Visible = true;
                    m_SeparatorBeforeAutoCad.Visible = m_DivElementsFeaturesLabel.Visible;

                    break;

                case AutoCadMode.Started:
                    m_StartAutoCadItem.Enabled = false;
                    m_AutoCadButton.Text = Resources.Statusbar_AutoCad_Started;
                    m_AutoCadButton.Image = statusbar.AutoCadImage;
                    m_AutoCadButton.Visible = true;
                    m_SeparatorBeforeAutoCad.Visible = m_DivElementsFeaturesLabel.Visible;

                    var superToolTip = new SuperToolTip(Resources.AutoCad_Started_Statusbar_TooltipTitle,
                                                        Resources.AutoCad_Started_Statusbar_Text, statusbar.AutoCadImage,
                                                        false);

                    m_AutoCadButton.ToolTip = superToolTip;
                    break;

                case AutoCadMode.Lost:
                    m_StartAutoCadItem.Enabled = true;
                    m_AutoCadButton.Text = Resources.Statusbar_AutoCad_Lost;
                    m_AutoCadButton.Image = statusbar.AutoCadImageYellow;
                    m_AutoCadButton.Visible = true;
                    break;

                case AutoCadMode.NotAvailable:
                    m_StartAutoCadItem.Enabled = false;
                    m_AutoCadButton.Text = Resources.Statusbar_AutoCad_not_installed;
                    m_AutoCadButton.Image = statusbar.AutoCadImageBw;
                    m_AutoCadButton.Visible = true;
                    // NotAvailable is the only branch that changes the button's Enabled state.
                    m_AutoCadButton.Enabled = false;
                    break;
                default:
                    m_AutoCadButton.Visible = false;
                    m_SeparatorBeforeAutoCad.Visible = false;
                    break;
            }
            base.OnAutoCadStatusChanged(statusbar);
        }

        protected override void OnAccessManagerChanged(UiStatusbar statusbar)
        {
            base.OnAccessManagerChanged(statusbar);
            // The sign-in button is refreshed after the base hook has run.
            UpdateAccessButtonStatus(statusbar);
        }

        protected override void OnAccessStatusChanged(UiStatusbar statusbar, AccessEventArgs args)
        {
            base.OnAccessStatusChanged(statusbar, args);
            UpdateAccessButtonStatus(statusbar);
        }

        protected override void OnAccessUIConfigChanged(UiStatusbar statusbar)
        {
            UpdateAccessButtonStatus(statusbar);
        }

        protected override void OnStatusTextChanged(UiStatusbar statusbar)
        {
            base.OnStatusTextChanged(statusbar);

            // Status and modus text both go to the main label; whichever arrives last is shown,
            // and empty text becomes a single space.
            if (statusbar == null || DivelementsStatusBar.MainStrip == null)
                return;

            SetStatusbarMessage(statusbar.Text);
            DivelementsStatusBar.Refresh();
        }

        protected override void OnModusTextChanged(UiStatusbar statusbar)
        {
            base.OnModusTextChanged(statusbar);
            
            if (statusbar == null || DivelementsStatusBar.MainStrip == null)
                return;

            SetStatusbarMessage(statusbar.ModusText);
            DivelementsStatusBar.Refresh();
        }

        private void SetStatusbarMessage(string msg = " ")
        {
            // Null or empty text becomes a single space, which is also the default argument.
            m_DivElementsMainStripLabel.Text = string.IsNullOrEmpty(msg) ? " " : msg;
        }

        protected override void OnProgressMessageChanged(UiStatusbar statusbar)
        {
            base.OnProgressMessageChanged(statusbar);

            if (statusbar == null)
                return;

            // Nothing is shown when the activity label is absent; the base hook has already run by
            // then.
            if (m_ActivityIndicatorLabel == null)
                return;

            m_ActivityIndicatorLabel.Text = statusbar.ProgressMessage;
            
            m_Log.DebugFormat("m_ActivityIndicatorLabel is {0}", statusbar.ProgressMessage);
        }

        protected override void OnStatusTasksChanged(UiStatusbar statusbar)
        {
            base.OnStatusTasksChanged(statusbar);

            if (statusbar == null)
                return;

            if (m_DivElementsTasksLabel == null)
                return;

            // The tooltip text is the resource format string filled with the count. A count of -1
            // hides the tasks, features and networks labels together, and any other value,
            // including 0, shows all three.
            m_DivElementsTasksLabel.Text = statusbar.StatusTasksNumber.ToString(CultureInfo.InvariantCulture);
            m_DivElementsTasksTooltip.FeatureName = string.Format(Resources.DivElementsStatusbarDriver_ActiveQuadriModelHas,
                                                                  statusbar.StatusTasksNumber);

            // Hide the element in the statusbar if its information is unavailable.
            if (statusbar.StatusTasksNumber == -1)
            {
                m_DivElementsTasksLabel.Visible = false;
                m_DivElementsFeaturesLabel.Visible = false;
                m_DivElementsNetworksLabel.Visible = false;
            }
            else
            {
                m_DivElementsTasksLabel.Visible = true;
                m_DivElementsFeaturesLabel.Visible = true;
                m_DivElementsNetworksLabel.Visible = true;
            }
        }

        protected override void OnStatusFeaturesChanged(UiStatusbar statusbar)
        {
            base.OnStatusFeaturesChanged(statusbar);

            if (statusbar == null)
                return;

            if (m_DivElementsFeaturesLabel == null)
                return;

            // The features tooltip text comes from the model's FeaturesText, not from the count.
            m_DivElementsFeaturesLabel.Text = statusbar.StatusFeaturesNumber.ToString(CultureInfo.InvariantCulture);
            m_DivElementsFeaturesTooltip.FeatureName = statusbar.FeaturesText;
        }

        protected override void OnStatusNetworksChanged(UiStatusbar statusbar)
        {
            base.OnStatusNetworksChanged(statusbar);

            if (statusbar == null)
                return;

            // The networks label is created in the same OnStatusbarAdded pass as the features
            // label, so this guard also covers the labels set below.
            if (m_DivElementsFeaturesLabel == null)
                return;

            m_DivElementsNetworksLabel.Text = statusbar.StatusNetworksNumber.ToString(CultureInfo.InvariantCulture);
            m_DivElementsNetworksTooltip.FeatureName = statusbar.NetworksText;
        }
        
        protected override void OnStatusCoordinatesChanged(UiStatusbar statusbar)
        {
            // Unlike the other hooks, a null model or a missing coordinates label throws here
            // instead of returning, so this change must not be raised before OnStatusbarAdded.
            if (statusbar == null)
            {
                throw new ArgumentNullException("statusbar");
            }
            if(m_DivElementsCoordinatesLabel == null)
            {
                throw new NullReferenceException("m_DivElementsCoordinatesLabel");
            }
            
            base.OnStatusCoordinatesChanged(statusbar);
            m_DivElementsCoordinatesLabel.Text = statusbar.CoordinatesText;
            m_DivElementsHeightLabel.Text = statusbar.HeightText;

            // Both texts are always updated, and ShouldDisplayCoordinates shows or hides the
            // coordinates and height labels as one pair.
            if (statusbar.ShouldDisplayCoordinates)
            {
                m_DivElementsCoordinatesLabel.Visible = true;
                m_DivElementsHeightLabel.Visible = true;
            }
            else
            {
                m_DivElementsCoordinatesLabel.Visible = false;
                m_DivElementsHeightLabel.Visible = false;
            }
        }

        /// <summary>
        /// Returns null when the parent is not a DivElementsDriver or has no ribbon driver, and the
        /// status bar is then created without a manager.
        /// </summary>
        private RibbonManager FindSandRibbonManager()
        {
            var drv = Parent as DivElementsDriver;
            if (drv == null)
            {
                return null;
            }
            if (!drv.HasRibbonDriver)
            {
                return null;
            }
            return drv.RibbonManager;
        }

        /// <summary>
        /// The logger is named after the declaring type and shared by the static helpers FindAction
        /// and CreateButton's callers.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        private DivElementsSnapButtonDriver m_DivElementsSnapButton;
        private Button m_DivElementsDrawingRulesButton;
        private Popup m_DivElementsDrawingRulesPopup;
        private Menu m_DivElementsDrawingRulesMenu;
        /// <summary>
        /// Keyed by each rule's FileName.FullName; OnDrawingRulesChanged rebuilds it and
        /// OnSelectedDrawingRuleChanged searches it.
        /// </summary>
        private readonly Dictionary<string, MenuItem> m_DrawingRuleMenuItems = new Dictionary<string, MenuItem>();
        private Popup m_AutoCadPopup;
        private Menu m_AutoCadMenu;
        private MenuItem m_StartAutoCadItem;
        private MenuItem m_AutoStartAutoCadItem;
        private Label m_DivElementsMainStripLabel;
        // Labels som viser antall objekter
        private Label m_DivElementsFeaturesLabel;
        private Label m_DivElementsNetworksLabel;
        private Label m_DivElementsTasksLabel;
        // Tooltips som viser entall objekter
        private SuperToolTip m_DivElementsTasksTooltip;
        private SuperToolTip m_DivElementsFeaturesTooltip;
        private SuperToolTip m_DivElementsNetworksTooltip;

        private Label m_DivElementsCoordinatesLabel;
        private Button m_DivElementsScaleButton;
        private Label m_DivElementsHeightLabel;
        /// <summary>
        /// Returned by AddSeparatorImage; its visibility follows the features label in some
        /// AutoCadMode states.
        /// </summary>
        private Label m_SeparatorBeforeAutoCad;
        private Button m_AutoCadButton;
        private Button m_AccessButton;
        private Popup m_AccessPopup;
        private Menu m_AccessMenu;
        private MenuItem m_AccessMyPageItem;
        private MenuItem m_AccessSignOutItem;
        /// <summary>
        /// Created on the first typed character and reused for every later keystroke.
        /// </summary>
        private Timer m_TypingTimer;
        private readonly Label m_ActivityIndicatorLabel;
        /// <summary>
        /// The one drawing-rule item that currently carries a check mark, so selecting another rule
        /// can uncheck it; it is reset to null on every menu rebuild.
        /// </summary>
        private MenuItem m_CurrentCheckedMenuItem;
        /// <summary>
        /// Null before OnStatusbarAdded and after OnStatusbarRemoved; HasStatusbar tests it and
        /// Height reads from it.
        /// </summary>
        public StatusBar DivelementsStatusBar { get; private set; }
    }
}

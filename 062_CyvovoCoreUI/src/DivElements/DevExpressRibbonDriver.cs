/*
 * Maps the application's UI model (UiRibbon, tabs, chunks, chunk items, editing contexts, quick
 * access toolbars and application menu items) onto DevExpress ribbon and backstage widgets. Each
 * On...Added override looks up or creates a widget, records it in a model-to-widget dictionary,
 * copies model properties and attaches it to its parent, then recurses into child items. Most
 * per-item widgets come from adapters kept in m_RibbonItemAdapters. Model Changed events and
 * widget events keep the two sides in step. The ribbon dictionary is static, so all instances
 * share one ribbon list, and InitializeCustomControls builds the backstage control and account
 * button that ribbon creation and access handling use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using log4net;
using log4net.Repository.Hierarchy;
using Cyvovo.Core.Actions;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI.DivElements.Adapters;
using Cyvovo.Core.UI.Driver;
using SuperToolTip = DevExpress.Utils.SuperToolTip;

namespace Cyvovo.Core.UI.DivElements
{
    /// <summary>
    /// Dev express Ribbon Driver for Quadri application.
    /// </summary>
    public class DevExpressRibbonDriver : UiRibbonDriver
    {
        #region Private

        /// <summary>
        /// Header item built in InitializeQuadriLogo; OnCustomizeQatMenu matches its caption and
        /// ToolTipControllerBeforeShow suppresses its marker tooltip.
        /// </summary>
        private BarStaticItem m_QuadriLogo;

        private ExtendedBackstageViewControl m_RecentDocumentsBackstageViewControl = new ExtendedBackstageViewControl();

        /// <summary>
        /// Set on the first Shown event so the automatic tab choice in M_BackstageViewControl_Shown
        /// happens only once; later showings keep whatever tab was left selected.
        /// </summary>
        private bool m_backstageHasBeenShown;

        /// <summary>
        /// Static, so every driver instance shares it: Ribbon, OpenBackstage, RibbonsCount and
        /// OnSelectedTabChanged read from it, and a ribbon registered by one instance is seen by
        /// all.
        /// </summary>
        private readonly static Dictionary<UiRibbon, RibbonControl> m_RibbonsDictionary
                                          = new Dictionary<UiRibbon, RibbonControl>();

        /// <summary>
        /// One adapter per model item, filled only by CreateAdapter and emptied by RemoveItem.
        /// Adapters found here are the parents that ConnectWidget, ConnectComponent and
        /// ConnectObject attach children to.
        /// </summary>
        private readonly Dictionary<UiItem, DevExRibbonItemAdapterBase> m_RibbonItemAdapters =
                                                                new Dictionary<UiItem, DevExRibbonItemAdapterBase>();

        /// <summary>
        /// Button groups and Windows comboboxes are built directly by this driver, not through
        /// adapters, so they have their own dictionaries and RemoveItem does nothing for them.
        /// </summary>
        private readonly Dictionary<UiRibbonButtonGroup, BarButtonGroup> m_RibbonButtonGroupsDictionary =
                                                           new Dictionary<UiRibbonButtonGroup, BarButtonGroup>();

        private readonly Dictionary<UiQuickAccessToolbar, RibbonQuickAccessToolbar> m_QuickAccessToolbarDictionary =
                                                         new Dictionary<UiQuickAccessToolbar, RibbonQuickAccessToolbar>();

        /// <summary>
        /// Categories are created hidden and collapsed; their Name is the upper-cased model ID, the
        /// key ActivateRibbonEditingContext and GetEditingContextFromID search by.
        /// </summary>
        private readonly Dictionary<UiRibbonEditingContext, RibbonPageCategory> m_RibbonEditingContextsDictionary =
                                                        new Dictionary<UiRibbonEditingContext, RibbonPageCategory>();

        /// <summary>
        /// Pairs each model combobox with the ribbon edit item shown in the bar and the repository
        /// item used as its editor; both carry the model in Tag so the combobox event handlers can
        /// map back to it.
        /// </summary>
        private readonly Dictionary<UiRibbonWindowsCombobox, Tuple<BarEditItem, RepositoryItemComboBox>>
                                                        m_RibbonWindowsComboboxDictionary =
                                                            new Dictionary<UiRibbonWindowsCombobox,
                                                                           Tuple<BarEditItem, RepositoryItemComboBox>>();

        private readonly Dictionary<SuperToolTip, string> m_TooltipHelpDictionary =
                                                               new Dictionary<SuperToolTip, string>();

        /// <summary>
        /// Backstage widgets per application menu item: a client control and tab item for top-level
        /// items, recent item controls for items that host sub-items, recent tab items for those
        /// sub-items and default user controls for other top-level items. ItemChanged and the click
        /// handlers look widgets up here.
        /// </summary>
        private readonly Dictionary<UiRibbonApplicationMenuItem, BackstageViewClientControl>
                                                        m_BackstageViewClientControlDictionary =
                                                            new Dictionary<UiRibbonApplicationMenuItem,
                                                                           BackstageViewClientControl>();

        private readonly Dictionary<UiRibbonApplicationMenuItem, ExtendedRecentItemControl>
                                                                        m_RecentItemControlDictionary =
                                                            new Dictionary<UiRibbonApplicationMenuItem,
                                                                           ExtendedRecentItemControl>();

        private readonly Dictionary<UiRibbonApplicationMenuItem, BackstageViewTabItem>
                                                                       m_BackstageViewTabItemDictionary =
                                                            new Dictionary<UiRibbonApplicationMenuItem,
                                                                           BackstageViewTabItem>();

        private readonly Dictionary<UiRibbonApplicationMenuItem, ExtendedRecentTabItem>
                                                                       m_RecentTabItemDictionary =
                                                            new Dictionary<UiRibbonApplicationMenuItem,
                                                                           ExtendedRecentTabItem>();

        private readonly Dictionary<UiRibbonApplicationMenuItem, BackstageDefaultUserControl>
                                                                       m_BackstageDefaultUserControlDictionary =
                                                            new Dictionary<UiRibbonApplicationMenuItem,
                                                                           BackstageDefaultUserControl>();

        private readonly Dictionary<UiRibbonApplicationMenu, ApplicationMenu>
                                                                       m_ApplicationMenuDictionary =
                                                            new Dictionary<UiRibbonApplicationMenu,
                                                                           ApplicationMenu>();

        /// <summary>
        /// Pages per model tab; OnSelectedTabChanged searches it in reverse to turn the selected
        /// page back into its model tab.
        /// </summary>
        private readonly Dictionary<UiRibbonTab, RibbonPage>           m_RibbonTabsDictionary =
                                                            new Dictionary<UiRibbonTab, RibbonPage>();

        private readonly Dictionary<UiToolstripItem, BarItem>          m_RibbonItemDictionary =
                                                            new Dictionary<UiToolstripItem, BarItem>();

        /// <summary>
        /// Account button in the page header; SetAccountText sets its caption and drop-down from
        /// the access state.
        /// </summary>
        private BarButtonItem                                          m_accountBarButtonItem;
        private PopupControlContainer                                  m_accountPopupControlContainer;
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private ExtendedRecentTabItem                                  m_recentBinders;
        private RecentStackPanel                                       m_RecentBindersListRecentStackPanel;
        private RecentStackPanel                                       m_RecentBindersButtonsRecentStackPanel;
        /// <summary>
        /// Both set once by the constructor; m_UseRibbonStatusBar decides whether OnRibbonAdded
        /// docks the status bar on the main form.
        /// </summary>
        private readonly bool                                          m_UseBackstage;
        private readonly bool                                          m_UseRibbonStatusBar;
        private ExtendedBackstageViewControl                           m_BackstageViewControl;
        /// <summary>
        /// Remembered only when an embedded backstage item is pressed, so the Backstage property
        /// can expose that tab's content; non-embedded presses clear it.
        /// </summary>
        private BackstageViewTabItem                                   m_ClickedBackstageViewTabItem;
        private BackstageSplitViewControl                              m_BackstageOpenSplitViewControl;
        /// <summary>
        /// Static document list shared by all instances; PopulateRecentBinders builds the recent
        /// binder list from it, so it has to be set before the open tab is built or the list stays
        /// empty.
        /// </summary>
        private static IRecentDocuments                                m_RecentDocuments;

        /// <summary>
        /// The category currently shown. CreateAndRegisterRibbon starts it as the new control's
        /// default category, and ActivateRibbonEditingContext dereferences it, so a ribbon must be
        /// registered before any context is activated.
        /// </summary>
        private RibbonPageCategory ActiveRibbonPageCategory
        {
            get;
            set;
        }

        /// <summary>
        /// Page to return to when an editing context ends; stored whenever a default-category page
        /// is left for a context and cleared once it is restored.
        /// </summary>
        private RibbonPage PreviousActiveTab
        {
            get;
            set;
        }

        /// <summary>
        /// IDs compared with UiRibbonApplicationMenuItem.ID to find the open and account backstage
        /// tabs.
        /// </summary>
        private const string                         OPEN_TAB_ID = "OpenMainMenuItem";
        private const string                         ACCOUNT_TAB_ID = "AccountMenuItem";
        /// <summary>
        /// Text of a tooltip's first item that marks the tooltip as never to be displayed;
        /// ToolTipControllerBeforeShow cancels any tooltip carrying it.
        /// </summary>
        private const string                         TOOLTIP_TO_NOT_SHOW_TEXT = "DONOTSHOW";

        private ExtendedRecentItemControl            m_RecentItemControlForOpenPage;
        private ExtendedRecentItemControl            m_RecentItemControl;
        /// <summary>
        /// Holds the repository item most recently created by CreateAndRegisterWindowsCombobox.
        /// </summary>
        private RepositoryItemComboBox               repcomboBox;

        #endregion

        #region Constructor / Initialize

        /// <summary>
        /// Subscribes to access changes at once, but AccessChanged writes to the account button,
        /// which exists only after InitializeCustomControls; that call has to come before the first
        /// access change.
        /// </summary>
        public DevExpressRibbonDriver(bool isDevExBackstage, bool isDevExStatusBar)
        {
            m_UseBackstage = isDevExBackstage;
            m_UseRibbonStatusBar = isDevExStatusBar;
            ApplicationBase.AccessManager.AccessChanged += AccessChanged;
        }

        #endregion

        #region IUiDriver Members

        /// <summary>
        /// Builds the backstage control and the account button. CreateAndRegisterRibbon hands each
        /// new ribbon control the backstage field as it is at that moment and OnRibbonAdded puts
        /// the account button in the page header, while InitializeBackstage takes Ribbon as the
        /// owner at the moment it runs, so the call order against OnRibbonAdded decides which of
        /// these are set.
        /// </summary>
        public void InitializeCustomControls()
        {
            m_BackstageViewControl = new ExtendedBackstageViewControl();
            // Two Shown handlers end up on this control: this one raises BackstageShowing and
            // picks the first tab, and the one from InitializeBackstage hides key tips.
            m_BackstageViewControl.Shown += M_BackstageViewControl_Shown;
            m_BackstageViewControl.BackColor = Color.FromArgb(208, 208, 215);
            m_BackstageViewControl.Office2013StyleOptions.RightPaneContentVerticalOffset = 32;
            InitializeAccountButton();
            InitializeBackstage(m_BackstageViewControl);
        }

        /// <summary>
        /// Called by OnRibbonAdded right after the control is registered, because Ribbon below must
        /// return that control. The parent driver has to be a DivElementsDriver, the only source
        /// FindDevExRibbonManager has for the bar manager; otherwise manager is null.
        /// </summary>
        private void InitializeQuadriLogo()
        {
            BarManager manager = FindDevExRibbonManager();
            manager.AllowCustomization = false;
            m_QuadriLogo = new BarStaticItem();
            // The id comes from the manager so the new item does not clash with ids of items it
            // already owns.
            m_QuadriLogo.Id = manager.GetNewItemId();
            m_QuadriLogo.Size = new Size(100, 24);
            m_QuadriLogo.Name = "m_QuadriLogo";
            m_QuadriLogo.Caption = "Quadri";

            //Tooltip
            var defaultSuperTip = new SuperToolTip();
            // The marker as first tooltip item keeps the logo from showing any hint:
            // ToolTipControllerBeforeShow sees it and cancels display.
            defaultSuperTip.Items.Add(TOOLTIP_TO_NOT_SHOW_TEXT);
            m_QuadriLogo.SuperTip = defaultSuperTip;


            m_QuadriLogo.AllowRightClickInMenu = false;
            // These handlers hide every customization menu entry, hide the logo from the quick
            // access customize menu and paint the logo image over the static item.
            Ribbon.ShowCustomizationMenu += OnShowCustomizationMenu;
            Ribbon.CustomizeQatMenu += OnCustomizeQatMenu;
            Ribbon.CustomDrawItem += barManager_CustomDrawItem;
            // Putting the logo into the quick access links places it in the header area, which is
            // where barManager_CustomDrawItem paints it.
            Ribbon.QuickToolbarItemLinks.Add(m_QuadriLogo);
        }


        /// <summary>
        /// Runs for every tooltip of the ribbon's tooltip controller, hooked in OnRibbonAdded. Only
        /// the first item is checked, so the marker must be added before any other item; a tooltip
        /// with no items, or with no SuperTip, passes through and is shown.
        /// </summary>
        private void ToolTipControllerBeforeShow(object sender, ToolTipControllerShowEventArgs e)
        {
            if (e?.SuperTip?.Items?.Count > 0)
            {
                if (e.SuperTip.Items[0] is ToolTipItem item && TOOLTIP_TO_NOT_SHOW_TEXT == item?.Text)
                {
                    e.Show = false;
                }
            }
        }

        /// <summary>
        /// Each link is hidden rather than removed, so the menu can still open but shows no
        /// entries.
        /// </summary>
        private void OnShowCustomizationMenu(object sender, RibbonCustomizationMenuEventArgs e)
        {
            foreach (var itemLink in e.CustomizationMenu.ItemLinks)
            {
                ((BarItemLink)itemLink).Visible = false;
            }
        }

        /// <summary>
        /// Matches by caption, so any link whose item shares the logo's caption is hidden too; the
        /// loop stops after the first match.
        /// </summary>
        private void OnCustomizeQatMenu(object sender, CustomizeQatMenuEventArgs e)
        {
            for (var index = 0; index < e.ItemLinks.Count; index++)
            {
                if (e.ItemLinks[index].Item.Caption == m_QuadriLogo.Caption)
                {
                    e.ItemLinks[index].Visible = false;
                    return;
                }
            }
        }

        /// <summary>
        /// Replaces default drawing for any item whose view info is exactly the static item view
        /// info type and lies in the header area, which is where the logo sits. Every other item
        /// keeps default drawing because Handled stays false.
        /// </summary>
        private void barManager_CustomDrawItem(object sender, BarItemCustomDrawEventArgs e)
        {
            if (e.RibbonItemInfo != null &&
                e.RibbonItemInfo.GetType() == typeof(DevExpress.XtraBars.Ribbon.ViewInfo.RibbonStaticItemViewInfo))
            {
                // Top offset of the logo image in pixels: 6 normally, 14 when the main form is
                // maximized; the image is drawn at x 9 with size 83 by 20.
                var textPositionFromTop = 6;
                if (ApplicationBase.Instance.MainForm.WindowState == FormWindowState.Maximized)
                {
                    textPositionFromTop = 14;
                }
                if (e.RibbonItemInfo.IsInHeaderArea)
                {
                    e.Cache.DrawImage(Resources.QuadriLogoText_20, 9, textPositionFromTop, 83, 20);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Raised each time the backstage is shown.
        /// </summary>
        public event EventHandler<BackstageShowingEventArgs> BackstageShowing;

        /// <summary>
        /// The event is raised on every showing, but the initial tab is chosen only on the first.
        /// Example: signed in and licensed selects the open tab; any other combination, such as
        /// licensed but signed out, selects the account tab.
        /// </summary>
        private void M_BackstageViewControl_Shown(object sender, EventArgs e)
        {
            BackstageShowing?.Invoke(this, new BackstageShowingEventArgs());

            if (m_backstageHasBeenShown) {
                return;
            }
            m_backstageHasBeenShown = true;

            string id;

            var am = ApplicationBase.AccessManager;
            if (am.IsSignedIn && am.IsLicensed) {
                id = OPEN_TAB_ID;
            }
            else {
                id = ACCOUNT_TAB_ID;
            }
            // Skipped when that tab is already selected, because SelectBackstageTab also runs the
            // tab's click handling through BackstagePanelButtonClicked.
            if (SelectedBackstageTabID() != id) {
                SelectBackstageTab(id);
            }
        }

        /// <summary>
        /// Enables the open tab only while licensed and refreshes the account caption and
        /// drop-down.
        /// </summary>
        private void AccessChanged(object sender, AccessEventArgs e)
        {
            var am = ApplicationBase.AccessManager;
            EnableBackstageTab(OPEN_TAB_ID, am.IsLicensed);
            SetAccountText();
        }

        /// <summary>
        /// Static, so it acts on the first non-null control in the shared dictionary; with no
        /// ribbon registered the lookup yields null and the next line throws
        /// NullReferenceException.
        /// </summary>
        public static void OpenBackstage()
        {
            var ribbon = m_RibbonsDictionary.Values.FirstOrDefault(control => control != null);
            ribbon.ApplicationButtonKeyTip = "F";
            ribbon.ShowApplicationButtonContentControl();
            // The customize item is hidden when the toolbar holds a single link.
            if (ribbon.Toolbar.ItemLinks.Count == 1) {
                ribbon.ShowToolbarCustomizeItem = false;
            }
        }

        /// <summary>
        /// Selecting first makes the account tab current before the backstage opens; on the very
        /// first showing the Shown handler may still switch to the open tab when the user is signed
        /// in and licensed.
        /// </summary>
        private void OpenBackstageAndSelectAccountTab()
        {
            SelectBackstageTab(ACCOUNT_TAB_ID);
            OpenBackstage();
        }

        /// <summary>
        /// The popup receives OpenBackstageAndSelectAccountTab as its callback. The container
        /// becomes the button's drop-down only while signed in (see SetAccountText), and ItemClick
        /// starts SignInAsync.
        /// </summary>
        private void InitializeAccountButton()
        {
            var accountControl = new AccountPopupControl(OpenBackstageAndSelectAccountTab);
            m_accountPopupControlContainer = new PopupControlContainer
            {
                BorderStyle = BorderStyles.NoBorder,
                Name = "accountControlContainer",
                Size = accountControl.Size,
                TabIndex = 1,
                Visible = false,
                AutoSize = true
            };
            m_accountPopupControlContainer.Controls.Add(accountControl);
            m_accountBarButtonItem = new BarButtonItem
            {
                ActAsDropDown = true,
                ButtonStyle = BarButtonStyle.DropDown,
                DropDownControl = null,
                ImageOptions = {Image = Resources.transparent_icon_1x16, LargeImage = Resources.transparent_icon_1x16},
                Name = "accountBarButtonItem"
            };
            m_accountBarButtonItem.ItemClick += M_accountBarButtonItem_ItemClick;
            SetAccountText();
        }

        private void M_accountBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            SignInAsync();
        }

        /// <summary>
        /// Starts sign-in on a thread-pool task and returns at once; nothing awaits the task. Does
        /// nothing when already signed in. The task logs the outcome in one of three forms (signed
        /// in, null result, failed result) and, when the result status is DemoModeActivated, signs
        /// out again with SignOut(false).
        /// </summary>
        private void SignInAsync()
        {
            var am = ApplicationBase.AccessManager;
            if (!am.IsSignedIn) {
                Task.Run(() =>
                         {
                             m_Log.Debug($"Before SignInAsync(): Signed in = {am.IsSignedIn}.");
                             var result = am.SignIn();
                             if (am.IsSignedIn) {
                                 m_Log.Debug($"After SignInAsync(): Signed in. Result = {result?.Status} (msg = '{result?.Message}'). IsSignedIn = {am.IsSignedIn}.");
                             }
                             else if (result == null) {
                                 m_Log.Debug($"After SignInAsync(): Failed to sign in. Result = null. IsSignedIn = {am.IsSignedIn}.");
                             }
                             else {
                                 m_Log.Debug($"After SignInAsync(): Failed to sign in. Result = {result?.Status} (msg = '{result?.Message}'). IsSignedIn = {am.IsSignedIn}.");
                             }

                             if (AccessStatus.DemoModeActivated == result?.Status) {
                                 m_Log.Debug("SignInAsync(): Sign out because sign-in failed.");
                                 am.SignOut(false);
                             }
                         });
            }
        }

        /// <summary>
        /// The order of tests matters: signed in wins, then licensed with the product name tested
        /// here, then licensed, then the sign-in prompt. Only the signed-in case attaches the popup
        /// as drop-down; every other case clears it.
        /// </summary>
        private void SetAccountText()
        {
            var am = ApplicationBase.AccessManager;
            if (am.IsSignedIn) {
                m_accountBarButtonItem.Caption = am.CurrentUser.FullName;
                m_accountBarButtonItem.DropDownControl = m_accountPopupControlContainer;
            }
            else if (am.IsLicensed && System.Windows.Forms.Application.ProductName == "QuadriViewer") {
                m_accountBarButtonItem.Caption = Resources.NotLoggedIn;
                m_accountBarButtonItem.DropDownControl = null;
            }
            else if (am.IsLicensed) {
                m_accountBarButtonItem.Caption = Resources.OfflineMode;
                m_accountBarButtonItem.DropDownControl = null;
            }
            else {
                m_accountBarButtonItem.Caption = Resources.SignIn;
                m_accountBarButtonItem.DropDownControl = null;
            }
        }

        /// <summary>
        /// BeginInit/EndInit and SuspendLayout/ResumeLayout bracket the property changes so they
        /// are applied together; ResumeLayout(false) skips an immediate layout pass. OwnerControl
        /// is whatever Ribbon returns now, null if no ribbon is registered yet.
        /// </summary>
        private void InitializeBackstage(ExtendedBackstageViewControl backstageViewControl)
        {
            ((System.ComponentModel.ISupportInitialize)backstageViewControl).BeginInit();
            backstageViewControl.SuspendLayout();
            backstageViewControl.PaintStyle = BackstageViewPaintStyle.Flat;
            backstageViewControl.Dock = DockStyle.Fill;
            backstageViewControl.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            backstageViewControl.OwnerControl = Ribbon;
            backstageViewControl.Shown += BackstageViewControl_Shown;
            ((System.ComponentModel.ISupportInitialize)backstageViewControl).EndInit();
            backstageViewControl.ResumeLayout(false);
        }

        /// <summary>
        /// Hides key tips each time the backstage opens; the sender is the control this handler was
        /// attached to in InitializeBackstage.
        /// </summary>
        private void BackstageViewControl_Shown(object sender, EventArgs e)
        {
            (sender as BackstageViewControl).KeyTipManager.HideKeyTips();
        }

        /// <summary>
        /// Linear search by model ID; the first item with that ID wins and an unknown ID changes
        /// nothing. BackstagePanelButtonClicked is then called directly so the tab gets the same
        /// handling as a user press: disabled tabs are ignored, otherwise the item's click runs.
        /// </summary>
        private void SelectBackstageTab(string itemID)
        {
            foreach (var pair in m_BackstageViewTabItemDictionary)
            {
                var backstageItem = pair.Key;
                var backstageViewTabItem = pair.Value;
                if (itemID == backstageItem.ID)
                {
                    m_BackstageViewControl.SelectedTab = backstageViewTabItem;
                    BackstagePanelButtonClicked(backstageViewTabItem, new BackstageViewItemEventArgs(backstageViewTabItem));
                    break;
                }
            }
        }

        /// <summary>
        /// Same search as SelectBackstageTab; only the widget's Enabled changes, the model item is
        /// not touched.
        /// </summary>
        private void EnableBackstageTab(string itemID, bool enabled)
        {
            foreach (var pair in m_BackstageViewTabItemDictionary)
            {
                var backstageItem = pair.Key;
                var backstageViewTabItem = pair.Value;
                if (itemID == backstageItem.ID)
                {
                    backstageViewTabItem.Enabled = enabled;
                    break;
                }
            }
        }

        /// <summary>
        /// Reverse lookup of the selected tab's model ID; null when nothing is selected or the
        /// selected tab is not registered.
        /// </summary>
        private string SelectedBackstageTabID()
        {
            foreach (var pair in m_BackstageViewTabItemDictionary)
            {
                var backstageItem = pair.Key;
                var backstageViewTabItem = pair.Value;
                if (m_BackstageViewControl.SelectedTab == backstageViewTabItem)
                {
                    return backstageItem.ID;
                }
            }
            return null;
        }

        /// <summary>
        /// Tries the adapters first, then the two dictionaries for widgets built without adapters;
        /// null when nothing knows the item. Throws on a null item.
        /// </summary>
        internal object FindDevExWidget(UiRibbonChunkItem item)
        {
            if (item == null) {
                throw new ArgumentNullException("item");
            }
            var adapter = FindAdapter(item);
            if (adapter != null) {
                return adapter.DevExItem;
            }

            if (item is UiRibbonButtonGroup) {
                return FindDevExButtonGroup((UiRibbonButtonGroup)item);
            }
            if (item is UiRibbonWindowsCombobox) {
                return FindDevExWindowsCombobox((UiRibbonWindowsCombobox)item);
            }
            return null;
        }

        /// <summary>
        /// TryGetValue throws ArgumentNullException on a null key, so callers must pass an item.
        /// </summary>
        internal DevExRibbonItemAdapterBase FindAdapter(UiItem item) {
            DevExRibbonItemAdapterBase adapter;
            if (m_RibbonItemAdapters.TryGetValue(item, out adapter)) {
                return adapter;
            }
            return null;
        }

        /// <summary>
        /// Kind of container a gallery sits in, decided by GetGalleryHost; Invalid means no chunk,
        /// popup or button ancestor was found.
        /// </summary>
        public enum GalleryHost
        {
            Invalid,
            Popup,
            RibbonChunk,
            RibbonButton
        }

        /// <summary>
        /// Walks up ParentItem and returns at the nearest matching ancestor. Example: a gallery
        /// inside a button inside a chunk yields RibbonButton, since the button is met before the
        /// chunk. ParentItem must already be set, which OnRibbonChunkAdded and
        /// OnRibbonChunkItemAdded do before recursing.
        /// </summary>
        private static GalleryHost GetGalleryHost(UiRibbonGallery uiGallery)
        {
            for (var parent = uiGallery.ParentItem; parent != null; parent = parent.ParentItem)
            {
                if (parent is UiRibbonChunk)
                {
                    return GalleryHost.RibbonChunk;
                }

                if (parent is UiRibbonPopup)
                {
                    return GalleryHost.Popup;
                }

                if (parent is UiRibbonButton)
                {
                    return GalleryHost.RibbonButton;
                }
            }
            return GalleryHost.Invalid;
        }

        /// <summary>
        /// Picks the adapter type from the item's runtime type and registers it. Returns null,
        /// without registering, for unsupported types and for galleries with an Invalid host.
        /// Dictionary.Add throws on a second adapter for the same item, so callers check
        /// FindAdapter first.
        /// </summary>
        internal DevExRibbonItemAdapterBase CreateAdapter(UiItem item)
        {
            if (item == null) {
                throw new ArgumentNullException("item");
            }

            DevExRibbonItemAdapterBase adapter = null;
            // The popup test stands apart from the else-if chain below, so a popup that also
            // matched a later test would end with the later adapter.
            if (item is UiRibbonPopup) {
                adapter = new DevExRibbonPopupAdapter((UiRibbonPopup)item, this);
            }
            if (item is UiRibbon) {
                adapter = new DevExRibbonAdapter((UiRibbon)item, this);
            }
            else if (item is UiRibbonGalleryButton) {
                // The gallery button test comes before the UiRibbonButton test, so such items get
                // the gallery button adapter even when they also pass the button test.
                adapter = new DevExGalleryButtonAdapter((UiRibbonGalleryButton)item, this);
            }
            else if (item is UiRibbonButton) {
                // A button in a gallery is one of its items, as a label or check box there is.
                adapter = ParentIsGallery((UiRibbonButton)item)
                    ? new DevExGalleryButtonAdapter((UiRibbonButton)item, this)
                    : (DevExRibbonItemAdapterBase)new DevExRibbonButtonAdapter((UiRibbonButton)item, this);
            }
            else if (item is UiRibbonPopupHeading) {
                adapter = CreateAdapterForPopupHeading((UiRibbonPopupHeading)item);
            }
            else if (item is UiRibbonGallery) {
                // The gallery adapter follows the host: drop-down gallery under a button,
                // in-ribbon gallery under a chunk, gallery control under a popup; an Invalid host
                // leaves adapter null.
                var galleryHost = GetGalleryHost(item as UiRibbonGallery);
                if (galleryHost == GalleryHost.RibbonButton) {
                    adapter = new DevExDropDownGalleryAdapter((UiRibbonGallery)item, this);
                }
                else if (galleryHost == GalleryHost.RibbonChunk) {
                    adapter = new DevExInRibbonGalleryAdapter((UiRibbonGallery)item, this);
                }
                else if (galleryHost == GalleryHost.Popup) {
                    adapter = new DevExGalleryControlAdapter((UiRibbonGallery)item, this);
                }
            }
            else if (item is UiRibbonMenu) {
                adapter = new DevExRibbonMenuAdapter((UiRibbonMenu)item, this);
            }
            else if (item is UiRibbonMenuItem) {
                adapter = new DevExRibbonMenuItemAdapter((UiRibbonMenuItem)item, this);
            }
            else if (item is UiRibbonComboBox) {
                adapter = new DevExRibbonComboBoxAdapter((UiRibbonComboBox)item, this);
            }
            else if (item is UiRibbonSearchableCombo) {
                adapter = new DevExRibbonSearchableComboBoxAdapter((UiRibbonSearchableCombo)item, this);
            }
            else if (item is UiRibbonDropDownSearchControl) {
            adapter = new DevExDropDownSearchAdapter((UiRibbonDropDownSearchControl)item, this);
            }
            else if (item is UiRibbonChunk) {
                adapter = new DevExRibbonChunkAdapter((UiRibbonChunk)item, this);
            }
            else if (item is UiRibbonCheckbox) {
                adapter = CreateGalleryOrNormalAdapter(item);
            }
            else if (item is UiRibbonLabel) {
                adapter = CreateGalleryOrNormalAdapter(item);
            }
            if (adapter != null) {
                // Registration lets later children find this adapter as their parent and lets
                // RemoveItem tear it down.
                m_RibbonItemAdapters.Add(item, adapter);
            }
            return adapter;
        }

        /// <summary>
        /// A heading inside a popup, at any depth, stays a heading; anywhere else it becomes a
        /// gallery item group.
        /// </summary>
        private DevExRibbonItemAdapterBase CreateAdapterForPopupHeading(UiRibbonPopupHeading item)
        {
            DevExRibbonItemAdapterBase adapter = null;
            if (ParentIsPopup(item))
            {
                adapter = new DevExRibbonPopupHeadingAdapter(item, this);
            }
            else
            {
                adapter = new DevExRibbonGalleryItemGroupAdapter(item, this);
            }
            return adapter;
        }


        /// <summary>
        /// Labels and checkboxes inside a gallery, at any depth, become gallery buttons; outside
        /// they get their normal adapters. Any other item type returns null.
        /// </summary>
        internal DevExRibbonItemAdapterBase CreateGalleryOrNormalAdapter(UiItem item)
        {
            DevExRibbonItemAdapterBase adapter = null;
            if (item is UiRibbonLabel)
            {
                if (ParentIsGallery(item as UiRibbonLabel))
                {
                    adapter = new DevExGalleryButtonAdapter((UiRibbonLabel)item, this);
                }
                else
                {
                    adapter = new DevExRibbonLabelAdapter((UiRibbonLabel)item, this);
                }
            }
            else if (item is UiRibbonCheckbox)
            {
                if (ParentIsGallery(item as UiRibbonCheckbox))
                {
                    adapter = new DevExGalleryButtonAdapter((UiRibbonCheckbox)item, this);
                }
                else
                {
                    adapter = new DevExRibbonCheckBoxAdapter((UiRibbonCheckbox)item, this);
                }
            }
            return adapter;
        }


        /// <summary>
        /// Checks every ancestor, not only the direct parent. Example: a label in a popup inside a
        /// gallery returns true.
        /// </summary>
        internal bool ParentIsGallery(UiRibbonChunkItem item)
        {
            UiRibbonChunkItem parent = null;
            for (parent = item.ParentItem; parent != null; parent = parent.ParentItem)
            {
                if (parent is UiRibbonGallery)
                {
                    return true;
                }
            }
            return false;
        }

        internal bool ParentIsPopup(UiRibbonChunkItem item)
        {
            UiRibbonChunkItem parent = null;
            for (parent = item.ParentItem; parent != null; parent = parent.ParentItem)
            {
                if (parent is UiRibbonPopup)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Counts the static dictionary, so ribbons of every driver instance are included.
        /// </summary>
        public override int RibbonsCount
        {
            get { return m_RibbonsDictionary.Count; }
        }

        public override bool ContainsRibbon(UiRibbon ribbon)
        {
            return m_RibbonsDictionary.ContainsKey(ribbon);
        }

        /// <summary>
        /// Returns (0, 0) for a ribbon without a registered control, null included.
        /// </summary>
        public override Point FindRibbonLocation(UiRibbon ribbon)
        {
            var location = new Point(0, 0);
            var ribbonControl = FindDevExRibbon(ribbon);
            if (ribbonControl != null) {
                location = ribbonControl.Location;
            }
            return location;
        }

        /// <summary>
        /// Switches only when the model tab has a page and that page is in Ribbon.Pages; any other
        /// tab is ignored without error.
        /// </summary>
        public override void SwitchToRibbonTab(UiRibbonTab uiRibbonTab)
        {
            if (m_RibbonTabsDictionary.ContainsKey(uiRibbonTab) &&
                (Ribbon.Pages.Contains(m_RibbonTabsDictionary[uiRibbonTab])))
            {
                Ribbon.SelectedPage = m_RibbonTabsDictionary[uiRibbonTab];
            }
        }

        /// <summary>
        /// The tab must be registered, or the indexer throws KeyNotFoundException. Passes its
        /// category Name, the upper-cased context ID from CopyEditingContextProperties, with no
        /// special modes.
        /// </summary>
        public override void ActivateRibbonEditingContext(UiRibbonTab uiRibbonTab, bool activate)
        {
            ActivateRibbonEditingContext(
                m_RibbonTabsDictionary[uiRibbonTab].Category.Name, 
                activate);
        }

        /// <summary>
        /// An empty or null ID ends the current context; any other ID shows its category expanded
        /// and, when activate is set, may select its first page. The ID is upper-cased before
        /// lookup, so 'sketch' finds the category named 'SKETCH'. Throws InvalidOperationException
        /// without a ribbon and ArgumentException for an unknown ID.
        /// </summary>
        public override void ActivateRibbonEditingContext(string editingContextID, bool activate, SpecialModes modes = SpecialModes.NONE)
        {
            var ribbon = Ribbon;
            if (ribbon == null) {
                throw new InvalidOperationException("No Ribbon present");
            }
            if (!string.IsNullOrEmpty(editingContextID)) {
                var editinContext = ribbon.PageCategories.GetCategoryByName(editingContextID.ToUpperInvariant());
                if (editinContext == null) {
                    throw new ArgumentException(string.Format("No Editing Context with ID '{0}' registered", editingContextID), "editingContextID");
                }

                var isReadOnly = false;
                // READ_ONLY colours the category red and appends the read-only notice to every
                // page title; otherwise only categories whose Tag is a UiRibbonEditingContext get
                // the mid-blue colour.
                if (modes.HasFlag(SpecialModes.READ_ONLY)) {
                    editinContext.Color = BrimetoColourDefinitions.BrimetoRed;
                    isReadOnly = true;
                }
                else {
                    var uiEdittingContext = editinContext.Tag as UiRibbonEditingContext;
                    if (uiEdittingContext != null) {
                        editinContext.Color = BrimetoColourDefinitions.BrimetoBlueMid;
                    }
                }
                var pages = editinContext.Pages;
                RibbonPage firstPage = null;
                // Titles are rebuilt from the model tab text on every call, not from page.Text, so
                // the read-only suffix never stacks and disappears on a call without READ_ONLY.
                // Each page's Tag must be a UiRibbonTab or the cast throws.
                foreach (RibbonPage page in pages) {
                    if (firstPage == null) {
                        firstPage = page;
                    }
                    string title = ((UiRibbonTab)page.Tag).Text;
                    if (isReadOnly) {
                        title += string.Format(" ({0})", Cyvovo.Core.Properties.Resources.ReadOnly_Notification);
                    }
                    page.Text = title.ToUpper();
                }

                // On a switch, a previous non-default context is hidden; leaving the default
                // category instead stores the selected page so deactivation can return to it.
                if (ActiveRibbonPageCategory != editinContext) {
                    if (!ActiveRibbonPageCategory.IsDefaultCategory) {
                        ActiveRibbonPageCategory.Visible = false;
                    }
                    else {
                        PreviousActiveTab = ribbon.SelectedPage;
                    }
                    ActiveRibbonPageCategory = editinContext;
                    ActiveRibbonPageCategory.Visible = true;
                }

                // Always expand, so its visible even if it was visible, but collapsed, before.
                ActiveRibbonPageCategory.Expanded = true;

                // Selects the first page only when no page or a default-category page is selected;
                // a page of another context stays selected. Example: on Home, activating SKETCH
                // stores Home and selects SKETCH's first page; a later call with an empty ID
                // selects Home again and hides SKETCH.
                if (activate) {
                    if (ribbon.SelectedPage == null || ribbon.SelectedPage.Category.IsDefaultCategory) {
                        PreviousActiveTab = ribbon.SelectedPage;
                        if (firstPage != null) {
                            ribbon.SelectedPage = firstPage;
                        }
                    }
                }

                if (firstPage != null) {
                    m_Log.DebugFormat("Set focus to {0} [{1}]", firstPage.Text, firstPage.GetType());
                }
            }
            else {
                // The stored page is selected before the category is hidden, so selection moves
                // off the context's pages first.
                if (PreviousActiveTab != null) {
                    ribbon.SelectedPage = PreviousActiveTab;
                    PreviousActiveTab = null;
                }

                if (ActiveRibbonPageCategory != ribbon.DefaultPageCategory) {
                    ActiveRibbonPageCategory.Visible = false;
                    ActiveRibbonPageCategory.Expanded = false;
                    ActiveRibbonPageCategory = ribbon.DefaultPageCategory;
                }
            }
        }

        /// <summary>
        /// Shows the context without selecting any of its pages.
        /// </summary>
        public override void ActivateRibbonEditingContext(string editingContextID)
        {
            ActivateRibbonEditingContext(editingContextID, false);
        }

        #endregion

        #region Adapter Implementation


        /// <summary>
        /// Chunks map to RibbonPageGroups, so the chunk adapter's DevExItem must be one or the cast
        /// throws. The group is added only if the chunk's tab already has a page, and the groups
        /// are then re-sorted by MergePriority. An existing adapter skips creation, but child items
        /// are still walked.
        /// </summary>
        protected override void OnRibbonChunkAdded(UiRibbonChunk chunk)
        {
            if (chunk == null)
            {
                return;
            }

            var adapter = FindAdapter(chunk);
            if (adapter == null) {
                adapter = CreateAdapter(chunk);
                if (adapter != null) {
                    var ribbonPageGroup = (RibbonPageGroup)adapter.DevExItem;
                    var tab = FindDevExRibbonTab(chunk.RibbonTab);
                    if (tab != null) {
                        var groups = tab.Groups;
                        groups.Add(ribbonPageGroup);
                        SortChunks(groups);
                    }
                }
            }
            if (chunk.RibbonChunkItems.Count != 0)
            {
                // ParentItem is set before recursing so the child's adapter can find the chunk
                // adapter to attach to and so gallery and popup detection can walk upward.
                foreach (var item in chunk.RibbonChunkItems)
                {
                    item.ParentItem = chunk;
                    OnRibbonChunkItemAdded(item);
                }
            }
            base.OnRibbonChunkAdded(chunk);
        }

        protected override void OnRibbonChunkRemoved(UiRibbonChunk chunk)
        {
            if (chunk == null) {
                return;
            }

            // The adapter removes its own widget; items without an adapter are not affected.
            RemoveItem(chunk);

            base.OnRibbonChunkRemoved(chunk);
        }

        protected override void OnRibbonChunkItemRemoving(UiRibbonChunkItem chunkItem)
        {
            if (chunkItem == null) {
                return;
            }

            RemoveItem(chunkItem);

            base.OnRibbonChunkItemRemoving(chunkItem);
        }

        /// <summary>
        /// A null array is ignored; every item goes through RemoveItem before the base handler
        /// runs.
        /// </summary>
        protected override void OnRibbonChunkItemClearing(UiRibbonChunkItem[] chunkitems)
        {
            if (chunkitems == null) {
                return;
            }

            foreach (var item in chunkitems) {
                RemoveItem(item);
            }

            base.OnRibbonChunkItemClearing(chunkitems);
        }

        /// <summary>
        /// Set by a separator, which has no widget; the next added item that is not a strip layout
        /// gets BeginGroup and clears the flag. Example: Button A, separator, strip layout holding
        /// Button B gives Button B the group divider.
        /// </summary>
        bool m_BeginGroup;

        /// <summary>
        /// Adds one chunk item and then its children. Button groups and Windows comboboxes are
        /// matched by exact type and built here; separators only set m_BeginGroup; every other item
        /// goes through an adapter. BarItems attach to the nearest parent that is not a strip
        /// layout. Strip layouts without adapters have no widget: their children go to the layout's
        /// parent and their visibility follows the layout.
        /// </summary>
        protected override void OnRibbonChunkItemAdded(UiRibbonChunkItem chunkItem)
        {
            if (chunkItem == null) {
                return;
            }

            if (m_BeginGroup && !(chunkItem is UiStripLayout)) {
                chunkItem.BeginGroup = true;
                m_BeginGroup = false;
            }

            // Exact type test, so subclasses of UiRibbonButtonGroup take the adapter path instead.
            if (chunkItem.GetType() == typeof(UiRibbonButtonGroup))
            {
                var buttonGroup = this.FindDevExButtonGroup((UiRibbonButtonGroup)chunkItem);
                if (buttonGroup == null)
                {
                    buttonGroup = this.CreateAndRegisterButtonGroup((UiRibbonButtonGroup)chunkItem);
                    this.CopyButtonGroupProperties((UiRibbonButtonGroup)chunkItem, buttonGroup);
                    this.ConnectWidget(buttonGroup, chunkItem.ParentItem ?? chunkItem.Parent);
                }
            }
            else if (chunkItem is UiRibbonSeparator) {
                m_BeginGroup = true;
            }
            else if (chunkItem.GetType() == typeof(UiRibbonWindowsCombobox))
            {
                var combobox = this.FindDevExWindowsCombobox((UiRibbonWindowsCombobox)chunkItem);
                if (combobox == null)
                {
                    combobox = this.CreateAndRegisterWindowsCombobox((UiRibbonWindowsCombobox)chunkItem);
                    m_Log.DebugFormat("UiRibbonWindowsCombobox is used. Replace with UiRibbonComboBox to avoid bugs DefaultText: {0}, Text: {1}, ", ((UiRibbonWindowsCombobox)chunkItem).DefaultText, ((UiRibbonWindowsCombobox)chunkItem).Text);
                    m_Log.DebugFormat("UiRibbonWindowsCombobox is used2. ParentItem.ID {0}, ParentItem.Text {1}  ", ((UiRibbonWindowsCombobox)chunkItem).ParentItem.ID, ((UiRibbonWindowsCombobox)chunkItem).ParentItem.Text);
                    CopyWindowsComboboxProperties((UiRibbonWindowsCombobox)chunkItem, combobox);
                    var parent = chunkItem.ParentItem ?? chunkItem.Parent;
                    // Strip layouts have no adapter to receive widgets, so the walk climbs past
                    // them to an item that may have one.
                    while (parent is UiStripLayout)
                    {
                        parent = ((UiStripLayout)parent).ParentItem ?? ((UiStripLayout)parent).Parent;
                    }

                    this.ConnectWidget(combobox.Item1, parent);
                }
            }
            else
            {
                var adapter = FindAdapter(chunkItem);
                if (adapter == null)
                {
                    adapter = CreateAdapter(chunkItem);
                    if (adapter != null)
                    {
                        // BarItems go to the nearest non-layout parent; components and other
                        // objects go to the direct parent as it is.
                        var barItem = adapter.DevExItem as BarItem;
                        if (barItem != null) {
                            var parent = chunkItem.ParentItem ?? chunkItem.Parent;
                            while (parent is UiStripLayout) {
                                parent = ((UiStripLayout)parent).ParentItem ?? ((UiStripLayout)parent).Parent;
                            }

                            ConnectWidget(barItem, parent);
                        }
                        else {
                            var component = adapter.DevExItem as Component;
                            if (component != null) {
                                ConnectComponent(component, chunkItem.ParentItem ?? chunkItem.Parent);
                            }
                            else {
                                var conObj = adapter.DevExItem;
                                if (conObj != null) {
                                    ConnectObject(conObj, chunkItem.ParentItem ?? chunkItem.Parent);
                                }
                            }
                        }
                    }
                    else
                    {
                        // An item without an adapter that is exactly a strip layout passes its
                        // children to its own parent, so their widgets land in the parent's
                        // adapter.
                        if (chunkItem.GetType() == typeof(UiStripLayout))
                        {
                            foreach (var item in ((UiStripLayout)chunkItem).RibbonChunkItems)
                            {
                                item.ParentItem = ((UiStripLayout)chunkItem).ParentItem;
                                OnRibbonChunkItemAdded(item);
                            }
                        }
                    }
                }

            }
            base.OnRibbonChunkItemAdded(chunkItem);
            // Children are walked again with ParentItem set to this item. For a strip layout they
            // were already added above, so FindAdapter returns their adapters and no widget is
            // created twice, while ParentItem now points at the layout.
            if (chunkItem.RibbonChunkItems.Count != 0)
            {
                foreach (var item in chunkItem.RibbonChunkItems)
                {
                    item.ParentItem = chunkItem;
                    OnRibbonChunkItemAdded(item);
                }
            }
            // Removing before adding keeps a single subscription when the same layout is added
            // again; the first copy applies the layout's current visibility to its children.
            if (chunkItem.GetType() == typeof(UiStripLayout) && FindAdapter(chunkItem) == null)
            {
                chunkItem.Changed -= StripLayout_Changed;
                chunkItem.Changed += StripLayout_Changed;
                CopyStripLayoutVisibility(chunkItem);
            }
        }

        /// <summary>
        /// A strip layout has no widget: its items are shown and hidden with it (a tool's options
        /// layout while its tool is active).
        /// </summary>
        private void StripLayout_Changed(object sender, ActionChangedEventArgs e)
        {
            // Only visibility changes are passed on; other changes of the layout are ignored.
            if (e.ChangeType.HasFlag(ActionChangeType.Visible))
            {
                CopyStripLayoutVisibility((UiRibbonChunkItem)sender);
            }
        }

        /// <summary>
        /// Recursive, so widgets in nested layouts are updated as well; items without a BarItem
        /// adapter are skipped but their children are still visited.
        /// DevExRibbonBarItemAdapter.VisibilityOf decides each widget's visibility.
        /// </summary>
        private void CopyStripLayoutVisibility(UiRibbonChunkItem layout)
        {
            foreach (var item in layout.RibbonChunkItems)
            {
                if (FindAdapter(item)?.DevExItem is BarItem barItem)
                {
                    barItem.Visibility = DevExRibbonBarItemAdapter.VisibilityOf(item);
                }
                CopyStripLayoutVisibility(item);
            }
        }


        /// <summary>
        /// Attaches the widget through the parent adapter's AddChild when the parent has a
        /// registered adapter; throws on either null argument.
        /// </summary>
        private void ConnectWidget(BarItem widget, UiItem parentItem)
        {
            if (widget == null) {
                throw new ArgumentNullException("widget");
            }

            if (parentItem == null) {
                throw new ArgumentNullException("parentItem");
            }

            DevExRibbonItemAdapterBase adapter;
            if (m_RibbonItemAdapters.TryGetValue(parentItem, out adapter)) {
                adapter.AddChild(widget);
            }
            else {
                var collection = FindDevExCollectionFromUiItem(parentItem);
            }
        }

        /// <summary>
        /// Same rule as ConnectWidget for adapters whose DevExItem is a Component rather than a
        /// BarItem.
        /// </summary>
        private void ConnectComponent(Component widget, UiItem parentItem)
        {
            if (widget == null) {
                throw new ArgumentNullException("widget");
            }

            if (parentItem == null) {
                throw new ArgumentNullException("parentItem");
            }

            DevExRibbonItemAdapterBase adapter;
            if (m_RibbonItemAdapters.TryGetValue(parentItem, out adapter)) {
                adapter.AddChild(widget);
            }
            else {
                var collection = FindDevExCollectionFromUiItem(parentItem);
            }
        }

        /// <summary>
        /// For DevExItem values that are neither BarItem nor Component; same null checks and
        /// parent-adapter rule.
        /// </summary>
        private void ConnectObject(object widget, UiItem parentItem)
        {
            if (widget == null) {
                throw new ArgumentNullException("widget");
            }

            if (parentItem == null) {
                throw new ArgumentNullException("parentItem");
            }

            DevExRibbonItemAdapterBase adapter;
            if (m_RibbonItemAdapters.TryGetValue(parentItem, out adapter)) {
                adapter.AddChild(widget);
            }
            else {
                var collection = FindDevExCollectionFromUiItem(parentItem);
            }
        }

        /// <summary>
        /// The adapter removes its widget first, then the registration is dropped so a later add of
        /// the same item gets a fresh adapter.
        /// </summary>
        internal void RemoveItem(UiItem item)
        {
            if (item == null) {
                throw new ArgumentNullException("item");
            }

            DevExRibbonItemAdapterBase adapter;
            if (m_RibbonItemAdapters.TryGetValue(item, out adapter)) {
                adapter.Remove();
                m_RibbonItemAdapters.Remove(item);
            }
        }

        /// <summary>
        /// Only tabs map to a collection, their page's groups; any other item, or a tab without a
        /// page, gives null.
        /// </summary>
        private RibbonPageGroupCollection FindDevExCollectionFromUiItem(UiItem item)
        {
            if (item == null) {
                throw new ArgumentNullException("item");
            }

            if (item is UiRibbonTab) {
                var ribbonPageGroup = FindDevExRibbonTab((UiRibbonTab)item);
                if (ribbonPageGroup != null) {
                    return ribbonPageGroup.Groups;
                }

                return null;
            }

            return null;
        }


        /// <summary>
        /// Only the three-row layout is set; nothing else is read from the model group.
        /// </summary>
        private void CopyButtonGroupProperties(UiRibbonButtonGroup buttonGroup, BarButtonGroup devExButtonGroup)
        {
            if ((buttonGroup == null) || (devExButtonGroup == null)) {
                return;
            }

            devExButtonGroup.ButtonGroupsLayout = ButtonGroupsLayout.ThreeRows;
        }

        /// <summary>
        /// Get-or-create: a repeat call for the same model returns the registered group. Tag points
        /// back to the model.
        /// </summary>
        private BarButtonGroup CreateAndRegisterButtonGroup(UiRibbonButtonGroup buttonGroup)
        {
            if (buttonGroup == null) {
                return null;
            }

            BarButtonGroup devExButtonGroup = null;
            if (!m_RibbonButtonGroupsDictionary.ContainsKey(buttonGroup)) {
                devExButtonGroup = new BarButtonGroup();
                devExButtonGroup.Tag = buttonGroup;
                m_RibbonButtonGroupsDictionary[buttonGroup] = devExButtonGroup;
            }
            else {
                devExButtonGroup = m_RibbonButtonGroupsDictionary[buttonGroup];
            }

            return devExButtonGroup;
        }

        private BarButtonGroup FindDevExButtonGroup(UiRibbonButtonGroup buttonGroup)
        {
            if (buttonGroup == null) {
                return null;
            }

            BarButtonGroup devExButtonGroup = null;
            if (m_RibbonButtonGroupsDictionary.ContainsKey(buttonGroup)) {
                devExButtonGroup = m_RibbonButtonGroupsDictionary[buttonGroup];
            }

            return devExButtonGroup;
        }

        /// <summary>
        /// Runs the setup only for a ribbon not yet registered; a registered one just reaches the
        /// base handler. The control is registered before InitializeQuadriLogo because that method
        /// reaches it through Ribbon, and m_accountBarButtonItem from InitializeCustomControls is
        /// added to the page header.
        /// </summary>
        protected override void OnRibbonAdded(UiRibbon ribbon)
        {
            if (ribbon == null) {
                return;
            }

            var ribbonControl = FindDevExRibbon(ribbon);
            if (ribbonControl == null)
            {
                ribbonControl = CreateAndRegisterRibbon(ribbon);
                InitializeQuadriLogo();
                CopyRibbonProperties(ribbon, ribbonControl);
                ribbonControl.Manager.AllowQuickCustomization = false;
                ribbonControl.ShowApplicationButton = DefaultBoolean.True;
                ribbonControl.AutoSizeItems = true;
                // Together with OnShowCustomizationMenu from InitializeQuadriLogo, both handlers
                // hide customization menu links.
                ribbonControl.ShowCustomizationMenu += DevRibbonOnShowCustomizationMenu;
                ribbonControl.Manager.ShowScreenTipsInMenus = true;
                // Keeping tooltips open while hovered lets hyperlinks inside them be clicked and
                // reach OnHyperlinkClick; BeforeShow lets the marker tooltip be cancelled.
                ribbonControl.Manager.GetToolTipController().KeepWhileHovered = true;
                ribbonControl.Manager.GetToolTipController().HyperlinkClick += OnHyperlinkClick;
                ribbonControl.Manager.GetToolTipController().BeforeShow += ToolTipControllerBeforeShow;
                ribbonControl.Manager.UseAltKeyForMenu = false;
                ribbonControl.ApplicationIcon = Resources.main_black_16;
                ribbonControl.PageHeaderItemLinks.Add(m_accountBarButtonItem);
                ribbonControl.ShowItemCaptionsInPageHeader = true;
                RibbonSkins.GetSkin(UserLookAndFeel.Default);
                LookAndFeelHelper.ForceDefaultLookAndFeelChanged();

                ribbonControl.VisibleChanged += OnVisibleChanged;
                ribbonControl.SelectedPageChanged += OnSelectedTabChanged;
                // The control is placed on the main form here; its status bar joins only when
                // m_UseRibbonStatusBar is set.
                ApplicationBase.Instance.MainForm.Controls.Add(ribbonControl);
                if (m_UseRibbonStatusBar)
                {
                    ApplicationBase.Instance.MainForm.Controls.Add(ribbonControl.StatusBar);
                }
            }
            base.OnRibbonAdded(ribbon);
        }

        /// <summary>
        /// Shows the selected page title in bold: the current page gets regular weight and the
        /// incoming page bold, each through a new Font of the same family and size. Returns early
        /// when either page is missing.
        /// </summary>
        private void SelectedRibbonPageChanging(object sender, RibbonPageChangingEventArgs e)
        {
            var ribbon = sender as RibbonControl;
            if (ribbon.SelectedPage == null) {
                return;
            }

            if (e.Page == null) {
                return;
            }

            var currentFont = ribbon.SelectedPage.Appearance.Font;
            ribbon.SelectedPage.Appearance.Font = new Font(currentFont.FontFamily, currentFont.Size, FontStyle.Regular);

            var newFont = e.Page.Appearance.Font;
            e.Page.Appearance.Font = new Font(newFont.FontFamily, newFont.Size, FontStyle.Bold);
        }

        /// <summary>
        /// Hides only the first customization menu link; the menu must hold at least one link or
        /// the indexer throws.
        /// </summary>
        private void DevRibbonOnShowCustomizationMenu(object o, RibbonCustomizationMenuEventArgs ribbonCustomizationMenuEventArgs)
        {
            ribbonCustomizationMenuEventArgs.CustomizationMenu.ItemLinks[0].Visible = false;
        }

        /// <summary>
        /// The link text is trimmed and passed as a direct help reference with no calling control.
        /// </summary>
        private void OnHyperlinkClick(object o, HyperlinkClickEventArgs hyperlinkClickEventArgs)
        {
            m_Log.DebugFormat("ToolTipHelpRequested :{0}",  hyperlinkClickEventArgs.Link.Trim());

            HelpUtility.ShowHelpDirect(null, hyperlinkClickEventArgs.Link.Trim());

        }

        /// <summary>
        /// Builds the toolbar's buttons once and then copies each item into the ribbon's own quick
        /// access links; a repeat add of the same model only logs. The cast holds because
        /// CopyQuickAccessToolbarProperties adds only BarButtonItems.
        /// </summary>
        protected override void OnQuickAccessToolbarAdded(UiQuickAccessToolbar toolbar)
        {
            if (toolbar == null) {
                return;
            }

            var devExpressToolbar = FindDevExpressQuickAccessToolbar(toolbar);
            if (devExpressToolbar == null) {
                devExpressToolbar = CreateAndRegisterQuickAccessToolbar(toolbar);
                CopyQuickAccessToolbarProperties(toolbar, devExpressToolbar);
                foreach (var barItem in devExpressToolbar.ItemLinks) {
                    Ribbon.QuickToolbarItemLinks.Add(((BarButtonItemLink)barItem).Item);
                    Ribbon.AllowCustomization = false;
                }
            }
            else {
                m_Log.Debug("Toolbar already exist! " + toolbar.Text);
            }
            base.OnQuickAccessToolbarAdded(toolbar);
        }

        /// <summary>
        /// The category is added to a ribbon only if one exists; otherwise it stays registered
        /// outside any ribbon. Tabs find their category by name in CopyRibbonTabProperties, so a
        /// context has to be added before its tabs.
        /// </summary>
        protected override void OnRibbonEditingContextAdded(UiRibbonEditingContext editingContext)
        {
            if (editingContext == null) {
                return;
            }

            var devExpressEditingContext = FindDevExEditingContext(editingContext);
            if (devExpressEditingContext == null) {
                devExpressEditingContext = CreateAndRegisterEditingContext(editingContext);
                CopyEditingContextProperties(editingContext, devExpressEditingContext);

                if (Ribbon != null) {
                    Ribbon.PageCategories.Add(devExpressEditingContext);
                }
            }
            base.OnRibbonEditingContextAdded(editingContext);
        }

        /// <summary>
        /// Name is the upper-cased ID: ID 'sketch' gives Name 'SKETCH', the form that
        /// ActivateRibbonEditingContext and GetEditingContextFromID search for.
        /// </summary>
        private static void CopyEditingContextProperties(UiRibbonEditingContext editingContext,
                                                        RibbonPageCategory devExEditingContext)
        {
            if (editingContext == null || devExEditingContext == null) {
                return;
            }

            devExEditingContext.Text = editingContext.Text;
            devExEditingContext.Name = editingContext.ID.ToUpperInvariant();
            devExEditingContext.Color = editingContext.Color;
        }

        /// <summary>
        /// Copies state from the WinForms combobox into the ribbon editor and wires both
        /// directions: editor value changes, focus loss and Enter go to the model side; WinForms
        /// text, the model's item list and model flags come back. The item list is cleared before
        /// copying so it holds each WinForms item once.
        /// </summary>
        private void CopyWindowsComboboxProperties(UiRibbonWindowsCombobox combobox,
                                                        Tuple<BarEditItem, RepositoryItemComboBox> tuple)
        {
            if (combobox == null || tuple == null) {
                return;
            }

            var outerCombobox = tuple.Item1;
            var innerComboBox = tuple.Item2;

            outerCombobox.Edit = innerComboBox;
            outerCombobox.Visibility = combobox.Visible ? BarItemVisibility.Always : BarItemVisibility.Never;
            outerCombobox.Enabled = combobox.Enabled;
            outerCombobox.Caption = combobox.Text;
            innerComboBox.Items.Clear();

            outerCombobox.EditValue = combobox.WindowsCombobox.Text;

            foreach (var item in combobox.WindowsCombobox.Items) {
                innerComboBox.Items.Add(item);
            }

            outerCombobox.Width = combobox.Width;

            innerComboBox.EditValueChanged += ComboBoxTextChanged;
            innerComboBox.Leave += ComboBoxLeave;
            innerComboBox.KeyDown += ComboBoxKeyDown;

            combobox.WindowsCombobox.TextChanged += WindowsComboboxTextChanged;
            combobox.ComboboxItemsChanged += ComboboxComboboxItemsChanged;
            combobox.Changed += ComboboxChanged;
        }

        /// <summary>
        /// Rebuilds the editor list from ComboboxItems, not from the WinForms combobox; a null list
        /// leaves the editor list empty.
        /// </summary>
        void ComboboxComboboxItemsChanged(object sender, EventArgs e)
        {
            var combobox = sender as UiRibbonWindowsCombobox;
            if (combobox == null || FindDevExWindowsCombobox(combobox) == null) {
                return;
            }
            var tuple = this.FindDevExWindowsCombobox(combobox);
            if (tuple != null) {
                tuple.Item2.Items.Clear();
                if (combobox.ComboboxItems != null) {
                    foreach (var item in combobox.ComboboxItems) {
                        tuple.Item2.Items.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Only Enter is handled. The editor's Tag must be the repository item; its pair is found
        /// by scanning the dictionary, and the model read from the repository item's Tag is told
        /// Enter was pressed.
        /// </summary>
        private void ComboBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) {
                var editor = sender as ComboBoxEdit;
                RepositoryItemComboBox itemComboBox = null;
                if (editor.Tag is RepositoryItemComboBox) {
                    itemComboBox = editor.Tag as RepositoryItemComboBox;
                }
                if (itemComboBox != null) {
                    foreach (var item in m_RibbonWindowsComboboxDictionary.Values) {
                        var repositoryItemComboBox = item.Item2;
                        if (repositoryItemComboBox == itemComboBox) {
                            var combobox = repositoryItemComboBox.Tag as UiRibbonWindowsCombobox;
                            if (combobox != null) {
                                combobox.NotifyEnterPressed();
                            }
                            break;
                        }
                    }
                }
                else {
                    return;
                }
            }
        }

        /// <summary>
        /// Same lookup as ComboBoxKeyDown, reporting focus loss to the model instead.
        /// </summary>
        private void ComboBoxLeave(object sender, EventArgs e)
        {
            var editor = sender as ComboBoxEdit;
            RepositoryItemComboBox itemComboBox = null;
            if (editor.Tag is RepositoryItemComboBox) {
                itemComboBox = editor.Tag as RepositoryItemComboBox;
            }
            if (itemComboBox != null) {
                foreach (var item in m_RibbonWindowsComboboxDictionary.Values) {
                    var repositoryItemComboBox = item.Item2;
                    if (repositoryItemComboBox == itemComboBox) {
                        var combobox = repositoryItemComboBox.Tag as UiRibbonWindowsCombobox;
                        if (combobox != null) {                            
                            combobox.NotifyLeave();
                        }
                        break;
                    }
                }
            }
            else {
                return;
            }
        }

        /// <summary>
        /// Each changed flag is copied on its own, so a change reporting only Text leaves Enabled
        /// and Visibility as they are.
        /// </summary>
        private void ComboboxChanged(object sender, ActionChangedEventArgs e)
        {
            var combobox = sender as UiRibbonWindowsCombobox;
            if (combobox != null)
            {
                var wrapper = FindDevExWindowsCombobox(combobox);
                if (wrapper != null)
                {
                    if (e.ChangeType.HasFlag(ActionChangeType.Enabled))
                    {
                        wrapper.Item1.Enabled = combobox.Enabled;
                    }
                    if (e.ChangeType.HasFlag(ActionChangeType.Text))
                    {
                        wrapper.Item1.Caption = combobox.Text;
                    }
                    if (e.ChangeType.HasFlag(ActionChangeType.Visible))
                    {
                        wrapper.Item1.Visibility = combobox.Visible ? BarItemVisibility.Always : BarItemVisibility.Never;
                    }
                }
            }
        }

        /// <summary>
        /// Pushes WinForms text into the ribbon editor; DropDownList boxes are skipped. The
        /// equality test ends the loop with ComboBoxTextChanged: typing '12' in the editor sets the
        /// WinForms text to '12', which raises this handler, finds EditValue already '12' and
        /// stops.
        /// </summary>
        private void WindowsComboboxTextChanged(object sender, EventArgs e)
        {
            var cb = sender as System.Windows.Forms.ComboBox;
            if (cb == null)
            {
                return;
            }

            if (cb.DropDownStyle == System.Windows.Forms.ComboBoxStyle.DropDownList)
            {
                return;
            }
            foreach (var item in m_RibbonWindowsComboboxDictionary.Keys)
            {
                if (item.WindowsCombobox == cb)
                {
                    if (m_RibbonWindowsComboboxDictionary[item].Item1.EditValue.Equals(cb.Text))
                    {
                        break;
                    }
                    m_RibbonWindowsComboboxDictionary[item].Item1.EditValue = cb.Text;
                    break;
                }
            }
        }

        /// <summary>
        /// Reverse direction of WindowsComboboxTextChanged; writes only when the texts differ,
        /// which ends the round trip.
        /// </summary>
        private void ComboBoxTextChanged(object sender, EventArgs e)
        {
            var editor = sender as ComboBoxEdit;
            RepositoryItemComboBox itemComboBox = null;
            if (editor.Tag is RepositoryItemComboBox)
            {
                itemComboBox = editor.Tag as RepositoryItemComboBox;
            }
            if (itemComboBox != null)
            {
                foreach (var item in m_RibbonWindowsComboboxDictionary.Values)
                {
                    var repositoryItemComboBox = item.Item2;
                    if (repositoryItemComboBox == itemComboBox)
                    {
                        var combobox = repositoryItemComboBox.Tag as UiRibbonWindowsCombobox;
                        if (combobox != null && !combobox.WindowsCombobox.Text.Equals(editor.EditValue))
                        {
                            combobox.WindowsCombobox.Text = editor.EditValue.ToString();
                        }
                        break;
                    }
                }
            }
            else {
                return;
            }
        }

        /// <summary>
        /// Get-or-create. New categories start hidden and collapsed, so they appear only once
        /// ActivateRibbonEditingContext shows them.
        /// </summary>
        private RibbonPageCategory CreateAndRegisterEditingContext(UiRibbonEditingContext editingContext)
        {
            if (editingContext == null) {
                return null;
            }

            RibbonPageCategory devExEditingContext = null;
            if (!m_RibbonEditingContextsDictionary.ContainsKey(editingContext)) {
                devExEditingContext = new RibbonPageCategory();
                devExEditingContext.Tag = editingContext;
                devExEditingContext.AutoStretchPageHeaders = true;
                devExEditingContext.Visible = false;
                devExEditingContext.Expanded = false;
                m_RibbonEditingContextsDictionary[editingContext] = devExEditingContext;
            }
            else {
                devExEditingContext = m_RibbonEditingContextsDictionary[editingContext];
            }

            return devExEditingContext;
        }

        /// <summary>
        /// Get-or-create of the edit item and repository pair; both get the model as Tag for the
        /// handlers' reverse lookups.
        /// </summary>
        private Tuple<BarEditItem, RepositoryItemComboBox> CreateAndRegisterWindowsCombobox(UiRibbonWindowsCombobox combobox)
        {
            if (combobox == null) {
                return null;
            }
            m_Log.DebugFormat("WindowsCombo Text {0}, ParentItem {1}, Parent {2}", 
                                combobox.Text, 
                                combobox.ParentItem != null ? combobox.ParentItem.Text : "null",
                                combobox.Parent != null ? combobox.Parent.Text : "null");
            Tuple<BarEditItem, RepositoryItemComboBox> devExPair = null;
            if (!m_RibbonWindowsComboboxDictionary.ContainsKey(combobox)) {
                var outerCombobox = new BarEditItem();
                outerCombobox.Tag = combobox;
                repcomboBox = new RepositoryItemComboBox();
                repcomboBox.Tag = combobox;
                devExPair = new Tuple<BarEditItem, RepositoryItemComboBox>(outerCombobox, repcomboBox);
                m_RibbonWindowsComboboxDictionary[combobox] = devExPair;
            }
            else {
                devExPair = m_RibbonWindowsComboboxDictionary[combobox];
            }
            return devExPair;
        }

        private RibbonPageCategory FindDevExEditingContext(UiRibbonEditingContext editingContext)
        {
            if (editingContext == null) {
                return null;
            }

            RibbonPageCategory devExEditingContext = null;
            if (m_RibbonEditingContextsDictionary.ContainsKey(editingContext)) {
                devExEditingContext = m_RibbonEditingContextsDictionary[editingContext];
            }

            return devExEditingContext;
        }

        private Tuple<BarEditItem, RepositoryItemComboBox> FindDevExWindowsCombobox(UiRibbonWindowsCombobox combobox)
        {
            if (combobox == null) {
                return null;
            }

            Tuple<BarEditItem, RepositoryItemComboBox> devExPair = null;
            if (m_RibbonWindowsComboboxDictionary.ContainsKey(combobox)) {
                devExPair = m_RibbonWindowsComboboxDictionary[combobox];
            }

            return devExPair;
        }


        /// <summary>
        /// Inserts the page before the first page whose model MergePriority is strictly greater, so
        /// equal priorities keep arrival order. Example: pages with priorities 10, 20 and 30 and a
        /// new tab of 20 insert at index 2, before 30. Tabs without a page, or pages already
        /// present, are skipped; every page in the collection needs a UiRibbonTab Tag.
        /// </summary>
        private void AddRibbonTab(RibbonPageCollection devExTabs, UiRibbonTab tab)
        {
            var devExTab = FindDevExRibbonTab(tab);
            if (devExTab == null) {
                return;
            }

            if (devExTabs.Contains(devExTab)) {
                return;
            }

            var addIndex = 0;
            var isAdded = false;
            foreach (RibbonPage devExRible in devExTabs)
            {
                var rible = devExRible.Tag as UiRibbonTab;
                if (tab.MergePriority < rible.MergePriority)
                {
                    devExTabs.Insert(addIndex, devExTab);
                    isAdded = true;
                    break;
                }
                addIndex++;
            }
            if (!isAdded)
            {
                devExTabs.Add(devExTab);
            }
        }
        /// <summary>
        /// Tabs without an editing context ID are added to the ribbon's pages here; tabs with one
        /// are placed in their category by CopyRibbonTabProperties. A repeat add only reaches the
        /// base handler.
        /// </summary>
        protected override void OnRibbonTabAdded(UiRibbonTab tab)
        {
            if (tab == null) {
                return;
            }

            var devExTab = FindDevExRibbonTab(tab);
            if (devExTab == null) {
                devExTab = CreateAndRegisterRibbonTab(tab);
                CopyRibbonTabProperties(tab, devExTab);

                var ribbonControl = FindDevExRibbon(tab.Ribbon);
                if (ribbonControl != null) {
                    if (string.IsNullOrEmpty(tab.EditingContextID)) {
                        AddRibbonTab(ribbonControl.Pages, tab);
                    }
                }
            }

            base.OnRibbonTabAdded(tab);
        }


        /// <summary>
        /// Rebuilds the collection in sorted order by copying, sorting, clearing and re-adding.
        /// List.Sort is not stable, so groups with equal MergePriority may swap places.
        /// </summary>
        private static void SortChunks(RibbonPageGroupCollection collection)
        {
            var ribbonPagesGroolsGrouptSortList = new List<RibbonPageGroup>();
            foreach (RibbonPageGroup ribbonPageGroup in collection)
            {
                ribbonPagesGroolsGrouptSortList.Add(ribbonPageGroup);
            }
            ribbonPagesGroolsGrouptSortList.Sort(CompareRibbonPageGroups);
            collection.Clear();
            collection.AddRange(ribbonPagesGroolsGrouptSortList.ToArray());
        }

        /// <summary>
        /// Orders by chunk MergePriority when both groups' Tags are adapters wrapping
        /// UiRibbonChunks; any other pair counts as equal.
        /// </summary>
        private static int CompareRibbonPageGroups(RibbonPageGroup x, RibbonPageGroup y)
        {
            if (x.Tag is DevExRibbonItemAdapterBase && y.Tag is DevExRibbonItemAdapterBase) {
                var uix = (x.Tag as DevExRibbonItemAdapterBase).Item as UiRibbonChunk;
                var uiy = (y.Tag as DevExRibbonItemAdapterBase).Item as UiRibbonChunk;
                if (uix != null && uiy != null) {
                    return uix.MergePriority.CompareTo(uiy.MergePriority);
                }
            }
            return 0;
        }

        /// <summary>
        /// Same ordering for pages by their UiRibbonTab MergePriority; pages without such Tags
        /// compare equal.
        /// </summary>
        private static int CompareRibbonTabs(RibbonPage x, RibbonPage y)
        {
            var uix = x.Tag as UiRibbonTab;
            var uiy = y.Tag as UiRibbonTab;
            if (uix != null && uiy != null) {
                return uix.MergePriority.CompareTo(uiy.MergePriority);
            }
            return 0;
        }


        /// <summary>
        /// Builds backstage content. Items whose parent is exactly UiRibbonApplicationMenu become
        /// tabs with a client control; items whose parent is exactly another menu item become
        /// entries inside that parent's content, found through the dictionaries, so parents must be
        /// added before their children. A top-level item whose tab is already registered is
        /// skipped.
        /// </summary>
        protected override void OnRibbonApplicationMenuItemAdded(UiRibbonApplicationMenuItem configMenuItem)
        {
            if (configMenuItem == null) {
                return;
            }

            var backstageViewTabItem = FindDevExBackstageViewTabItem(configMenuItem);
            if (backstageViewTabItem == null) {
                if (configMenuItem.Parent.GetType() == typeof(UiRibbonApplicationMenu)) {
                    var backstageViewClientControl = CreateAndRegisterBackstageViewClientControl(configMenuItem);
                    CopyBackstageViewClientControlProperties(configMenuItem, backstageViewClientControl);
                    backstageViewTabItem = CreateAndRegisterBackstageViewTabItem(configMenuItem);
                    CopyBackstageViewTabItemProperties(configMenuItem, backstageViewTabItem, backstageViewClientControl);

                    // User presses go to BackstagePanelButtonClicked, the same handler
                    // SelectBackstageTab calls.
                    backstageViewTabItem.ItemPressed += BackstagePanelButtonClicked;
                    // A separator item adds a plain separator; its tab item and client control are
                    // still created and registered but not shown.
                    if (configMenuItem.ID == "MenuSeparator")
                    {
                        var separator = new BackstageViewItemSeparator();
                        m_BackstageViewControl.Items.Add(separator);
                    }
                    else
                    {
                        m_BackstageViewControl.Items.Add(backstageViewTabItem);
                        m_BackstageViewControl.Controls.Add(backstageViewClientControl);
                    }

                    // The open tab is enabled and preselected only when licensed; AccessChanged
                    // updates its enabled state later.
                    if (configMenuItem.ID == OPEN_TAB_ID) {
                        if (ApplicationBase.AccessManager.IsLicensed) {
                            configMenuItem.Enabled = true;
                            m_BackstageViewControl.SelectedTab = backstageViewTabItem;
                        }
                        else {
                            configMenuItem.Enabled = false;
                        }

                        // The open page is a split view with a title, the recent binders list and
                        // a buttons panel that the open tab's sub-items fill.
                        m_BackstageOpenSplitViewControl = new BackstageSplitViewControl();
                        m_BackstageOpenSplitViewControl.Dock = DockStyle.Fill;
                        m_BackstageOpenSplitViewControl.Margin = new System.Windows.Forms.Padding(30, 0, 0, 0);
                        m_BackstageOpenSplitViewControl.BorderStyle = BorderStyle.None;
                        // This control is new and unregistered; the buttons control from
                        // CreateAndRegisterRecentItemControl is the one registered for this item,
                        // and sub-items check for it before adding themselves.
                        m_RecentItemControlForOpenPage = CreateAndRegisterRecentItemControlForOpenPage(configMenuItem);
                        CopyRecentItemControlPropertiesForRecentBinders(configMenuItem, m_RecentItemControlForOpenPage);

                        backstageViewClientControl.Controls.Add(m_BackstageOpenSplitViewControl);
                        m_BackstageOpenSplitViewControl.AddTitlePanel("  " + Resources.RecentBindersBackstageTitle);
                        m_BackstageOpenSplitViewControl.AddRecentBindersPanel(m_RecentItemControlForOpenPage);

                        // Both stack panels are created once and kept in fields: the open tab's
                        // sub-items join the buttons panel, and PopulateRecentBinders and
                        // ItemChanged use the list panel.
                        if (m_RecentBindersButtonsRecentStackPanel == null) {
                            m_RecentBindersButtonsRecentStackPanel = new RecentStackPanel();
                        }
                        var buttonsRecentItemControl = CreateAndRegisterRecentItemControl(configMenuItem);
                        CopyRecentItemControlPropertiesForSubMenu(configMenuItem, buttonsRecentItemControl);
                        buttonsRecentItemControl.Title = configMenuItem.PopupHeading;
                        buttonsRecentItemControl.MainPanel = m_RecentBindersButtonsRecentStackPanel;
                        m_BackstageOpenSplitViewControl.AddButtonsPanel(buttonsRecentItemControl);
                        buttonsRecentItemControl.BorderStyle = BorderStyles.NoBorder;

                        if (m_RecentBindersListRecentStackPanel == null)
                        {
                            m_RecentBindersListRecentStackPanel = new RecentStackPanel();
                        }
                        // Replaces the default content panel that
                        // CopyRecentItemControlPropertiesForRecentBinders just set, so the shown
                        // list is the shared field panel.
                        m_RecentItemControlForOpenPage.DefaultContentPanel = m_RecentBindersListRecentStackPanel;

                        m_RecentItemControlForOpenPage.ShowTitle = false;
                        m_RecentItemControlForOpenPage.ShowSplitter = false;
                        m_RecentItemControlForOpenPage.SplitterPosition = 0;
                        m_RecentItemControlForOpenPage.Appearances.RecentItemControl.BackColor = BrimetoColourDefinitions.BrimetoGreyLight;
                        m_RecentItemControlForOpenPage.Appearances.Title.BackColor = BrimetoColourDefinitions.BrimetoGreyLight;
                        m_RecentItemControlForOpenPage.BorderStyle = BorderStyles.NoBorder;
                        m_RecentItemControlForOpenPage.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
                        // Fills the list from m_RecentDocuments, which
                        // CopyRibbonApplicationMenuProperties sets when the application menu is
                        // added; if it is still null, an error is logged and the list stays empty.
                        PopulateRecentBinders(m_RecentBindersListRecentStackPanel);
                    }
                    else if (configMenuItem.ID == "NewMainMenuItem" || configMenuItem.ID == "HelpMenuItem")
                    {
                        // The new and help tabs host sub-items in a registered recent item
                        // control; every other top-level tab gets a vertical default user control.
                        m_RecentItemControl = CreateAndRegisterRecentItemControl(configMenuItem);
                        CopyRecentItemControlPropertiesForSubMenu(configMenuItem, m_RecentItemControl);
                        backstageViewClientControl.Controls.Add(m_RecentItemControl);
                    }
                    else
                    {
                        var defaultUserControl = CreateAndRegisterDefaultUserControl(configMenuItem, true);
                        backstageViewClientControl.Controls.Add(defaultUserControl);
                    }
                }
                else if (configMenuItem.Parent.GetType() ==  typeof(UiRibbonApplicationMenuItem))
                {
                    // Sub-items of the open tab become buttons in the shared buttons panel, except
                    // the item with ID RecentBindersMenuItem, which is skipped.
                    if (((UiRibbonApplicationMenuItem)configMenuItem.Parent).ID == OPEN_TAB_ID)
                    {
                        if (configMenuItem.ID != "RecentBindersMenuItem")
                        {
                            var openRecentItemControl = FindDevExpressRecentItemControl(configMenuItem.Parent as UiRibbonApplicationMenuItem);
                            if (openRecentItemControl != null)
                            {
                                var recentTabItemForOpenControl = CreateAndRegisterRecentTabItem(configMenuItem);
                                CopyRecentTabItemProperties(configMenuItem, recentTabItemForOpenControl);
                                recentTabItemForOpenControl.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
                                m_RecentBindersButtonsRecentStackPanel.Items.Add(recentTabItemForOpenControl);
                            }
                        }
                    }
                    else
                    {
                        // Sub-items of other tabs go into the parent's recent item control; a
                        // parent without one, such as a default-control tab, gets no entry.
                        var recentItemControl = FindDevExpressRecentItemControl(configMenuItem.Parent as UiRibbonApplicationMenuItem);
                        if (recentItemControl != null)
                        {
                            var recentTabItem = CreateAndRegisterRecentTabItem(configMenuItem);
                            CopyRecentTabItemProperties(configMenuItem, recentTabItem);
                            recentItemControl.MainPanel.Items.Add(recentTabItem);
                        }
                    }
                }

            }
            base.OnRibbonApplicationMenuItemAdded(configMenuItem);
        }

        /// <summary>
        /// The attribute names CanOpenHelpUrl as the check for this action; the URL goes to
        /// Process.Start unchanged.
        /// </summary>
        [ActionMethod("Show help URL", "Start a process with input help URL", "CanOpenHelpUrl")]
        public static void OpenHelpUrl(string url)
        {
            m_Log.DebugFormat("Show url - {0}", url);
            Process.Start(url);
        }

        /// <summary>
        /// Help URLs may be opened only while licensed.
        /// </summary>
        public static bool CanOpenHelpUrl()
        {
            if (!ApplicationBase.AccessManager.IsLicensed)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Swaps the 'id=en' parameter for the two-letter language of the current UI culture.
        /// Example: culture 'de-CH' gives 'de', so '...?id=en' becomes '...?id=de'. Every
        /// occurrence is replaced, and the invariant culture's empty name gives 'id='.
        /// </summary>
        private static string UpdateLanguageInUrl(string url)
        {
            var currentCultureName = Thread.CurrentThread.CurrentUICulture.Name;
            if (currentCultureName.Length > 2)
            {
                currentCultureName = currentCultureName.Substring(0, 2);
            }
            url = url.Replace("id=en", string.Format("id={0}", currentCultureName));
            return url;
        }

        private void BackstageRecentTabItemClicked(object sender, RecentItemEventArgs e)
        {
            var item = sender as RecentTabItem;
            if (item == null) {
                return;
            }

            var uiMenuItem = item.Tag as UiRibbonApplicationMenuItem;
            if (uiMenuItem == null) {
                return;
            }
        }


        /// <summary>
        /// Disabled tabs and tabs without a menu item are ignored. Embedded items run inside the
        /// open backstage and are remembered for the Backstage property. Others run under a wait
        /// cursor, and CloseBackstageOnSelected with CloseBackstageBeforeActionMethod decides
        /// whether the backstage closes before the action, after it, or not at all.
        /// </summary>
        private void BackstagePanelButtonClicked(object sender, BackstageViewItemEventArgs e)
        {
            var item = sender as BackstageViewTabItem;
            if (item == null) {
                return;
            }

            if (!item.Enabled) {
                return;
            }

            var uiMenuItem = item.Tag as UiRibbonApplicationMenuItem;
            if (uiMenuItem == null) {
                return;
            }

            if (uiMenuItem.IsBackstageEmbedded)
            {
                m_ClickedBackstageViewTabItem = item;
                uiMenuItem.PerformClick();
            }
            else {
                m_ClickedBackstageViewTabItem = null;
                Cursor.Current = Cursors.WaitCursor;
                if (uiMenuItem.CloseBackstageOnSelected)
                {
                    if (uiMenuItem.CloseBackstageBeforeActionMethod)
                    {
                        m_BackstageViewControl.Close();
                        uiMenuItem.PerformClick();
                    }
                    else
                    {
                        uiMenuItem.PerformClick();
                        m_BackstageViewControl.Close();
                    }
                }
                else
                {
                    uiMenuItem.PerformClick();
                }
                Cursor.Current = Cursors.Default;
            }

        }

        /// <summary>
        /// Loads the binder whose path is in the item's Tag through an application menu. A disabled
        /// menu shows the close-task message and closes the backstage without loading. Otherwise
        /// the backstage closes, the shared document list is taken from that menu, the document is
        /// loaded and the list is rebuilt from it.
        /// </summary>
        private void RecentBinderClicked(object sender, RecentItemEventArgs e)
        {
            var recentBinderItem = sender as RecentPinItem;
            // Takes the key of the first entry whose widget is not null; null when no menu is
            // registered, which ends the handler.
            var result = m_ApplicationMenuDictionary.FirstOrDefault(x => x.Value != null).Key;

            if (result == null) {
                return;
            }

            if (!result.Enabled) {

                MessageBox.Show(Resources.CloseTaskMessageText1 + "\n" + Resources.CloseTaskMessageText2, recentBinderItem.Caption);
                m_BackstageViewControl.Close();
                return;
            }
            m_BackstageViewControl.Close();
            m_RecentDocuments = result.RecentDocuments;
            result.LoadDocument(recentBinderItem.Tag as string);
            PopulateRecentBinders(m_RecentBindersListRecentStackPanel);
        }

        /// <summary>
        /// The panel itself must not be null; only its Items collection and the shared document
        /// list are checked, each logging an error and leaving the list as it is. Otherwise the
        /// list is cleared and rebuilt in document order, skipping and logging null entries.
        /// </summary>
        private void PopulateRecentBinders(RecentStackPanel recentStackPanel)
        {
            if (recentStackPanel.Items == null)
            {
                m_Log.Error("One or several recent binders could not be added to the the Recent Binders list, due to corrupt RecentStackPanel. ");
                return;
            }

            if (m_RecentDocuments == null)
            {
                m_Log.Error("One or several recent binders could not be added to the the Recent Binders list, due to corrupt Recent Documents list. ");
                return;
            }

            recentStackPanel.Items.Clear();
            foreach (var recentDocument in m_RecentDocuments)
            {
                if (recentDocument != null)
                {
                    var lastModifiedText = "Last modified: ";
                    // Tag keeps the path for RecentBinderClicked. The description shows the path
                    // on one line and 'Last modified: ' with the access time on the next.
                    var newRecentItem = new RecentPinItem
                    {
                        Caption = recentDocument.Title,
                        Description = recentDocument.Path + "\n" + lastModifiedText + recentDocument.LastAccess,
                        Glyph = CreateThumbnail(recentDocument.Thumbnail),
                        Tag = recentDocument.Path,
                        GlyphAlignment = RecentPinItemGlyphAlignment.Far,
                        Name = "recentLabelItem",
                        PinButtonVisibility = RecentPinButtonVisibility.Hovered,
                        PinButtonChecked = false
                    };
                    newRecentItem.PinButtonCheckedChanged += RecentPinItem_PinButtonCheckedChanged;
                    newRecentItem.ItemClick += RecentBinderClicked;
                    // Hovered and selected share one appearance; Assign copies its settings into
                    // each state's own appearance.
                    var itemNormalAppearance = new AppearanceObject();
                    itemNormalAppearance.Font = new Font("Segoe UI", 14);
                    itemNormalAppearance.FontStyleDelta = FontStyle.Bold;
                    itemNormalAppearance.TextOptions.VAlignment = VertAlignment.Top;
                    var itemAppearanceOption = new AppearanceObject();
                    itemAppearanceOption.Font = new Font("Segoe UI", 14);
                    itemAppearanceOption.FontStyleDelta = FontStyle.Bold;
                    itemAppearanceOption.TextOptions.VAlignment = VertAlignment.Top;
                    itemAppearanceOption.BackColor = Color.Yellow;
                    itemAppearanceOption.BorderColor = Color.Red;
                    var itemSelected = itemAppearanceOption;
                    newRecentItem.Appearances.ItemNormal.Assign(itemNormalAppearance);
                    newRecentItem.Appearances.ItemHovered.Assign(itemAppearanceOption);
                    newRecentItem.Appearances.ItemSelected.Assign(itemSelected);
                    recentStackPanel.Items.Add(newRecentItem);
                }
                else
                {
                    m_Log.Error(Resources.RecentBinderCorruptedMessage);
                }
            }
            recentStackPanel.Name = "recentStackPanel";
        }

        private void RecentPinItem_PinButtonCheckedChanged(object sender, RecentItemEventArgs e)
        {
        }

        /// <summary>
        /// Uses the thumbnail's largest icon, else DefaultThumbnail.png in the executable's
        /// Configuration\Icons folder, else returns null. A gray frame is drawn on the image
        /// itself: for a 64 by 64 image the rectangle spans 0,0 to 63,63, covering the outermost
        /// pixels.
        /// </summary>
        private Image CreateThumbnail(IconHandler thumbnail)
        {
            Image image = null;

            if (thumbnail != null) {
                image = thumbnail.GetLargestIcon();
            }

            if (image == null)
            {
                var dir = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                var filename = Path.Combine(dir, @"Configuration\Icons\DefaultThumbnail.png");

                if (File.Exists(filename))
                {
                    image = Image.FromFile(filename);
                }
            }

            if (image != null)
            {
                Graphics g = Graphics.FromImage(image);
                var p = Pens.Gray;
                g.DrawRectangle(p, new Rectangle(0, 0, image.Width - 1, image.Height - 1));
            }

            return image;
        }

        /// <summary>
        /// Registers the menu, makes the backstage control the application button's drop-down and
        /// links the menu to the ribbon control. The menu's Owner must be a UiRibbon whose control
        /// is registered.
        /// </summary>
        protected override void OnRibbonApplicationMenuAdded(UiRibbonApplicationMenu appMenu)
        {
            if (appMenu == null) {
                return;
            }

            var devExAppMenu = FindDevExRibbonApplicationMenu(appMenu);
            if (devExAppMenu == null)
            {
                devExAppMenu = CreateAndRegisterRibbonApplicationMenu(appMenu);
                // This also copies the menu's recent document list into the shared static field.
                CopyRibbonApplicationMenuProperties(appMenu, devExAppMenu);
                var ribbon = appMenu.Owner as UiRibbon;
                var ribbonControl = FindDevExRibbon(ribbon);
                ribbonControl.ApplicationButtonDropDownControl = m_BackstageViewControl;
                if (ribbonControl != null) {
                    ribbonControl.ShowApplicationButton = DefaultBoolean.True;
                    devExAppMenu.Ribbon = ribbonControl;
                }
            }
            base.OnRibbonApplicationMenuAdded(appMenu);
        }

        /// <summary>
        /// Copies control visibility back to the model between BeginUpdate and
        /// EndUpdateWithoutEvents, so the model does not report the change back to this driver.
        /// </summary>
        protected void OnVisibleChanged(object sender, EventArgs e)
        {
            var ribbonControl = sender as RibbonControl;
            if (ribbonControl == null) {
                return;
            }

            var ribbon = ribbonControl.Tag as UiRibbon;
            if (ribbon == null) {
                return;
            }

            ribbon.BeginUpdate();
            ribbon.Visible = ribbonControl.Visible;
            ribbon.EndUpdateWithoutEvents();
        }

        /// <summary>
        /// Maps the selected page back to its model tab and stores it as SelectedRibbonTab of the
        /// first UiRibbon in the shared dictionary. Default-category pages are also remembered as
        /// the page to return to after an editing context ends.
        /// </summary>
        protected void OnSelectedTabChanged(object sender, EventArgs e)
        {
            if (m_RibbonsDictionary.Count > 0) {
                foreach (var uiTab in m_RibbonTabsDictionary.Keys)
                {
                    if (m_RibbonTabsDictionary[uiTab] == Ribbon.SelectedPage)
                    {
                        if (Ribbon.SelectedPage.IsInDefaultCategory)
                        {
                            PreviousActiveTab = Ribbon.SelectedPage;
                        }
                        m_RibbonsDictionary.First().Key.SelectedRibbonTab = uiTab;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Base runs first; the control is then dropped from the static dictionary.
        /// </summary>
        protected override void OnRibbonRemoved(UiRibbon ribbon)
        {
            base.OnRibbonRemoved(ribbon);
            if (ribbon == null) {
                return;
            }

            var ribbonControl = FindDevExRibbon(ribbon);
            if (ribbonControl != null) {
                UnRegisterRibbon(ribbon);
            }
        }

        /// <summary>
        /// The old ribbon is removed before the new one is added, so the new one gets its own
        /// control and header setup through OnRibbonAdded.
        /// </summary>
        protected override void OnRibbonReplaced(UiRibbon newRibbon, UiRibbon oldRibbon)
        {
            base.OnRibbonReplaced(newRibbon, oldRibbon);
            OnRibbonRemoved(oldRibbon);
            OnRibbonAdded(newRibbon);
        }

        /// <summary>
        /// Only visibility is mirrored from model to control; other change flags are left to the
        /// base handler.
        /// </summary>
        protected override void OnRibbonChanged(UiRibbon ribbon, ActionChangedEventArgs e)
        {
            base.OnRibbonChanged(ribbon, e);
            var ribbonControl = FindDevExRibbon(ribbon);
            if (ribbonControl != null) {
                if ((e.ChangeType & ActionChangeType.Visible) != 0 && ribbon != null) {
                    ribbonControl.Visible = ribbon.Visible;
                }
            }
        }

        /// <summary>
        /// Membership in m_RibbonItemDictionary; null gives false.
        /// </summary>
        public override bool ContainsRibbonItem(UiToolstripItem item)
        {
            if (item == null) {
                return false;
            }

            if (m_RibbonItemDictionary.ContainsKey(item)) {
                return true;
            }

            return false;
        }

        public override int RibbonItemCount
        {
            get { return m_RibbonItemDictionary.Count; }
        }

        protected override void OnRibbonItemAdded(UiToolstripItem ribbonItem)
        {
            if (ribbonItem == null) {
                return;
            }

            base.OnRibbonItemAdded(ribbonItem);
        }

        protected override void OnRibbonItemRemoved(UiToolstripItem ribbonItem)
        {
            base.OnRibbonItemRemoved(ribbonItem);
        }

        /// <summary>
        /// Only BarButtonItems found in m_RibbonItemDictionary are updated, with the image and
        /// plain hint for the matching flags.
        /// </summary>
        protected override void OnRibbonItemChanged(UiToolstripItem item, ActionChangedEventArgs e)
        {
            base.OnRibbonItemChanged(item, e);
            var barButtonItem = FindDevExRibbonItem(item) as BarButtonItem;

            if (barButtonItem == null || item == null) {
                return;
            }

            if ((e.ChangeType & ActionChangeType.Image) != 0) {
                barButtonItem.ImageOptions.Image = item.Image;
            }

            if ((e.ChangeType & ActionChangeType.Tooltip) != 0) {
                barButtonItem.Hint = item.Tooltip;
            }
        }


        /// <summary>
        /// Returns the control's Visible for a registered ribbon and false for any other item.
        /// </summary>
        public override bool FindVisibleStatus(UiItem item)
        {
            var visibleStatus = false;
            var ribbonControl = FindDevExRibbon(item as UiRibbon);
            if (ribbonControl != null) {
                visibleStatus = ribbonControl.Visible;
            }
            else {
                FindDevExRibbonItem(item as UiToolstripItem);
            }
            return visibleStatus;
        }

        /// <summary>
        /// Closes the backstage view.
        /// </summary>
        public void CloseBackstage()
        {
            m_BackstageViewControl.Close();
        }

        /// <summary>
        /// Logs the selected page's text, or an error when there is no ribbon or no selected page.
        /// </summary>
        [ActionMethod("DEBUG: Traverse Active Ribbon Tab")]
        public void TraverseActiveRibbonTab()
        {
            var ribbon = Ribbon;
            if (ribbon == null) {
                m_Log.Error("TraverseActiveRibbonTab: No Ribbon found!");
                return;
            }
            var tab = ribbon.SelectedPage;
            if (tab == null) {
                m_Log.Error("TraverseActiveRibbonTab: No active Tab found!");
                return;
            }

            m_Log.Info("TraverseActiveRibbonTab [Tab:" + tab.Text + "]");
            foreach (RibbonPageGroup group in tab.Groups)
            {
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// First non-null control in the static dictionary, null when none is registered; most
        /// members act on this one control.
        /// </summary>
        private RibbonControl Ribbon
        {
            get { return m_RibbonsDictionary.Values.FirstOrDefault(ribbon => ribbon != null); }
        }

        /// <summary>
        /// Null unless the parent driver is a DivElementsDriver.
        /// </summary>
        public RibbonBarManager FindDevExRibbonManager()
        {
            var parent = Parent as DivElementsDriver;
            if (parent != null) {
                return parent.DevExRibbonManager;
            }
            return null;
        }

        /// <summary>
        /// Throws when no ribbon is registered, since Ribbon is then null.
        /// </summary>
        public RibbonStatusBar RibbonStatusBar
        {
            get { return Ribbon.StatusBar; }
        }

        /// <summary>
        /// An empty UiBackstage unless the last press was on an embedded tab; then it wraps that
        /// tab's content control's child controls.
        /// </summary>
        public override UiBackstage Backstage
        {
            get
            {
                var menuItem = m_ClickedBackstageViewTabItem?.Tag as UiToolstripItem;
                if (menuItem == null)
                {
                    return new UiBackstage();
                }

                var chunkItems = m_ClickedBackstageViewTabItem.ContentControl.Controls;
                return new UiBackstage(chunkItems);
            }
        }

        /// <summary>
        /// Null for null or unregistered items; the Find helpers below follow the same rule for
        /// their own dictionaries.
        /// </summary>
        private BackstageViewTabItem FindDevExBackstageViewTabItem(UiRibbonApplicationMenuItem menuItem)
        {
            if (menuItem == null) {
                return null;
            }

            if (m_BackstageViewTabItemDictionary.ContainsKey(menuItem) == false) {
                return null;
            }

            return m_BackstageViewTabItemDictionary[menuItem];
        }

        /// <summary>
        /// FindDevExRecentTabItem and FindDevExpressRecentTabItem read the same dictionary and
        /// differ only in return type.
        /// </summary>
        private ExtendedRecentTabItem FindDevExRecentTabItem(UiRibbonApplicationMenuItem menuItem)
        {
            if (menuItem == null) {
                return null;
            }

            if (!m_RecentTabItemDictionary.ContainsKey(menuItem))
            {
                return null;
            }

            return m_RecentTabItemDictionary[menuItem];
        }

        private ExtendedRecentItemControl FindDevExExtendedRecentItemControl(UiRibbonApplicationMenuItem menuItem)
        {
            if (menuItem == null) {
                return null;
            }

            if (!m_RecentItemControlDictionary.ContainsKey(menuItem))
            {
                return null;
            }

            return m_RecentItemControlDictionary[menuItem];
        }

        private RecentTabItem FindDevExpressRecentTabItem(UiRibbonApplicationMenuItem menuItem)
        {
            if (menuItem == null) {
                return null;
            }

            if (!m_RecentTabItemDictionary.ContainsKey(menuItem))
            {
                return null;
            }

            return m_RecentTabItemDictionary[menuItem];
        }

        private ExtendedRecentItemControl FindDevExpressRecentItemControl(UiRibbonApplicationMenuItem configMenuItem)
        {
            if (configMenuItem == null)
            {
                return null;
            }

            if (!m_RecentItemControlDictionary.ContainsKey(configMenuItem))
            {
                return null;
            }

            return m_RecentItemControlDictionary[configMenuItem];
        }

        private BackstageDefaultUserControl FindDefaultUserControl(UiRibbonApplicationMenuItem configMenuItem)
        {
            if (configMenuItem == null) {
                return null;
            }

            if (!m_BackstageDefaultUserControlDictionary.ContainsKey(configMenuItem)) {
                return null;
            }

            return m_BackstageDefaultUserControlDictionary[configMenuItem];
        }


        /// <summary>
        /// Internal so adapters can reach a tab's page; null for unknown tabs.
        /// </summary>
        internal RibbonPage FindDevExRibbonTab(UiRibbonTab tab)
        {
            if (tab == null) {
                return null;
            }

            if (!m_RibbonTabsDictionary.ContainsKey(tab)) {
                return null;
            }

            return m_RibbonTabsDictionary[tab];
        }

        private ApplicationMenu FindDevExRibbonApplicationMenu(UiRibbonApplicationMenu appMenu)
        {
            if (appMenu == null) {
                return null;
            }

            if (!m_ApplicationMenuDictionary.ContainsKey(appMenu)) {
                return null;
            }

            return m_ApplicationMenuDictionary[appMenu];
        }

        private RibbonControl FindDevExRibbon(UiRibbon ribbon)
        {
            if (ribbon == null) {
                return null;
            }

            if (!m_RibbonsDictionary.ContainsKey(ribbon)) {
                return null;
            }

            return m_RibbonsDictionary[ribbon];
        }

        private RibbonQuickAccessToolbar FindDevExpressQuickAccessToolbar(UiQuickAccessToolbar toolbar)
        {
            if (toolbar == null) {
                return null;
            }

            if (!m_QuickAccessToolbarDictionary.ContainsKey(toolbar)) {
                return null;
            }

            return m_QuickAccessToolbarDictionary[toolbar];
        }

        private BarItem FindDevExRibbonItem(UiToolstripItem item)
        {
            if (item == null) {
                return null;
            }

            BarItem devExItem = null;
            if (m_RibbonItemDictionary.ContainsKey(item)) {
                devExItem = m_RibbonItemDictionary[item];
            }

            return devExItem;
        }

        private RibbonPage CreateAndRegisterRibbonTab(UiRibbonTab tab)
        {
            if (tab == null) {
                return null;
            }

            RibbonPage devExTab;
            if (!m_RibbonTabsDictionary.ContainsKey(tab)) {
                devExTab = new RibbonPage
                {
                    Tag = tab
                };
                m_RibbonTabsDictionary[tab] = devExTab;
            }
            else {
                devExTab = m_RibbonTabsDictionary[tab];
            }

            return devExTab;
        }

        /// <summary>
        /// An empty ID means the default category; otherwise names are matched ignoring case. A
        /// null ID matches nothing and gives null, as does the ID of a context not yet added.
        /// </summary>
        private RibbonPageCategory GetEditingContextFromID(string id) {
            if(id == string.Empty) {
                return Ribbon.DefaultPageCategory;
            }

            foreach(RibbonPageCategory cat in Ribbon.PageCategories) {
                if(cat.Name.Equals(id, StringComparison.OrdinalIgnoreCase)) {
                    return cat;
                }
            }

            return null;
        }



        /// <summary>
        /// ItemChanged is subscribed on every call, even when the widget is reused, and each Create
        /// helper adds its own subscription, so ItemChanged may run several times for one change;
        /// each run copies the same current values.
        /// </summary>
        private BackstageViewTabItem CreateAndRegisterBackstageViewTabItem(UiRibbonApplicationMenuItem menuItem)
        {
            if (menuItem == null) {
                return null;
            }

            menuItem.Changed += ItemChanged;

            BackstageViewTabItem backstageViewTabItem;
            if (!m_BackstageViewTabItemDictionary.ContainsKey(menuItem)) {

                backstageViewTabItem = new BackstageViewTabItem
                {
                    Tag = menuItem,
                };

                m_BackstageViewTabItemDictionary[menuItem] = backstageViewTabItem;
            }
            else {
                backstageViewTabItem = m_BackstageViewTabItemDictionary[menuItem];
            }

            return backstageViewTabItem;
        }

        private BackstageViewClientControl CreateAndRegisterBackstageViewClientControl(UiRibbonApplicationMenuItem configMenuItem)
        {
            if (configMenuItem == null)
            {
                return null;
            }

            configMenuItem.Changed += ItemChanged;

            BackstageViewClientControl backstageViewClientControl;
            if (!m_BackstageViewClientControlDictionary.ContainsKey(configMenuItem))
            {
                // Fills the tab's content area; Tag links back to the menu item.
                backstageViewClientControl = new BackstageViewClientControl
                {
                    Tag = configMenuItem,
                    Dock = DockStyle.Fill,
                    Location = new Point(300, 200),
                    BackColor = Color.Red
                };

                m_BackstageViewClientControlDictionary[configMenuItem] = backstageViewClientControl;
            }
            else
            {
                backstageViewClientControl = m_BackstageViewClientControlDictionary[configMenuItem];
            }

            return backstageViewClientControl;
        }


        /// <summary>
        /// Get-or-create with the large title font; this registration is what lets sub-items find
        /// the control.
        /// </summary>
        private ExtendedRecentItemControl CreateAndRegisterRecentItemControl(UiRibbonApplicationMenuItem configMenuItem)
        {
            if (configMenuItem == null) {
                return null;
            }

            configMenuItem.Changed += ItemChanged;

            ExtendedRecentItemControl recentItemControl;
            if (!m_RecentItemControlDictionary.ContainsKey(configMenuItem))
            {
                recentItemControl = new ExtendedRecentItemControl
                {
                    Margin = new System.Windows.Forms.Padding(0, 0, 0, 0),
                    Dock = DockStyle.Fill,
                    Tag = configMenuItem
                };
                recentItemControl.Appearances.Title.Font = new Font("Segoe UI", 28F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                recentItemControl.Appearances.Title.ForeColor = BrimetoColourDefinitions.BrimetoBlack;
                m_RecentItemControlDictionary[configMenuItem] = recentItemControl;
            }
            else {
                recentItemControl = m_RecentItemControlDictionary[configMenuItem];
            }

            return recentItemControl;
        }


        /// <summary>
        /// Builds a new control on each call and records it in no dictionary; the caller keeps it
        /// in m_RecentItemControlForOpenPage.
        /// </summary>
        private ExtendedRecentItemControl CreateAndRegisterRecentItemControlForOpenPage(UiRibbonApplicationMenuItem configMenuItem)
        {
            if (configMenuItem == null) {
                return null;
            }

            configMenuItem.Changed += ItemChanged;

            var recentItemControl = new ExtendedRecentItemControl
            {
                Margin = new System.Windows.Forms.Padding(0, 0, 0, 0),
                Dock = DockStyle.Fill,
                Tag = configMenuItem,
                Appearances = {Title = {Font = new Font("Segoe UI", 28F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0))),ForeColor = BrimetoColourDefinitions.BrimetoBlack}}
            };

            return recentItemControl;
        }

        /// <summary>
        /// Get-or-create; new items start with HasActiveAction true and send clicks to
        /// RecentItemClicked. m_recentBinders ends up holding the last item returned.
        /// </summary>
        private RecentTabItem CreateAndRegisterRecentTabItem(UiRibbonApplicationMenuItem menuItem)
        {
            if (menuItem == null)
            {
                return null;
            }

            menuItem.Changed += ItemChanged;
            ExtendedRecentTabItem recentTabItem;
            if (!m_RecentTabItemDictionary.ContainsKey(menuItem))
            {
                recentTabItem = new ExtendedRecentTabItem()
                {
                    Tag = menuItem,
                    HasActiveAction = true
                };
                recentTabItem.ItemClick += RecentItemClicked;
                m_RecentTabItemDictionary[menuItem] = recentTabItem;
            }
            else
            {
                recentTabItem = m_RecentTabItemDictionary[menuItem];

            }
            m_recentBinders = recentTabItem;
            return recentTabItem;
        }

        /// <summary>
        /// Get-or-create; isVertical is used only when the control is first built.
        /// </summary>
        private BackstageDefaultUserControl CreateAndRegisterDefaultUserControl(UiRibbonApplicationMenuItem configMenuItem, bool isVertical)
        {
            if (configMenuItem == null) {
                return null;
            }

            configMenuItem.Changed += ItemChanged;

            BackstageDefaultUserControl defaultUserControl;
            if (!m_BackstageDefaultUserControlDictionary.ContainsKey(configMenuItem)) {
                defaultUserControl = new BackstageDefaultUserControl(isVertical)
                {
                    Tag = configMenuItem,
                    BackColor = BrimetoColourDefinitions.BrimetoGreyLight,
                    Dock = DockStyle.Fill
                };

                m_BackstageDefaultUserControlDictionary[configMenuItem] = defaultUserControl;
            }
            else {
                defaultUserControl = m_BackstageDefaultUserControlDictionary[configMenuItem];
            }

            return defaultUserControl;
        }

        /// <summary>
        /// Sets the title and fresh default and main panels; the open tab replaces the default
        /// panel right afterwards.
        /// </summary>
        private static void CopyRecentItemControlPropertiesForRecentBinders(UiRibbonApplicationMenuItem configMenuItem,
            ExtendedRecentItemControl recentItemControl)
        {
            if (configMenuItem == null || recentItemControl == null)
            {
                return;
            }
            recentItemControl.Title = configMenuItem.PopupHeading;

            var defaultContentPanel = new RecentStackPanel();
            defaultContentPanel.Name = "recentStackPanelDefaultContentPanel";
            recentItemControl.DefaultContentPanel = defaultContentPanel;


            var mainPanel = new RecentStackPanel();
            mainPanel.Name = "recentStackPanelMainPanel";
            recentItemControl.MainPanel = mainPanel;
        }

        /// <summary>
        /// Like the recent binders version, but also indents the main panel 30 pixels on the left,
        /// hides splitter and border, greys the background and sets the splitter position to 500.
        /// </summary>
        private static void CopyRecentItemControlPropertiesForSubMenu(UiRibbonApplicationMenuItem configMenuItem,
            RecentItemControl recentItemControl)
        {
            if ((configMenuItem == null) || (recentItemControl == null))
            {
                return;
            }
            recentItemControl.Title = configMenuItem.PopupHeading;

            var defaultContentPanel = new RecentStackPanel();
            defaultContentPanel.Name = "recentStackPanelDefaultContentPanel";
            recentItemControl.DefaultContentPanel = defaultContentPanel;

            var mainPanel = new RecentStackPanel();
            mainPanel.Name = "recentStackPanelMainPanel";
            mainPanel.PanelPadding = new System.Windows.Forms.Padding(30, 0, 0, 0);
            recentItemControl.MainPanel = mainPanel;

            recentItemControl.ShowSplitter = false;
            recentItemControl.BorderStyle = BorderStyles.NoBorder;
            recentItemControl.Appearances.RecentItemControl.BackColor = BrimetoColourDefinitions.BrimetoGreyLight;
            recentItemControl.SplitterPosition = 500;
        }

        /// <summary>
        /// Get-or-create. The Changed handler on the menu's recent documents captures this menu
        /// pair and refreshes the shared list whenever the documents change; it is attached only
        /// when the menu is first registered.
        /// </summary>
        private ApplicationMenu CreateAndRegisterRibbonApplicationMenu(UiRibbonApplicationMenu appMenu)
        {
            if (appMenu == null)
            {
                return null;
            }

            ApplicationMenu devExpressAppMenu;
            if (!m_ApplicationMenuDictionary.ContainsKey(appMenu))
            {
                devExpressAppMenu = new ApplicationMenu
                {
                    Tag = appMenu
                };
                if (appMenu.RecentDocuments != null)
                {
                    appMenu.RecentDocuments.Changed += (sender, e) =>
                    {
                        UpdateRecentDocuments(appMenu.RecentDocuments, devExpressAppMenu);
                    };
                }

                m_ApplicationMenuDictionary[appMenu] = devExpressAppMenu;
            }
            else
            {
                devExpressAppMenu = m_ApplicationMenuDictionary[appMenu];
            }

            return devExpressAppMenu;
        }

        /// <summary>
        /// The new toolbar is bound to the current Ribbon, so a ribbon must exist before toolbars
        /// are added.
        /// </summary>
        private RibbonQuickAccessToolbar CreateAndRegisterQuickAccessToolbar(UiQuickAccessToolbar toolbar)
        {
            if (toolbar == null) {
                return null;
            }

            RibbonQuickAccessToolbar devExpressToolbar;
            if (!m_QuickAccessToolbarDictionary.ContainsKey(toolbar)) {
                devExpressToolbar = new RibbonQuickAccessToolbar(Ribbon)
                {
                    Tag = toolbar
                };

                m_QuickAccessToolbarDictionary[toolbar] = devExpressToolbar;
            }
            else
            {
                devExpressToolbar = m_QuickAccessToolbarDictionary[toolbar];
            }

            return devExpressToolbar;
        }

        /// <summary>
        /// Creates the control with the backstage field as it is now and a status bar, and resets
        /// ActiveRibbonPageCategory to its default category. A repeat call returns the registered
        /// control unchanged.
        /// </summary>
        private RibbonControl CreateAndRegisterRibbon(UiRibbon ribbon)
        {
            if (ribbon == null) {
                return null;
            }

            RibbonControl ribbonControl;
            if (!m_RibbonsDictionary.ContainsKey(ribbon)) {
                ribbonControl = new DevExRibbonAdapter.HotfixRibbon
                {
                    Tag = ribbon,
                    BackStageControl = m_BackstageViewControl
                };
                ribbonControl.StatusBar = new RibbonStatusBar(ribbonControl);
                ActiveRibbonPageCategory = ribbonControl.DefaultPageCategory;
                m_RibbonsDictionary[ribbon] = ribbonControl;
            }
            else {
                ribbonControl = m_RibbonsDictionary[ribbon];
            }

            return ribbonControl;
        }

        /// <summary>
        /// False when the ribbon was not registered.
        /// </summary>
        private bool UnRegisterRibbon(UiRibbon ribbon)
        {
            if (!m_RibbonsDictionary.ContainsKey(ribbon)) {
                return false;
            }

            return m_RibbonsDictionary.Remove(ribbon);
        }

        /// <summary>
        /// Removes every ampersand, escaped pairs included: '&amp;Home' gives 'Home' and 'Save
        /// &amp;&amp; Close' gives 'Save  Close'.
        /// </summary>
        private string RemoveShortCutSign(string text)
        {
            return text.Replace("&", string.Empty);
        }

        /// <summary>
        /// Writes the stripped text back to the model tab, then shows it upper-cased: '&amp;Home'
        /// becomes 'HOME'. The tab is placed in its category's pages; an empty ID means the default
        /// category, and a context not yet added leaves the tab unplaced here.
        /// </summary>
        private void CopyRibbonTabProperties(UiRibbonTab tab, RibbonPage devExTab)
        {
            if ((tab == null) || (devExTab == null)) {
                return;
            }
            tab.Text = RemoveShortCutSign(tab.Text);
            devExTab.Text = tab.Text.ToUpper();
            devExTab.Name = tab.ID;
            devExTab.ImageOptions.Image = tab.Image;
            devExTab.ImageOptions.ImageToTextIndent = 5;
            var context = GetEditingContextFromID(tab.EditingContextID);
            if(context != null) {
                AddRibbonTab(context.Pages, tab);
            }
        }

        /// <summary>
        /// Runs the action stored in the clicked item's Tag; the event args must be
        /// ItemClickEventArgs and the Tag an ActionBase.
        /// </summary>
        private void DevEx_ActivateQuickAccess(object sender, EventArgs e)
        { 
            var barButtonItemClick = e as ItemClickEventArgs;

            if( barButtonItemClick.Item is BarButtonItem )
            {
                var action = (barButtonItemClick.Item as BarButtonItem).Tag as ActionBase;
                action.Execute();
            }
        }
        
        /// <summary>
        /// One button per action, with the action as Tag. Caption, image and state are not set
        /// here; they come through ActionChanged when the action reports a change.
        /// </summary>
        private void CopyQuickAccessToolbarProperties(UiQuickAccessToolbar toolbar,
                                                 RibbonQuickAccessToolbar quickAccessToolbar)
        {
            if (toolbar == null || quickAccessToolbar == null)
            {
                return;
            }

            foreach(ActionBase action in toolbar.Actions)
            {
                var barbuttonItem = new BarButtonItem
                {
                    Tag = action
                };
                barbuttonItem.ItemClick += DevEx_ActivateQuickAccess;
                action.Changed += ActionChanged;
                quickAccessToolbar.ItemLinks.Add(barbuttonItem);
            }       
        }

        /// <summary>
        /// Handles only Cyvovo.Core.Actions.Action senders. Links are matched by reference-equal
        /// Tag, and each flagged property is copied; a Tooltip change updates both the super
        /// tooltip and the description.
        /// </summary>
        private void ActionChanged(object o, ActionChangedEventArgs actionChangedEventArgs)
        {
            if (o is Cyvovo.Core.Actions.Action)
            {
                var action = o as Cyvovo.Core.Actions.Action;
                foreach (var itemObj in Ribbon.QuickToolbarItemLinks)
                {
                    BarButtonItemLink itemLink = null;
                    if (itemObj is BarButtonItemLink)
                    {
                        itemLink = itemObj as BarButtonItemLink;
                    }

                    if (itemLink != null && itemLink.Item.Tag == action)
                    {
                        if ((actionChangedEventArgs.ChangeType & ActionChangeType.Image) != 0)
                        {
                            itemLink.Item.ImageOptions.Image = action.Icons.GetSmallestIcon();
                        }

                        if ((actionChangedEventArgs.ChangeType & ActionChangeType.Tooltip) != 0)
                        {
                            itemLink.Item.SuperTip = ConvertSuperToolTip(action.SuperToolTip);
                        }

                        if ((actionChangedEventArgs.ChangeType & ActionChangeType.Text) != 0)
                        {
                            itemLink.Item.Caption = action.Text;
                        }

                        if ((actionChangedEventArgs.ChangeType & ActionChangeType.Tooltip) != 0)
                        {
                            itemLink.Item.Description = action.ToolTip;
                        }

                        if ((actionChangedEventArgs.ChangeType & ActionChangeType.Visible) != 0)
                        {
                            itemLink.Item.Visibility = action.Visible ? BarItemVisibility.Always : BarItemVisibility.Never;
                        }

                        if ((actionChangedEventArgs.ChangeType & ActionChangeType.Enabled) != 0)
                        {
                            itemLink.Item.Enabled = action.Enabled;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Caption comes from PopupHeading; ItemChanged later overwrites it with Text on a text
        /// change.
        /// </summary>
        private static void CopyBackstageViewTabItemProperties(UiRibbonApplicationMenuItem configMenuItem,
                                                 BackstageViewTabItem backstageViewTabItem,
                                                 BackstageViewClientControl backstageViewClientControl)
        {
            if ((configMenuItem == null) || (backstageViewTabItem == null)) {
                return;
            }
            backstageViewTabItem.Caption = configMenuItem.PopupHeading;
            backstageViewTabItem.ContentControl = backstageViewClientControl;
            backstageViewTabItem.CaptionHorizontalAlignment = ItemHorizontalAlignment.Stretch;
        }

        private static void CopyBackstageViewClientControlProperties(UiRibbonApplicationMenuItem UiMenuItem,
            BackstageViewClientControl devExpressMenuItem)
        {
            if ((UiMenuItem == null) || (devExpressMenuItem == null))
            {
            }
        }

        /// <summary>
        /// Caption is also taken from PopupHeading.
        /// </summary>
        private static void CopyRecentTabItemProperties(UiRibbonApplicationMenuItem menuItem,
                                                     RecentTabItem devExpressMenuItem)
        {
            if ((menuItem == null) || (devExpressMenuItem == null))
            {
                return;
            }
            devExpressMenuItem.Caption = menuItem.PopupHeading;
        }

        /// <summary>
        /// A tooltip holding only a title item with the given text.
        /// </summary>
        internal SuperToolTip CreateSuperToolTip(string text)
        {
            var superToolTip = new SuperToolTip();

            var titleItem = new ToolTipTitleItem {Text = text};
            superToolTip.Items.Add(titleItem);

            return superToolTip;
        }

        /// <summary>
        /// Stores the menu's recent document list in the static field that PopulateRecentBinders
        /// reads; a null list is stored as it is.
        /// </summary>
        private static void CopyRibbonApplicationMenuProperties(UiRibbonApplicationMenu appMenu,
                                                 ApplicationMenu devExpressAppMenu)
        {
            if ((appMenu == null) || (devExpressAppMenu == null))
            {
                return;
            }
            m_RecentDocuments = appMenu.RecentDocuments;
        }

        /// <summary>
        /// Null lists are ignored; otherwise the shared list is replaced and the binder list
        /// rebuilt in the list panel created by the open tab setup.
        /// </summary>
        private void UpdateRecentDocuments(IRecentDocuments recentDocuments,
                                                 ApplicationMenu devExpressAppMenu)
        {
            if (recentDocuments == null)
            {
                return;
            }

            foreach (var documentInformation in recentDocuments)
            {

            }

            m_RecentDocuments = recentDocuments;
            PopulateRecentBinders(m_RecentBindersListRecentStackPanel);
        }

        /// <summary>
        /// Copies text, ID, image and visibility and routes F1 help on the control to
        /// HelpRequested.
        /// </summary>
        private void CopyRibbonProperties(UiRibbon ribbon, RibbonControl devExRibbon)
        {
            if ((ribbon == null) || (devExRibbon == null))
            {
                return;
            }
            devExRibbon.Text = ribbon.Text;
            devExRibbon.Name = ribbon.ID;
            devExRibbon.ApplicationButtonImageOptions.Image = ribbon.Image;
            devExRibbon.HelpRequested += HelpRequested;
            devExRibbon.Visible = ribbon.Visible;
        }

        /// <summary>
        /// Hands the help request on with no specific context.
        /// </summary>
        private void HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            var link = Ribbon.Manager.HighlightedLink;
            HelpUtility.ProcessHelpRequest(null);
        }

        /// <summary>
        /// Items whose HasActiveAction is false, as kept by ItemChanged from the menu item's
        /// Enabled, show the close-task message and close the backstage. Otherwise the same closing
        /// order as BackstagePanelButtonClicked applies under a wait cursor.
        /// </summary>
        private void RecentItemClicked(object sender, EventArgs e)
        {
            var item = sender as ExtendedRecentTabItem;
            if (item == null) {
                return;
            }

            if (item.HasActiveAction == false) {
                MessageBox.Show(Resources.CloseTaskMessageText1 + "\n"+ Resources.CloseTaskMessageText2, item.Caption);
                m_BackstageViewControl.Close();
                return;
            }

            var uiMenuItem = item.Tag as UiRibbonApplicationMenuItem;
            if (uiMenuItem == null) {
                return;
            }

            Cursor.Current = Cursors.WaitCursor;

            if (uiMenuItem.CloseBackstageOnSelected)
            {
                if (uiMenuItem.CloseBackstageBeforeActionMethod)
                {
                    m_BackstageViewControl.Close();
                    uiMenuItem.PerformClick();
                }
                else
                {
                    uiMenuItem.PerformClick();
                    m_BackstageViewControl.Close();
                }
            }
            else
            {
                uiMenuItem.PerformClick();
            }
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Mirrors a menu item change on its widget: a recent tab item tracks Enabled through
        /// HasActiveAction, and in the product tested below is also hidden while disabled; a
        /// backstage tab takes Text, Enabled and SuperToolTip. A recent tab item wins when both
        /// exist. The final loop syncs Enabled on every backstage tab with the same ID, so the
        /// sender and every tab's Tag must be UiRibbonApplicationMenuItems.
        /// </summary>
        private void ItemChanged(object sender, ActionChangedEventArgs e)
        {
            var item = sender as UiToolstripItem;
            if (item == null) {
                return;
            }
            var backstageViewTabItem = FindDevExBackstageViewTabItem(item as UiRibbonApplicationMenuItem);
            var recentTabItem = FindDevExRecentTabItem(item as UiRibbonApplicationMenuItem);
            if (recentTabItem != null)
            {
                if (e.ChangeType.HasFlag(ActionChangeType.Enabled))
                {
                    if (System.Windows.Forms.Application.ProductName == "QuadriViewer")
                    {
                        recentTabItem.Visible = item.Enabled;
                    }
                    if (item.Enabled)
                    {
                        recentTabItem.HasActiveAction = true;
                    }
                    else
                    {
                        recentTabItem.HasActiveAction = false;
                    }
                }
            }
            else if (backstageViewTabItem != null)
            {
                if ((e.ChangeType & ActionChangeType.Text) != 0)
                {
                    backstageViewTabItem.Caption = item.Text;
                }
                if (e.ChangeType.HasFlag(ActionChangeType.Enabled))
                {
                    backstageViewTabItem.Enabled = item.Enabled;
                }
                if (e.ChangeType.HasFlag(ActionChangeType.SuperToolTip) && item is UiRibbonChunkItem)
                {
                    backstageViewTabItem.SuperTip = ConvertSuperToolTip(((UiRibbonChunkItem)item).SuperToolTip);
                }
            }
            else {
                m_Log.Warn("Failed to locate backstage widget base class! " + item.Text);
            }
            var uiMenuItem = sender as UiRibbonApplicationMenuItem;

            foreach (var tabItemObj in m_BackstageViewControl.Items)
            {
                var backstageItem = tabItemObj as BackstageViewTabItem;
                if (backstageItem != null)
                {
                    var uiRibbonAppMenuItem = backstageItem.Tag as UiRibbonApplicationMenuItem;

                    if (uiRibbonAppMenuItem.ID == uiMenuItem.ID && e.ChangeType.HasFlag(ActionChangeType.Enabled))
                    {
                        backstageItem.Enabled = item.Enabled;
                    }
                    if (uiRibbonAppMenuItem.ID == OPEN_TAB_ID && e.ChangeType.HasFlag(ActionChangeType.Enabled) && (m_RecentBindersListRecentStackPanel != null))
                    {
                        foreach (var panelItemObj in m_RecentBindersListRecentStackPanel.Items)
                        {
                            var item1 = (RecentPinItem)panelItemObj;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A null model tooltip gives null, or a title-only tooltip holding extraText when that is
        /// given. Otherwise extraText is appended in parentheses to the title, so 'Save' with
        /// 'Ctrl+S' gives 'Save (Ctrl+S)', followed by a description item carrying the model image.
        /// </summary>
        internal SuperToolTip ConvertSuperToolTip(Cyvovo.Core.Actions.SuperToolTip superToolTip, string extraText = null)
        {
            if (superToolTip == null) {
                if (string.IsNullOrEmpty(extraText)) {
                    return null;
                }
                var tooltipForShortcut = new SuperToolTip();

                var shortCutItem = new ToolTipTitleItem();

                shortCutItem.Text = extraText;
                tooltipForShortcut.Items.Add(shortCutItem);
                return tooltipForShortcut;
            }

            const int bugfixHOA2732 = 0;

            var title = superToolTip.Title;

            if (!string.IsNullOrEmpty(extraText)) {
                title += string.Format(" ({0})", extraText);
            }
            var superTipDevExpress = new SuperToolTip();

            var itemTitle = new ToolTipTitleItem();
            var itemDescription = new ToolTipItem();

            var itemHelpLink = new ToolTipTitleItem();

            itemHelpLink.AllowHtmlText = DefaultBoolean.True;
            if (bugfixHOA2732 != 0)
            {
                itemHelpLink.Text = string.Format("<href ={0}>{1}</href>", superToolTip.HelpId,
                    Resources.ForHelpPressHere);
                itemHelpLink.ImageOptions.Image = Resources.question_16;
            }

            var separator = new ToolTipSeparatorItem();

            itemTitle.Text = title;
            itemDescription.Text = superToolTip.Description;
            itemDescription.ImageOptions.Image = superToolTip.Image;
            superTipDevExpress.Items.Add(itemTitle);
            superTipDevExpress.Items.Add(itemDescription);
            if (bugfixHOA2732 != 0)
            {
                superTipDevExpress.Items.Add(separator);
                superTipDevExpress.Items.Add(itemHelpLink);
            }
            return superTipDevExpress;
        }

        #endregion
    }
}

/*
 * Builds and wires the user interface for one of two control suites, picked by the
 * DevExpressMigrationSwitch: the Divelements SandDock, SandBar and SandRibbon managers, or the
 * DevExpress dock and ribbon managers. The base class asks the OnCreate overrides for the menu,
 * toolbar, ribbon, statusbar and window drivers, and each one checks the same switch.
 * OnInitializeDriver first runs the base initialization, then creates the managers and renderers
 * for the active mode, then calls each driver's custom control setup. For SandDock, the last
 * activated dock control is kept in one field, and the window context menu and all its click
 * handlers act on it. Static helpers translate importance and dock style values between the UI
 * layer enums and the library enums.
 */
namespace Cyvovo.Core.UI.DivElements
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using Cyvovo.Core.UI.Driver;
    using log4net;
    using Application;
    using TD.SandDock;
    using DevExpress.XtraBars.Docking;
    using DevExpress.XtraBars.Docking2010.Customization;

    /// <summary>
    /// Divelements UI driver
    /// </summary>
    public class DivElementsDriver : UiDriver
    {
        #region Construction

        /// <summary>
        /// <para>Initializes a new instance of <see cref="DivElementsDriver"/>.</para>
        /// </summary>
        /// <param name="uiManager">The user interface manager for the application.</param>
        /// <param name="area">The client area of the application.</param>
        public DivElementsDriver(UiManager uiManager, ApplicationClientArea area) : base(uiManager)
        {
            // Stored once and never replaced, because the field is readonly; ClientArea only
            // exposes it.
            m_ClientArea = area;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The client area of the application.
        /// </summary>
        public ApplicationClientArea ClientArea
        {
            get { 
                return m_ClientArea; 
            }
        }

        /// <summary>
        /// The Divelements toolbar manager.
        /// </summary>
        public TD.SandBar.SandBarManager BarManager
        {
            get { return m_SandBarManager; }
        }

        /// <summary>
        /// The Divelements ribbon manager.
        /// </summary>
        public Divelements.SandRibbon.RibbonManager RibbonManager
        {
            get { return m_SandRibbonManager; }
        }

        /// <summary>
        /// The DevEx ribbon manager.
        /// </summary>
        public DevExpress.XtraBars.Ribbon.RibbonBarManager DevExRibbonManager
        {
            get { return m_DevExRibbonManager; }
        }

        /// <summary>
        /// Returns the manager that matches the active mode. In DevExpress mode only
        /// m_DevExRibbonManager is ever assigned, and otherwise only m_SandRibbonManager is, so the
        /// value is null until OnInitializeDriver has run, and the caller must cast it to the
        /// suite's type.
        /// </summary>
        public override object FindRibbonManager()
        {
            if (DevExpressMigrationSwitch.isDevExpressRibbonAndWindows())
            {
                return this.DevExRibbonManager;
            }
            else
            {
                return this.RibbonManager;
            }
        }

        /// <summary>
        /// The Divelements dockable window manager.
        /// </summary>
        public SandDockManager DockManager
        {
            get { return m_SandDockManager; }
        }

        /// <summary>
        /// The DevEx dockable window manager.
        /// </summary>
        public DockManager DevExDockManager
        {
            get { return m_DevExDockManager; }
        }

        #endregion

        #region Drivers

        /// <summary>
        /// Creates the menu driver.
        /// </summary>
        /// <returns>The newly created instance.</returns>
        protected override UiMenuDriver OnCreateMenuDriver()
        {
            return new DivElementsMenuDriver();
        }

        /// <summary>
        /// Creates the toolbar driver.
        /// </summary>
        /// <returns>The newly created instance.</returns>
        protected override UiToolbarDriver OnCreateToolbarDriver()
        {
            return new DivElementsToolbarDriver();
        }

        /// <summary>
        /// Creates the ribbon driver
        /// </summary>
        /// <returns>The newly created instance.</returns>
        protected override UiRibbonDriver OnCreateRibbonDriver()
        {
            // The ribbon driver type follows the same switch that OnInitializeDriver and
            // InitializeRibbonManagement check later, so the cast in InitializeRibbonManagement
            // finds the type it expects.
            if(!DevExpressMigrationSwitch.isDevExpressRibbonAndWindows())
            {
                DivElementsRibbonDriver driver = new DivElementsRibbonDriver();
                // Registers the driver's members as application actions straight after
                // construction, before the ribbon's controls are set up in
                // InitializeRibbonManagement.
                ApplicationBase.Instance.ActionCreator.MakeActionsFromObject(driver);

                return driver;
            }
            else
            {
                // Both constructor arguments take the switch's value, which is true in this
                // branch.
                DevExpressRibbonDriver driver = new DevExpressRibbonDriver(DevExpressMigrationSwitch.isDevExpressRibbonAndWindows(), DevExpressMigrationSwitch.isDevExpressRibbonAndWindows());
                ApplicationBase.Instance.ActionCreator.MakeActionsFromObject(driver);

                return driver;
            }
        }

        /// <summary>
        /// Creates the statusbar driver.
        /// </summary>
        /// <returns>The newly created instance.</returns>
        protected override UiStatusbarDriver OnCreateStatusbarDriver()
        {
            // The statusbar driver type follows the same switch as the ribbon and window drivers.
            if(!DevExpressMigrationSwitch.isDevExpressRibbonAndWindows())
            {
                return new DivElementsStatusbarDriver();
            }
            else
            {
                return new DevExpressStatusbarDriver();
            }
        }

        /// <summary>
        /// Creates the window driver.
        /// </summary>
        /// <returns>The newly created instance.</returns>
        protected override UiWindowDriver OnCreateWindowDriver()
        {
            // InitializeWindowManagement later casts this driver to the matching type, so the type
            // chosen here decides which InitializeCustomControls runs.
            if(!DevExpressMigrationSwitch.isDevExpressRibbonAndWindows())
            {
                return new DivElementsWindowDriver();
            }
            else
            {
                return new DevExpressWindowDriver();
            }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Initializes the driver.
        /// </summary>
        protected override void OnInitializeDriver()
        {
            // The base initialization runs first, and the driver setup calls at the end of this
            // method read WindowDriver, ToolbarDriver, RibbonDriver and MenuDriver from the base
            // class.
            base.OnInitializeDriver();

            // The switch decides which library's managers exist. Every SandDock-only member below,
            // such as CountNumberOfWindows and ChangeRibbonColorScheme, relies on the Divelements
            // branch having run.
            if(!DevExpressMigrationSwitch.isDevExpressRibbonAndWindows())
            {
                // Initialize toolbar and dock manager.
                InitializeSandDock(ApplicationBase.Instance.MainForm);
                // The SandRibbon and SandBar managers must exist before InitializeRenderers, which
                // assigns a renderer to each of them.
                InitializeSandRibbon(ApplicationBase.Instance.MainForm);
                InitializeSandBar(ApplicationBase.Instance.MainForm);
                // The managers are created before this call, so the renderer assignments find
                // them; the properties that follow are then set on a manager that already has its
                // renderer.
                InitializeRenderers();
                m_SandDockManager.AllowDockContainerResize = true;
                m_SandDockManager.BorderStyle = TD.SandDock.Rendering.BorderStyle.SystemDefault;
                m_SandDockManager.AllowKeyboardNavigation = true;
                m_SandDockManager.AllowMiddleButtonClosure = true;
                m_SandDockManager.IntegralClose = true;
                m_SandDockManager.DocumentOverflow = DocumentOverflowMode.Scroll;
                // These three subscriptions feed the window context menu. DockControlActivated
                // keeps the target window current, ShowControlContextMenu shows the menu, and
                // ShowActiveFilesList shows the list of open documents.
                m_SandDockManager.ShowActiveFilesList += new TD.SandDock.ActiveFilesListEventHandler(SandDockManagerShowActiveFilesList);
                m_SandDockManager.ShowControlContextMenu += new TD.SandDock.ShowControlContextMenuEventHandler(SandDockManagerShowControlContextMenu);
                m_SandDockManager.DockControlActivated += new TD.SandDock.DockControlEventHandler(SandDockManagerDockControlActivated);
            }
            else
            {
                // Only the dock manager and the ribbon manager are created here. No SandDock
                // events are hooked up, so m_LastActivatedWindow stays null in this mode.
                InitializeDevExDock(ApplicationBase.Instance.MainForm);
                InitializeDevExRibbon();
                // In this mode InitializeRenderers checks the switch again and returns without
                // setting anything.
                InitializeRenderers();
            }

            // The driver setup calls run for both modes; each one casts its driver and returns
            // early when the type doesn't match.
            InitializeWindowManagement();
            InitializeToolbarManagement();
            InitializeStatusbarManagement();
            InitializeRibbonManagement();
            InitializeMenuManagement();
            InitializeContextMenus();
        }

        /// <summary>
        /// Initializes the context menus.
        /// </summary>
        private void InitializeContextMenus()
        {
            // Builds the shared window context menu once. The Close, Close All But This and Close
            // All items keep their captions from resources, except that the opening handler may
            // relabel Close.
            m_MenuItemWindowFloat = new ToolStripMenuItem(Resources.InitContextMenus_Float);
            m_MenuItemWindowFloat.Click += MenuItemWindowFloatClick;
            m_MenuItemWindowDock = new ToolStripMenuItem(Resources.ContextMenus_Dock);
            m_MenuItemWindowDock.Click += MenuItemWindowDockClick;
            m_MenuItemWindowAutoHide = new ToolStripMenuItem(Resources.ContextMenus_Auto_Hide);
            m_MenuItemWindowAutoHide.Click += MenuItemWindowAutoHideClick;
            m_MenuItemWindowNewHorizontalTabGroup = new ToolStripMenuItem(Resources.ContextMenus_New_Hori_zontal_Tab_Group);
            m_MenuItemWindowNewHorizontalTabGroup.Click += mnuWindowNewHorizontalTabGroup_Click;
            m_MenuItemWindowNewVerticalTabGroup = new ToolStripMenuItem(Resources.ContextMenus_New__Vertical_Tab_Group);
            m_MenuItemWindowNewVerticalTabGroup.Click += mnuWindowNewVerticalTabGroup_Click;
            m_MenuItemWindowClose = new ToolStripMenuItem(Resources.ContextMenus_Close);
            m_MenuItemWindowClose.Click += mnuWindowClose_Click;
            m_MenuItemWindowCloseAllOthers = new ToolStripMenuItem(Resources.ContextMenus_CloseAllButThis_Windows);
            m_MenuItemWindowCloseAllOthers.Click += mnuWindowCloseAllOthers_Click;
            m_MenuItemWindowCloseAll = new ToolStripMenuItem(Resources.ContextMenus_CloseAll_Windows);
            m_MenuItemWindowCloseAll.Click += mnuWindowCloseAll_Click;
            m_MenuItemSeparator = new ToolStripSeparator();

            // The array sets the menu order: the two tab group items, Float, Dock, Auto Hide, then
            // a separator, then the three close items.
            m_ContextMenuWindow = new ContextMenuStrip();
            m_ContextMenuWindow.Items.AddRange(new ToolStripItem[] {m_MenuItemWindowNewHorizontalTabGroup, m_MenuItemWindowNewVerticalTabGroup, m_MenuItemWindowFloat, m_MenuItemWindowDock, m_MenuItemWindowAutoHide, m_MenuItemSeparator,
                                                                    m_MenuItemWindowClose, m_MenuItemWindowCloseAllOthers, m_MenuItemWindowCloseAll});

            // Visibility, enabled state and caption are worked out each time the menu opens, from
            // whichever window was activated last.
            m_ContextMenuWindow.Opening += MContextMenuWindowOpening;
        }

        /// <summary>
        /// The context menu associated with this driver.
        /// </summary>
        public ContextMenuStrip ContextMenu
        {
            get { return m_ContextMenuWindow; }
        }

        /// <summary>
        /// The null check lets the item do nothing when no dock control has been activated yet.
        /// </summary>
        private void mnuWindowClose_Click(object sender, EventArgs e)
        {
            if(m_LastActivatedWindow != null)
            {
                m_LastActivatedWindow.Close();
            }
        }

        /// <summary>
        /// Only the Divelements window driver can close the other documents. In DevExpress mode, or
        /// when the driver has another type, the click does nothing.
        /// </summary>
        private void mnuWindowCloseAllOthers_Click(object sender, EventArgs e)
        {
            if(!DevExpressMigrationSwitch.isDevExpressRibbonAndWindows())
            {
                var driver = WindowDriver as DivElementsWindowDriver;
                if(driver != null)
                {
                    // The cast gives null when the last activated control is a dockable window and
                    // not a TabbedDocument, and the window driver receives that null.
                    driver.CloseAllOtherWindows(m_LastActivatedWindow as TabbedDocument);
                }
            }
        }

        /// <summary>
        /// Delegates to whichever window driver the base class holds, so this works in both modes.
        /// </summary>
        private void mnuWindowCloseAll_Click(object sender, EventArgs e)
        {
            WindowDriver.CloseAllWindows();
        }

        /// <summary>
        /// Splitting toward DockSide.Right places the new group beside the current one, which gives
        /// a vertical tab group.
        /// </summary>
        private void mnuWindowNewVerticalTabGroup_Click(object sender, EventArgs e)
        {
            if(m_LastActivatedWindow != null)
            {
                m_LastActivatedWindow.Split(DockSide.Right);
            }
        }

        /// <summary>
        /// Splitting toward DockSide.Bottom places the new group under the current one, which gives
        /// a horizontal tab group.
        /// </summary>
        private void mnuWindowNewHorizontalTabGroup_Click(object sender, EventArgs e)
        {
            if(m_LastActivatedWindow != null)
            {
                m_LastActivatedWindow.Split(DockSide.Bottom);
            }
        }

        /// <summary>
        /// Fits the menu to the kind and state of the last activated dock control. When no control
        /// has been activated, the opening is cancelled and no menu appears.
        /// </summary>
        private void MContextMenuWindowOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if(m_LastActivatedWindow != null)
            {
                var isDocument = m_LastActivatedWindow is TabbedDocument;
                // A split needs at least one tab left behind. With three tabs in the group, both
                // tab group items are enabled; with one tab, they are visible but greyed out.
                var canSplit = m_LastActivatedWindow.LayoutSystem.Controls.Count >= 2;

                m_MenuItemWindowNewHorizontalTabGroup.Visible = isDocument;
                m_MenuItemWindowNewHorizontalTabGroup.Enabled = canSplit;
                m_MenuItemWindowNewVerticalTabGroup.Visible = isDocument;
                m_MenuItemWindowNewVerticalTabGroup.Enabled = canSplit;
                
                // Tab group items appear only for documents, and dock, float and auto-hide items
                // appear only for dockable windows, so for either kind one set of items is hidden.
                var isWindow = m_LastActivatedWindow is DockableWindow;
                m_MenuItemWindowDock.Visible = isWindow;
                // Dock is enabled only for a floating window. Float is enabled only for a window
                // that is docked and not collapsed into auto-hide.
                m_MenuItemWindowDock.Enabled = m_LastActivatedWindow.DockSituation == DockSituation.Floating;
                m_MenuItemWindowFloat.Visible = isWindow;
                m_MenuItemWindowFloat.Enabled = m_LastActivatedWindow.DockSituation == DockSituation.Docked && !m_LastActivatedWindow.Collapsed;
                m_MenuItemWindowAutoHide.Visible = isWindow;
                m_MenuItemWindowAutoHide.Enabled = m_LastActivatedWindow.DockSituation == DockSituation.Docked;
                // The check mark mirrors the current collapsed state, and clicking the item
                // toggles it.
                m_MenuItemWindowAutoHide.Checked = m_LastActivatedWindow.Collapsed;
                // A control that is disposed on close shows the Close caption; any other close
                // action shows the literal "&Hide", where the ampersand marks the access key.
                m_MenuItemWindowClose.Text = (m_LastActivatedWindow.CloseAction == DockControlCloseAction.Dispose)
                                                 ? Resources.ContextMenus_Close
                                                 : "&Hide";

                // CountNumberOfWindows counts only TabbedDocument controls. With two open
                // documents, count is 2 and Close All But This is enabled; with one, it is
                // disabled.
                var count = CountNumberOfWindows();
                m_MenuItemWindowCloseAllOthers.Visible = isDocument;
                m_MenuItemWindowCloseAllOthers.Enabled = count > 1;
                m_MenuItemWindowCloseAll.Visible = isDocument;
            }
            else
            {
                // Cancelling stops the ContextMenuStrip from showing at all.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Reached only after the opening handler confirmed a last activated window and showed the
        /// item, so no null check is made here.
        /// </summary>
        private void MenuItemWindowAutoHideClick(object sender, EventArgs e)
        {
            m_LastActivatedWindow.Collapsed = !m_LastActivatedWindow.Collapsed;
        }

        /// <summary>
        /// WindowOpenMethod.OnActiveControl docks the window back, relative to the active control.
        /// </summary>
        private void MenuItemWindowDockClick(object sender, EventArgs e)
        {
            m_LastActivatedWindow.OpenDocked(WindowOpenMethod.OnActiveControl);
        }

        /// <summary>
        /// The only place where the target of the context menu is updated, and it runs on every
        /// SandDock activation.
        /// </summary>
        private void SandDockManagerDockControlActivated(object sender, DockControlEventArgs e)
        {
            m_LastActivatedWindow = e.DockControl;
        }

        /// <summary>
        /// Enabled only when the window is docked and not collapsed, so it floats a visible docked
        /// window.
        /// </summary>
        private void MenuItemWindowFloatClick(object sender, EventArgs e)
        {
            m_LastActivatedWindow.OpenFloating();
        }

        /// <summary>
        /// Shows the shared menu at the position the event gives, relative to the dock control. The
        /// Opening handler then sets its items using m_LastActivatedWindow and not e.DockControl.
        /// </summary>
        private void SandDockManagerShowControlContextMenu(object sender, ShowControlContextMenuEventArgs e)
        {
            m_ContextMenuWindow.Show(e.DockControl, e.Position);
        }

        /// <summary>
        /// Builds a classic Windows Forms ContextMenu with one ActiveFileMenuItem per window, in
        /// the order the event lists them. An empty array shows an empty menu.
        /// </summary>
        private void SandDockManagerShowActiveFilesList(object sender, ActiveFilesListEventArgs e)
        {
            System.Windows.Forms.MenuItem[] menuItems = new System.Windows.Forms.MenuItem[e.Windows.Length];

            for(int i = 0; i < e.Windows.Length; i++)
            {
                ActiveFileMenuItem afmi = new ActiveFileMenuItem(e.Windows[i]);
                menuItems[i] = afmi;
            }

            // A new menu is built on every request, so the list always matches the windows open at
            // that moment.
            System.Windows.Forms.ContextMenu menu = new System.Windows.Forms.ContextMenu(menuItems);
            menu.Show(e.Control, e.Position);
        }

        /// <summary>
        /// Changes the color scheme of the ribbon.
        /// </summary>
        /// <param name="schemeNumber">The number of the color scheme to use. Corresponds to the order of appearance of the elements in the color dual option list box on the ribbon form in the preferences.</param>
        public override void ChangeRibbonColorScheme(int schemeNumber)
        {
            // The list box index maps to a scheme: 0 Black, 1 Silver, 2 Blue, 3 Windows7. Any
            // other number leaves the current scheme in place, and only the SandRibbon renderer is
            // changed.
            switch (schemeNumber)
            {
                case 0:
                    m_SandRibbonManager.Renderer.ColorScheme = Divelements.SandRibbon.Rendering.Office2007ColorScheme.Black;
                    return;
                case 1:
                    m_SandRibbonManager.Renderer.ColorScheme = Divelements.SandRibbon.Rendering.Office2007ColorScheme.Silver;
                    return;
                case 2:
                    m_SandRibbonManager.Renderer.ColorScheme = Divelements.SandRibbon.Rendering.Office2007ColorScheme.Blue;
                    return;
                case 3:
                    m_SandRibbonManager.Renderer.ColorScheme = Divelements.SandRibbon.Rendering.Office2007ColorScheme.Windows7;
                    return;
            }
        }

        /// <summary>
        /// OwnerForm attaches the toolbar manager to the main form passed in from
        /// OnInitializeDriver.
        /// </summary>
        private void InitializeSandBar(Form ownerForm)
        {
            m_SandBarManager = new TD.SandBar.SandBarManager();
            m_SandBarManager.OwnerForm = ownerForm;
        }

        private void InitializeSandRibbon(Form ownerForm)
        {
            m_SandRibbonManager = new Divelements.SandRibbon.RibbonManager();
            m_SandRibbonManager.OwnerForm = ownerForm;
        }

        private void InitializeDevExRibbon()
        {
            // The DevExpress ribbon manager is built around a new RibbonControl and gets no owner
            // form here.
            m_DevExRibbonManager = new DevExpress.XtraBars.Ribbon.RibbonBarManager(new DevExpress.XtraBars.Ribbon.RibbonControl());
        }

        /// <summary>
        /// Creates the SandDock manager for the main form. OnInitializeDriver sets the rest of its
        /// options after the renderers.
        /// </summary>
        private void InitializeSandDock(Form ownerForm)
        {
            m_SandDockManager = new SandDockManager();
            m_SandDockManager.OwnerForm = ownerForm;
            // With AutoSaveLayout on, SandDock persists the dock layout by itself.
            m_SandDockManager.AutoSaveLayout = true;
        }

        /// <summary>
        /// Creates the DevExpress dock manager inside a component container and attaches it to the
        /// main form.
        /// </summary>
        private void InitializeDevExDock(Form ownerForm)
        {
            // The container owns the dock manager, so disposing m_Components disposes the manager
            // with it.
            m_Components = new System.ComponentModel.Container();
            m_DevExDockManager = new DevExpress.XtraBars.Docking.DockManager(this.m_Components);
            m_DevExDockManager.Form = ownerForm;
            m_DevExDockManager.ShowingDockGuides += DockManagerShowingDockGuides;
        }

        /// <summary>
        /// Records the panel's dock style before a drag begins, so DockManagerEndDocking can
        /// restore it.
        /// </summary>
        private void DockManagerStartDocking(object sender, DevExpress.XtraBars.Docking.DockPanelCancelEventArgs e)
        {
            var panel = e.Panel;
            m_previousDock = panel.Dock;
        }

        /// <summary>
        /// Brings the dropped panel to the front and saves the whole DevExpress layout to the user
        /// layout file from the configuration.
        /// </summary>
        private void DockManagerEndDocking(object sender, EndDockingEventArgs e)
        {
            DevExpress.XtraBars.Docking.DockPanel panel = e.Panel;
            panel.BringToFront();

            // A panel dropped as a top-level floating window goes back to the style recorded at
            // drag start. For example, a panel docked Left and dropped as a top-level float is
            // docked Left again. If StartDocking didn't run first, m_previousDock holds the enum's
            // default value.
            if (panel.DockLevel == 0 && panel.Dock == DevExpress.XtraBars.Docking.DockingStyle.Float)
            {
                panel.Dock = m_previousDock;
            }
            
            // The layout is saved after every drag, including the ones the code above reverted, so
            // the file matches what is on screen.
            m_DevExDockManager.SaveLayoutToXml(ApplicationBase.Instance.Configuration.UserLayoutDevExViewsFilename);
        }

        /// <summary>
        /// Runs each time DevExpress is about to show dock guides during a drag.
        /// </summary>
        private void DockManagerShowingDockGuides(object sender, ShowingDockGuidesEventArgs e)
        {
            // prevent the creation of a container for two floating panel.
            if(e.TargetPanel == null)
            {
                e.Configuration.Disable(DockHint.TabbedAndAutoHide);
            }
        }

        /// <summary>
        /// Applies the Whidbey toolbar renderer, the Whidbey docking style, the dock renderer with
        /// the Office 2007 Blue scheme and the custom ribbon renderer. DevExpress mode keeps the
        /// library defaults.
        /// </summary>
        private void InitializeRenderers()
        {
            if(!DevExpressMigrationSwitch.isDevExpressRibbonAndWindows())
            {
                m_SandBarManager.Renderer = new TD.SandBar.WhidbeyRenderer();

                // The docking style is set before the renderer, and both must be set after
                // InitializeSandDock has created the manager.
                m_SandDockManager.DockingManager = TD.SandDock.DockingManager.Whidbey;
                m_SandDockManager.Renderer = new NovapointSandDockRenderer(TD.SandDock.Rendering.Office2007ColorScheme.Blue);

                NovapointSandRibbonRenderer renderer = new NovapointSandRibbonRenderer();
                this.m_SandRibbonManager.Renderer = renderer;
            }
        }

        /// <summary>
        /// Lets the window driver created for the active mode set up its own controls; a driver of
        /// any other type is skipped.
        /// </summary>
        private void InitializeWindowManagement()
        {
            if(!DevExpressMigrationSwitch.isDevExpressRibbonAndWindows())
            {
                var driver = WindowDriver as DivElementsWindowDriver;
                if (driver == null)
                    return;

                driver.InitializeCustomControls();
            }
            else
            {
                var driver = WindowDriver as DevExpressWindowDriver;
                if (driver == null)
                    return;

                driver.InitializeCustomControls();
            }
        }

        /// <summary>
        /// Only the Divelements toolbar driver has its controls set up, for both modes, because
        /// OnCreateToolbarDriver always returns that type.
        /// </summary>
        private void InitializeToolbarManagement()
        {
            var driver = ToolbarDriver as DivElementsToolbarDriver;
            if (driver == null)
                return;

            driver.InitializeCustomControls(ApplicationBase.Instance.MainForm);
        }

        /// <summary>
        /// Runs after MakeActionsFromObject has already been called on the driver in
        /// OnCreateRibbonDriver.
        /// </summary>
        private void InitializeRibbonManagement()
        {
            if(!DevExpressMigrationSwitch.isDevExpressRibbonAndWindows())
            {
                var driver = RibbonDriver as DivElementsRibbonDriver;
                if (driver == null)
                    return;

                driver.InitializeCustomControls();
            }
            else
            {
                var driver = RibbonDriver as DevExpressRibbonDriver;
                if (driver == null)
                    return;

                driver.InitializeCustomControls();
            }
        }

        /// <summary>
        /// OnCreateMenuDriver always returns a DivElementsMenuDriver, so the cast succeeds whenever
        /// the base class holds the driver created there.
        /// </summary>
        private void InitializeMenuManagement()
        {
            var driver = this.MenuDriver as DivElementsMenuDriver;
            if (driver == null)
                return;

            driver.InitializeCustomControls(ApplicationBase.Instance.MainForm);
        }

        private void InitializeStatusbarManagement()
        {
        }

        /// <summary>
        /// Calculates the number of open windows.
        /// </summary>
        /// <returns>Number of open windows.</returns>
        private int CountNumberOfWindows()
        {
            // Counts only tabbed documents among the SandDock manager's controls, leaving dockable
            // tool windows out, so it needs the Divelements branch to have run.
            return (m_SandDockManager.GetDockControls().OfType<TabbedDocument>()).Count();
        }

        /// <summary>
        /// Maps the UI importance to the SandBar value, with Medium matching Normal. A value
        /// outside the five listed cases gives Normal.
        /// </summary>
        public static TD.SandBar.ItemImportance ConvertImportance(UiItemImportance importance)
        {
            TD.SandBar.ItemImportance sdImportance = TD.SandBar.ItemImportance.Normal;
            switch (importance)
            {
                case UiItemImportance.Lowest:
                    sdImportance = TD.SandBar.ItemImportance.Lowest;
                    break;
                case UiItemImportance.Low:
                    sdImportance = TD.SandBar.ItemImportance.Low;
                    break;
                case UiItemImportance.Medium:
                    sdImportance = TD.SandBar.ItemImportance.Normal;
                    break;
                case UiItemImportance.High:
                    sdImportance = TD.SandBar.ItemImportance.High;
                    break;
                case UiItemImportance.Highest:
                    sdImportance = TD.SandBar.ItemImportance.Highest;
                    break;
            }
            return sdImportance;
        }

        /// <summary>
        /// The reverse of the other overload: Normal maps back to Medium, and an unlisted SandBar
        /// value gives Medium, so a round trip keeps the five named levels.
        /// </summary>
        public static UiItemImportance ConvertImportance(TD.SandBar.ItemImportance sdImportance)
        {
            UiItemImportance importance = UiItemImportance.Medium;
            switch (sdImportance)
            {
                case TD.SandBar.ItemImportance.Lowest:
                    importance = UiItemImportance.Lowest;
                    break;
                case TD.SandBar.ItemImportance.Low:
                    importance = UiItemImportance.Low;
                    break;
                case TD.SandBar.ItemImportance.Normal:
                    importance = UiItemImportance.Medium;
                    break;
                case TD.SandBar.ItemImportance.High:
                    importance = UiItemImportance.High;
                    break;
                case TD.SandBar.ItemImportance.Highest:
                    importance = UiItemImportance.Highest;
                    break;
            }
            return importance;
        }

        /// <summary>
        /// Maps a Windows Forms dock style to the UI layer enum. None, and any value not listed,
        /// give UiDockStyle.None.
        /// </summary>
        public static UiDockStyle ConvertDockStyle(System.Windows.Forms.DockStyle dockStyle)
        {
            UiDockStyle uiDockStyle = UiDockStyle.None;
            switch (dockStyle)
            {
                case System.Windows.Forms.DockStyle.Top:
                    uiDockStyle = UiDockStyle.Top;
                    break;
                case System.Windows.Forms.DockStyle.Bottom:
                    uiDockStyle = UiDockStyle.Bottom;
                    break;
                case System.Windows.Forms.DockStyle.Left:
                    uiDockStyle = UiDockStyle.Left;
                    break;
                case System.Windows.Forms.DockStyle.Right:
                    uiDockStyle = UiDockStyle.Right;
                    break;
                case System.Windows.Forms.DockStyle.Fill:
                    uiDockStyle = UiDockStyle.Fill;
                    break;
            }
            return uiDockStyle;
        }

        /// <summary>
        /// The reverse mapping; UiDockStyle.None, or any unlisted value, gives DockStyle.None.
        /// </summary>
        public static System.Windows.Forms.DockStyle ConvertDockStyle(UiDockStyle uiDockStyle)
            {
            System.Windows.Forms.DockStyle dockStyle = System.Windows.Forms.DockStyle.None;
            switch (uiDockStyle)
            {
                case UiDockStyle.Top:
                    dockStyle = System.Windows.Forms.DockStyle.Top;
                    break;
                case UiDockStyle.Bottom:
                    dockStyle = System.Windows.Forms.DockStyle.Bottom;
                    break;
                case UiDockStyle.Left:
                    dockStyle = System.Windows.Forms.DockStyle.Left;
                    break;
                case UiDockStyle.Right:
                    dockStyle = System.Windows.Forms.DockStyle.Right;
                    break;
                case UiDockStyle.Fill:
                    dockStyle = System.Windows.Forms.DockStyle.Fill;
                    break;
            }
            return dockStyle;
        }
        #endregion
        #region Variables
        private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);


        /// <summary>
        /// The SandBar, SandRibbon and SandDock fields are assigned only in the Divelements branch
        /// of OnInitializeDriver and stay null in DevExpress mode.
        /// </summary>
        private TD.SandBar.SandBarManager m_SandBarManager;

        private Divelements.SandRibbon.RibbonManager m_SandRibbonManager;

        /// <summary>
        /// Assigned only in DevExpress mode, by InitializeDevExRibbon.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonBarManager m_DevExRibbonManager;

        private SandDockManager m_SandDockManager;
        /// <summary>
        /// Owns m_DevExDockManager after InitializeDevExDock has run.
        /// </summary>
        private System.ComponentModel.IContainer m_Components;
        private DockManager m_DevExDockManager;

        private readonly ApplicationClientArea m_ClientArea;

        private ContextMenuStrip m_ContextMenuWindow;
        private ToolStripMenuItem m_MenuItemWindowFloat;
        private ToolStripMenuItem m_MenuItemWindowDock;
        private ToolStripMenuItem m_MenuItemWindowAutoHide;
        private ToolStripMenuItem m_MenuItemWindowNewHorizontalTabGroup;
        private ToolStripMenuItem m_MenuItemWindowNewVerticalTabGroup;
        private ToolStripMenuItem m_MenuItemWindowClose;
        private ToolStripSeparator m_MenuItemSeparator;
        private ToolStripMenuItem m_MenuItemWindowCloseAllOthers;
        private ToolStripMenuItem m_MenuItemWindowCloseAll;

        /// <summary>
        /// Set only by the SandDock activation event. It is the single target of every item in the
        /// window context menu.
        /// </summary>
        private DockControl m_LastActivatedWindow;
        /// <summary>
        /// Written when a DevExpress drag starts and read when it ends.
        /// </summary>
        private DockingStyle m_previousDock;
        #endregion
    }
}

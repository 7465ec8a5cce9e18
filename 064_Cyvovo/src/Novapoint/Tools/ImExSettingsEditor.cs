/*
 * Hosts a paged settings dialog for an adapter options object: each option area is a user control
 * added as a page with a matching side button, and clicking a button switches to that page. The
 * constructor only stores the options. The pages are built when the form loads, by the overridable
 * InitializeSettingsEditor, and then StartPageIndex is shown. On the save button, CanSaveSettings
 * gates the save, UpdateDataToOptions copies control values back into the options, and
 * ConfirmUpdated or CancelUpdated follows with the matching DialogResult. Derived dialogs extend
 * it by overriding these virtual steps and by calling AddControlPanel for their own pages.
 */
#region Imports

using System;
using System.Windows.Forms;
using System.ComponentModel;



#endregion

namespace Cyvovo.Novapoint.Tools {
    /// <summary>
    /// ImExSettingsEditor is a general dialog to use for setting ObjectSelection's and
    /// OtherOptions. 
    /// </summary>
    public class ImExSettingsEditor : Cyvovo.Core.UI.TaskSettingDialogBase, Cyvovo.Core.Configuration.IContextHelp {

        #region Member Variables
        /// <summary>
        /// Shared by the load and save steps; both pass it by ref, so an override that replaces the
        /// instance leaves the new one here for the next step.
        /// </summary>
        private ImExNovapoint.ImExNovapointFormatAdapterOptionsBase m_ImExGeneralOptions;
        private ClippingFeatureControl m_FeatureClippingControl;
        private UnitSelectionControl m_UnitSelectionControl;
        /// <summary>
        /// Extra form height beyond a page control, covering the header and button rows; used only
        /// to grow the form in AddControlPanel.
        /// </summary>
        private const int OuterHeight = 200;
        /// <summary>
        /// Set the index of the page to show when the options page is opened.
        /// Note, it must be set in constructor of a child class.
        /// </summary>
        protected int StartPageIndex = 0;
        private System.ComponentModel.IContainer components;

        #endregion Member Variables
        #region Construction and Destruction
        /// <summary>
        /// Pages are not added here but in OnLoad, so a derived constructor that runs after this
        /// one can still set StartPageIndex and other state before InitializeSettingsEditor reads
        /// it.
        /// </summary>
        public ImExSettingsEditor(ImExNovapoint.ImExNovapointFormatAdapterOptionsBase generalOptions)
            : base() {
            InitializeComponent();
            m_ImExGeneralOptions = generalOptions;
            PopulateToSubOptions();

            // InitializeComponent must run first, because it creates the buttons that are
            // relabelled and wired here.
            m_buttonSavetoTask.Text = Properties.Resources.ReadFilesButtonText;

            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(OnLoad);
            m_buttonSavetoTask.Click += new EventHandler(OnOK);
            m_buttonCancel.Click += new EventHandler(OnCancel);

            Cyvovo.Core.UI.ScaleHelper.ScaleSize(this);
        }

        /// <summary>
        /// Builds the pages, then selects the start page; SwitchToPage needs the pages to exist, so
        /// the order matters.
        /// </summary>
        private void OnLoad(object sender, EventArgs e) {

            InitializeSettingsEditor(ref m_ImExGeneralOptions);
            SwitchToPage(StartPageIndex);
            UpdateButtonPanel();
        }

        /// <summary>
        /// Returns the new page index, or -1 when control is null. The index is the button count
        /// before adding, so button i and page i always pair up.
        /// </summary>
        protected int AddControlPanel(UserControl control, string buttonText, string headerText, bool enabled = true, bool visable = true)
        {
            if (control == null)
                return -1;

            int id = TaskSettingButtons.Count;
            control.Dock = DockStyle.Fill;
            TaskSettingButtons.Add(new Cyvovo.Core.UI.TaskSettingButton(buttonText));
            TaskSettingPages.Add(CreatePage(TaskSettingButtons[id], headerText, control));
            TaskSettingButtons[id].Visible = visable;
            TaskSettingButtons[id].MouseClick += new MouseEventHandler(SettingsButton_MouseClick);
            TaskSettingButtons[id].ButtonText.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            TaskSettingButtons[id].Enabled = enabled;
            // Grows the form to fit the tallest page and never shrinks it; for example, a 450-high
            // control on a 500-high form gives 450 + 200 = 650, so the height becomes 650.
            if (control.Height + OuterHeight > this.Height)
                this.Height = control.Height + OuterHeight;
            return id;
        }
        /// <summary>
        /// The button is always visible; enabled only greys it out, and SettingsButton_MouseClick
        /// ignores clicks on a disabled button.
        /// </summary>
        protected void AddFeatureClippingPanel(bool enabled = true) {
            var activeModel = Cyvovo.Core.Application.ApplicationBase.DataManager.ActiveModel;
            m_FeatureClippingControl = new ClippingFeatureControl(m_ImExGeneralOptions.DoFeatureClipping, m_ImExGeneralOptions.ClippingFeatureTypeIDs, activeModel);
            AddControlPanel(m_FeatureClippingControl, 
                Properties.Resources.SettingsPageButtonClipping, 
                Properties.Resources.SettingsPageHeadingClipping,
                enabled);
        }
        protected void AddUnitSelectionPanel(bool enabled = true) {
            m_UnitSelectionControl = new UnitSelectionControl(m_ImExGeneralOptions.AdapterUnitSettings, m_ImExGeneralOptions.SelectedAdapterUnits);
            AddControlPanel(m_UnitSelectionControl,
                Properties.Resources.SettingsPageButtonUnits,
                Properties.Resources.SettingsPageHeadingUnits,
                enabled);
        }
        #endregion Construction and Destruction
        #region IContextHelp Members

        /// <summary>
        /// Uses the runtime type, so each derived dialog reports its own help id.
        /// </summary>
        public string ContextHelpID {
            get {
                return GetType().FullName;
            }
        }

        #endregion IContextHelp Members

        #region Functions
        protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e) {
            // Cancelling the event stops the default WinForms help mode, so the request goes only
            // to HelpUtility, which receives this dialog as the IContextHelp.
            e.Cancel = true;
            base.OnHelpButtonClicked(e);
            Cyvovo.Core.Configuration.HelpUtility.ProcessHelpRequest(this);
        }
        /// <summary>
        /// Implement to populate ALL suboptions with the proper general options information
        /// </summary>
        protected void PopulateToSubOptions() {}

        protected void SettingsButton_MouseClick(object sender, MouseEventArgs e) {
            Cyvovo.Core.UI.TaskSettingButton button = sender as Cyvovo.Core.UI.TaskSettingButton;
            if(button == null)
                return;

            // Switches for every button whose ButtonText equals the clicked one's; if several
            // match, the last match's page stays shown.
            foreach(Cyvovo.Core.UI.TaskSettingButton check in TaskSettingButtons) {
                if(button.ButtonText == check.ButtonText && button.Enabled) {
                    SwitchToPage(TaskSettingButtons.IndexOf(check));
                }
            }
        }

        protected void SettingsButton_MouseClickDisabled(object sender, MouseEventArgs e) {
            var button = sender as Cyvovo.Core.UI.TaskSettingButton;
            if (button == null)
                return;
            foreach (Cyvovo.Core.UI.TaskSettingButton check in TaskSettingButtons) {
                if (button.ButtonText == check.ButtonText) {
                    check.ForeColor = System.Drawing.Color.LightGray;
                }
            }
        }

        public override void SavetoTask() { }
        public virtual void PopulatePages() {
        }

        protected void OnSelectGroupsChanged(object sender, EventArgs e) { }

        private void OnOK(object sender, EventArgs e)
        {
            // When the check fails, DialogResult stays unset, so the dialog remains open for
            // corrections.
            if (!CanSaveSettings(true))
                return;
            
            // Setting DialogResult closes a modal form; the confirm or cancel hook runs after that
            // result is set.
            if (UpdateDataToOptions(ref m_ImExGeneralOptions))
            {
                DialogResult = DialogResult.OK;
                ConfirmUpdated();
            }
            else
            {
                DialogResult = DialogResult.Cancel;
                CancelUpdated();
            }
        }
        private void OnCancel(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            CancelUpdated();
        }

        /// <summary>
        /// Implement this function to check if it is OK to save the settings and the dialog can be closed.
        /// </summary>
        /// <param name="showError">If true an error message should be shown, if the settings cannot be saved.</param>
        virtual protected bool CanSaveSettings(bool showError = false) {
            return true;
        }

        virtual protected void InitializeSettingsEditor(ref ImExNovapoint.ImExNovapointFormatAdapterOptionsBase options)
        {
            // Add feature clipping panel visable if enabled (if needed, call base)
            AddFeatureClippingPanel(options.EnableFeatureClipping);

            // Add general unit selection 
            if (options.EnableUnitSelection)
                AddUnitSelectionPanel(options.EnableUnitSelection);
        }
        /// <summary>
        /// Expects m_FeatureClippingControl to exist, as created by AddFeatureClippingPanel in the
        /// base InitializeSettingsEditor; an override that skips that call must also override this
        /// method.
        /// </summary>
        virtual protected bool UpdateDataToOptions(ref ImExNovapoint.ImExNovapointFormatAdapterOptionsBase options) {

            m_FeatureClippingControl.UpdateToOptions(); 
            var clippingOptions = m_FeatureClippingControl.Options;
            // A null result from the clipping control leaves the clipping options unchanged.
            if (clippingOptions != null) {
                options.DoFeatureClipping = clippingOptions.DoFeatureClipping;
                options.ClippingFeatureTypeIDs = clippingOptions.ClippingFeatureTypeIDs;
            }

            // Guarded by the same flag that decides in InitializeSettingsEditor whether the unit
            // control is created.
            if (options.EnableUnitSelection)
                m_UnitSelectionControl.UpdateToOptions(ref options);
            return true;
        }
        virtual protected void ConfirmUpdated() { }
        virtual protected void CancelUpdated() { }
        #endregion Functions

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImExSettingsEditor));
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ButtonPanel
            // 
            resources.ApplyResources(this.ButtonPanel, "ButtonPanel");
            // 
            // m_buttonSavetoTask
            // 
            resources.ApplyResources(this.m_buttonSavetoTask, "m_buttonSavetoTask");
            // 
            // m_buttonCancel
            // 
            resources.ApplyResources(this.m_buttonCancel, "m_buttonCancel");
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ImExSettingsEditor";
            this.Controls.SetChildIndex(this.m_buttonSavetoTask, 0);
            this.Controls.SetChildIndex(this.m_buttonCancel, 0);
            this.Controls.SetChildIndex(this.splitContainer1, 0);
            this.splitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

/*
 * Builds a settings editor for a write operation. It fills in any missing option objects with
 * reset defaults and adds three panels: method, insertion point and file info. The insertion-point
 * panel is enabled only while the chosen method uses the insertion point, and its button is
 * toggled whenever the method selection changes. On save, each panel copies its values back into
 * the shared WriteOptions instance before the base class finishes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using Cyvovo.Novapoint.ImportExport.Properties;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.TreeViewTools;
using Cyvovo.Novapoint.ImportExport;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Tools;
using log4net;
using Common.odWebQuadriModelRuntime;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.CommonTools.Enumerators;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.ImportExport
{
    public class SKPWriterSettingsEditor : ImExSettingsEditor, IContextHelp
    {
        #region members
        /// <summary>
        /// Panel index returned by AddControlPanel for the insertion-point panel. It stays 0 until
        /// InitializeSettingsEditor runs and is used to index TaskSettingButtons.
        /// </summary>
        int m_InsertionPointIndex = 0;
        private System.ComponentModel.IContainer components = null;
        private Cyvovo.Core.UI.CoordinateSelection.InsertionPointControl m_insertionPointControl;

        private MethodControl m_methodControl;

        private FileInfoControl m_fileVersionControl;

        private WriteOptions m_writeOptions;

        private System.Windows.Forms.Button m_previousButton;

        private Button m_NextButton;
        #endregion members

        #region ctor

        public SKPWriterSettingsEditor(WriteOptions writeOptions) : base(writeOptions)
        {
        }

        #endregion ctor

        #region ImExSettingsEditorAbstract Members

        protected override void InitializeSettingsEditor(ref ImExNovapointFormatAdapterOptionsBase options)
        {
            // The cast assumes the base passes the WriteOptions given to the constructor; any
            // other options type throws InvalidCastException here.
            m_writeOptions = (WriteOptions)options;
            this.Text = Resources.SKPWriterSettings;
            // A missing selection is created, reset and given a 0-degree angle to north, so the
            // insertion-point control always gets a non-null selection.
            if (m_writeOptions.InsertionPointControlUserSelection == null)
            {
                m_writeOptions.InsertionPointControlUserSelection = new Cyvovo.Core.UI.CoordinateSelection.InsertionPointControlUserSelection();
                m_writeOptions.InsertionPointControlUserSelection.Reset();
                m_writeOptions.InsertionPointControlUserSelection.AngleToNorth = new Cyvovo.Core.Math.Angle { Degrees = 0d };
            }
            //The origo mus always be Global
            m_writeOptions.InsertionPointControlUserSelection.IsFromLocalToGlobal = false;

            if (m_writeOptions.MethodOption == null)
            {
                m_writeOptions.MethodOption = new MethodOption();
                m_writeOptions.MethodOption.Reset();
            }
            if (m_writeOptions.FileInfoOption == null)
            {
                // The file-info defaults depend on the options' config file name.
                m_writeOptions.FileInfoOption = new FileInfoOption(m_writeOptions.ConfigFileName);
                m_writeOptions.FileInfoOption.Reset();

            }
            // Set on every initialisation, including for options that already existed, so the
            // method panel always shows resolution.
            m_writeOptions.MethodOption.ResolutionVisible = true;
            m_methodControl = new MethodControl(m_writeOptions.MethodOption);
            // Keeps the insertion-point button in step with the method chosen in this panel.
            m_methodControl.SelectedGridChanged += new EventHandler(OnSelectMetodChanged);

            base.AddControlPanel(m_methodControl, Resources.Method, Resources.MethodForCreatingDataFromSketchup, true, true);
            m_insertionPointControl = new Cyvovo.Core.UI.CoordinateSelection.InsertionPointControl(m_writeOptions.InsertionPointControlUserSelection);
            // The panel starts enabled only if the current method uses the insertion point. The
            // returned index is kept for OnSelectMetodChanged and StartPageIndex.
            m_InsertionPointIndex = base.AddControlPanel(m_insertionPointControl, Resources.AssignGlobalCoordinate, Resources.MethodForCreatingDataFromSketchup, m_writeOptions.MethodOption.UseInsertionPointTempSave, true);

            m_fileVersionControl = new FileInfoControl(m_writeOptions.FileInfoOption);
            base.AddControlPanel(m_fileVersionControl, Resources.FileInfo, Resources.MethodForCreatingDataFromSketchup, true, true);
            // The editor opens on the insertion-point panel rather than the first panel added.
            this.StartPageIndex = m_InsertionPointIndex;
            base.InitializeSettingsEditor(ref options);
        }
        private void OnSelectMetodChanged(object sender, System.EventArgs e)
        {
            // For example, choosing a method whose UseInsertionPointTempSave is false disables the
            // insertion-point button.
            this.TaskSettingButtons[m_InsertionPointIndex].Enabled = m_writeOptions.MethodOption.UseInsertionPointTempSave;
        }

        protected override bool UpdateDataToOptions(ref ImExNovapointFormatAdapterOptionsBase options)
        {
            try
            {
                // Because && short-circuits, the method control is not updated if the
                // insertion-point update returns false.
                bool OK = m_insertionPointControl.UpdateToOptions() && m_methodControl.UpdateToOptions();
                // The file-info update runs whatever OK is, and its result, if any, is not
                // checked.
                m_fileVersionControl.UpdateToOptions();
                // The base update runs only when both panel updates succeeded.
                return OK && base.UpdateDataToOptions(ref options);
            }
            catch (Exception e)
            {
                // Any exception from a panel or the base is logged at Debug level and reported as
                // a failed update instead of propagating.
                ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                logger.Debug(e);
                return false;
            }
        }

        #endregion ImExSettingsEditorAbstract Members

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SKPReaderSettingsEditor));
            this.m_previousButton = new System.Windows.Forms.Button();
            this.m_NextButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_previousButton
            // 
            resources.ApplyResources(this.m_previousButton, "m_previousButton");
            this.m_previousButton.Name = "m_previousButton";
            this.m_previousButton.Visible = false;
            this.m_previousButton.UseVisualStyleBackColor = true;
            this.m_previousButton.Padding = new System.Windows.Forms.Padding(3);
            // 
            // m_NextButton
            // 
            resources.ApplyResources(this.m_NextButton, "m_NextButton");
            this.m_NextButton.Name = "m_NextButton";
            this.m_NextButton.Visible = false;
            this.m_NextButton.UseVisualStyleBackColor = true;
            this.m_NextButton.Padding = new System.Windows.Forms.Padding(3);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_NextButton);
            this.Controls.Add(this.m_previousButton);
            this.Name = "SKPReaderSettingsEditor";
            this.Controls.SetChildIndex(this.m_previousButton, 0);
            this.Controls.SetChildIndex(this.m_buttonCancel, 0);
            this.Controls.SetChildIndex(this.m_buttonSavetoTask, 0);
            this.Controls.SetChildIndex(this.splitContainer1, 0);
            this.Controls.SetChildIndex(this.m_NextButton, 0);
            this.splitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion Windows Form Designer generated code
        #endregion Component Designer generated code
    }
}

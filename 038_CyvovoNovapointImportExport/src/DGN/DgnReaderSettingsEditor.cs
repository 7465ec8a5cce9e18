/*
 * Builds the DGN reader settings dialog by appending six pages to whatever pages the
 * ReaderSettingsEditor base already provides: model, level, cell, point, triangle merging and
 * surface settings. Every page control is constructed over the same ReadOptions, except the
 * surface page, which receives only its DngImportOptions. SavetoTask pulls each control's values
 * into the options in page order and then lets the base class complete the save.
 */
using System;
using VCUI = Cyvovo.Core.UI;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Tools;
using Cyvovo.Novapoint.ImportExport.DGN.Properties;
using System.Drawing;

namespace Cyvovo.Novapoint.ImportExport.DGN
{
    class DgnReaderSettingsEditor : ReaderSettingsEditor
    {
        /// <summary>
        /// The six page controls are kept as fields so SavetoTask can call UpdateToOptions on each
        /// one after the user has edited them.
        /// </summary>
        private LevelSettingsControl m_layerSettings;
        private CellSettingsControl m_cellSettings;
        private PointImportOptionsControl m_pointSetting;
        private TriangleMergingSettingsControl m_mergeTriangleSetting;
        private SurfaceSettingControl m_surfaceSetting;
        private ModelSettingsControl m_modelSetting;
        public DgnReaderSettingsEditor(ReadOptions readOptions, ShapeAttributeValueLists valueLists)
            : base( readOptions, valueLists)
        {
            InitializeComponent();
            // ix starts after any buttons the base class added, so each new button is reached at
            // the index it lands on. The Add call must come before the indexing, and the ix++
            // inside the CreatePage call moves on to the next free slot; for example, with two
            // base buttons the model button sits at index 2 and the level button at index 3.
            int ix = TaskSettingButtons.Count;
            m_modelSetting = new ModelSettingsControl(readOptions);
            // Location (0, 0) together with Dock Fill makes the control take up the whole page
            // created for it.
            m_modelSetting.Location = new Point(0, 0);
            m_modelSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            TaskSettingButtons.Add(new TaskSettingButton(Resources.ModelButton));
            // Every added button uses the same SettingsButton_MouseClick handler.
            TaskSettingButtons[ix].MouseClick += new System.Windows.Forms.MouseEventHandler(this.SettingsButton_MouseClick);
            TaskSettingButtons[ix].ButtonText.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // CreatePage ties the button to its heading and control, so page order follows button
            // order.
            TaskSettingPages.Add(CreatePage(TaskSettingButtons[ix++], Resources.ModelHeading, m_modelSetting));

            m_layerSettings = new LevelSettingsControl(readOptions);
            m_layerSettings.Location = new Point(0, 0);
            m_layerSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            TaskSettingButtons.Add(new TaskSettingButton(Resources.LayerSettingsButton));
            TaskSettingButtons[ix].MouseClick += new System.Windows.Forms.MouseEventHandler(this.SettingsButton_MouseClick);
            TaskSettingButtons[ix].ButtonText.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            TaskSettingPages.Add(CreatePage(TaskSettingButtons[ix++], Resources.LayerSettingsHeading, m_layerSettings));

            m_cellSettings = new CellSettingsControl(readOptions);
            m_cellSettings.Location = new Point(0, 0);
            m_cellSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            TaskSettingButtons.Add(new TaskSettingButton(Resources.CellSettingsButton));
            TaskSettingButtons[ix].MouseClick += new System.Windows.Forms.MouseEventHandler(this.SettingsButton_MouseClick);
            TaskSettingButtons[ix].ButtonText.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            TaskSettingPages.Add(CreatePage(TaskSettingButtons[ix++], Resources.CellSettingsHeading, m_cellSettings));

            m_pointSetting = new PointImportOptionsControl(readOptions);
            m_pointSetting.Location = new Point(0, 0);
            m_pointSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            TaskSettingButtons.Add(new TaskSettingButton(Resources.PointSetting));
            TaskSettingButtons[ix].MouseClick += new System.Windows.Forms.MouseEventHandler(this.SettingsButton_MouseClick);
            TaskSettingButtons[ix].ButtonText.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            TaskSettingPages.Add(CreatePage(TaskSettingButtons[ix++], Resources.PointHeading, m_pointSetting));


            // The triangle merging page uses the SurfaceButton and SurfaceHeading resources, while
            // the next page uses SurfaceSettingButton and SurfaceSettingHeading; keep each button
            // and heading pair matched when reordering pages.
            m_mergeTriangleSetting = new TriangleMergingSettingsControl(readOptions);
            m_mergeTriangleSetting.Location = new Point(0, 0);
            m_mergeTriangleSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            TaskSettingButtons.Add(new TaskSettingButton(Resources.SurfaceButton));
            TaskSettingButtons[ix].MouseClick += new System.Windows.Forms.MouseEventHandler(this.SettingsButton_MouseClick);
            TaskSettingButtons[ix].ButtonText.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            TaskSettingPages.Add(CreatePage(TaskSettingButtons[ix++], Resources.SurfaceHeading, m_mergeTriangleSetting));

            // This control gets DngImportOptions rather than the whole ReadOptions, so it works
            // only on that part of the settings.
            m_surfaceSetting = new SurfaceSettingControl(readOptions.DngImportOptions);
            m_surfaceSetting.Location = new Point(0, 0);
            m_surfaceSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            TaskSettingButtons.Add(new TaskSettingButton(Resources.SurfaceSettingButton));
            TaskSettingButtons[ix].MouseClick += new System.Windows.Forms.MouseEventHandler(this.SettingsButton_MouseClick);
            TaskSettingButtons[ix].ButtonText.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            TaskSettingPages.Add(CreatePage(TaskSettingButtons[ix++], Resources.SurfaceSettingHeading, m_surfaceSetting));

            // Opens on the first entry in TaskSettingPages, which is a base page if the base added
            // any, and otherwise the model page.
            SwitchToPage(0);


        }
        /// <summary>
        /// Copies each control's edits into the options in page order, then calls base.SavetoTask.
        /// An exception at any step skips all remaining steps and is logged at Debug level without
        /// being rethrown, so the caller is not told that the save was partial.
        /// </summary>
        public override void SavetoTask()
        {
            try
            {
                m_modelSetting.UpdateToOptions();
                m_layerSettings.UpdateToOptions();
                m_cellSettings.UpdateToOptions();
                m_pointSetting.UpdateToOptions();
                m_mergeTriangleSetting.UpdateToOptions();
                m_surfaceSetting.UpdateToOptions();
                base.SavetoTask();
            }
            catch(Exception err)
            {
                // The logger is named after the declaring type, which is found through reflection
                // on the current method.
                log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Debug(err);
            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only when disposing is true; base.Dispose runs in
            // both cases.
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
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "DgnReaderSettingsEditor";
        }

        #endregion
        #endregion

    }
}

/*
 * Builds the IFC import settings dialog on top of the shared reader settings editor. The
 * constructor adds a global coordinate page and an association page, and adds an alignments page
 * only when alignment info exists. Each page is paired with a button that switches to it. Saving
 * to the task pushes the coordinate and association controls' edits into the read options, while
 * the alignments page is only exposed through a property for callers to read. Done and
 * SaveToTaskClicked let the caller tell, after the form closes, whether the settings should be
 * kept.
 */
namespace Cyvovo.Novapoint.ImportExport.IFC
{
	using System.Drawing;
	using System.Windows.Forms;
	using System.Collections.Generic;
	using log4net;
	using Cyvovo.Novapoint;
	using Cyvovo.Novapoint.Tools;
	using Cyvovo.Novapoint.ImportExport.IFC.Properties;
    using Cyvovo.Core.UI;

    internal class IFCReaderSettingsEditor : Cyvovo.Novapoint.Tools.ReaderSettingsEditor
    {
        protected GlobalCRS                                 m_globalCRS                 = null;
        
        protected AssociationAndOther                       m_AssociationAndOtherSetting = null;
        
        public bool                                         Done;                // set to true when form is closed (no matter how if was closed)
        
		public bool                                         SaveToTaskClicked;   // set to true if SaveToTask button was clicked (in this case settings should be saved)
		public AlignmentTaskListPage                        m_AlignmentTaskListPage = null;

        public IFCReaderSettingsEditor(ReadOptions readOptions, IfcFileInforWrapper fileInfo, ShapeAttributeValueLists valueLists) : base(readOptions, valueLists)
        {
            this.m_AlignmentTaskListPage = null;
            // The count is taken before the Add, so it indexes the button about to be appended
            // even if the base editor already added buttons.
            int settingsIndex = TaskSettingButtons.Count;
            
            m_globalCRS = new GlobalCRS(readOptions.IfcImportOptions.GlobalCoor, fileInfo);
            m_globalCRS.Location = new Point(0,0);
            m_globalCRS.Dock = DockStyle.Fill;

            this.TaskSettingButtons.Add(new TaskSettingButton(Resources.AssignGlobalCoordinate));
            this.TaskSettingButtons[settingsIndex].MouseClick += new MouseEventHandler(this.SettingsButton_MouseClick);
            TaskSettingPages.Add(AddPage(TaskSettingButtons[settingsIndex++], Resources.AssignGlobalCoordinateHeading, m_globalCRS));

            // The index is recomputed from the list count so that it points at the next button
            // added, rather than relying on the earlier post-increment.
            settingsIndex = TaskSettingButtons.Count;
            
            m_AssociationAndOtherSetting = new AssociationAndOther(readOptions);
            m_AssociationAndOtherSetting.Location = new Point(0,0);
            m_AssociationAndOtherSetting.Dock = DockStyle.Fill;

            this.TaskSettingButtons.Add(new TaskSettingButton(Resources.AssociationAndOtherSettings));
            this.TaskSettingButtons[settingsIndex].MouseClick += new MouseEventHandler(this.SettingsButton_MouseClick);
            TaskSettingPages.Add(AddPage(TaskSettingButtons[settingsIndex++], Resources.AssociationAndOtherSettingsHeading, m_AssociationAndOtherSetting));

            // Alignments already in the read options take precedence, and the file's alignments
            // are used only when that list is null or empty. For example, options with 0 entries
            // and a file with 3 give a page showing the file's 3.
            List<AlignmentInfo> aliInfos = null;
            if (readOptions.AlignmentInfoList != null && readOptions.AlignmentInfoList.Count > 0)
                aliInfos = readOptions.AlignmentInfoList;
            else
                aliInfos = fileInfo.AlignmentInfoList;

            // When neither source has alignments, no alignments button or page is created and
            // m_AlignmentTaskListPage stays null.
            if (aliInfos != null && aliInfos.Count > 0)
            {
                TaskSettingButton alignmentTaskSettingBtn = new TaskSettingButton(Resources.AlignmentsPageTitle);
                alignmentTaskSettingBtn.MouseClick += new MouseEventHandler(this.SettingsButton_MouseClick);
                TaskSettingButtons.Add(alignmentTaskSettingBtn);

                this.m_AlignmentTaskListPage = new AlignmentTaskListPage();
                this.m_AlignmentTaskListPage.Alignments = aliInfos;
                this.m_AlignmentTaskListPage.Dock = DockStyle.Fill;

                var settingPage = this.AddPage(alignmentTaskSettingBtn, Resources.AlignmentsPageTitle, this.m_AlignmentTaskListPage);
                this.TaskSettingPages.Add(settingPage);
            }

            SwitchToPage(0);
            Done = false;
			SaveToTaskClicked = false;
			
			this.m_buttonSavetoTask.Click += new System.EventHandler(this.OnOK);
			this.m_buttonCancel.Click += new System.EventHandler(this.OnCancel);
			
			StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        }
		
		void OnCancel(object sender, System.EventArgs e
			     )
		{
			SaveToTaskClicked = false;
			Close();
            
		}
		
		void OnOK(object sender, System.EventArgs e
			     )
		{
			// The flag is set before saving and closing, so when OnClosing later sets Done, the
			// caller sees both flags together.
			SaveToTaskClicked = true;
			SavetoTask();
			Close();
            
		}

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // This runs on every close path, including Cancel and the window's close box, so Done
            // alone does not mean the settings were saved.
            Done = true;
        }

        public override void SavetoTask()
        {
            // If the coordinate update throws, the association update is skipped. The exception is
            // only logged at debug level, so OnOK still closes the form.
            try
            {
                m_globalCRS.UpdateToOptions();
                m_AssociationAndOtherSetting.UpdateToOptions();
            }
            catch (System.Exception ex)
            {
                var log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                log.Debug(ex);
            }
        }
        /// <summary>
        /// Returns null when no alignment info was found in the options or the file.
        /// </summary>
        public AlignmentTaskListPage AlignmentTaskListPage
        {
            get { return this.m_AlignmentTaskListPage; }
        }
    }  
}

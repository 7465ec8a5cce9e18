/*
 * A WinForms user control that offers report and export actions for a shift-log diary and the
 * current tunnel structure. It can export one diary entry or a date range to Word, open interval
 * dialogs for Q-value and discontinuity data, run an external rock-support report, configure the
 * tube face, set a backup location, and export the whole project into a legacy folder layout. The
 * owning form supplies the diary, file names, reference line, structure and external report object
 * through the constructor and properties, and it pushes the current selection in through
 * SetSelected. Most actions first ask a parent GeologyEditingForm, when there is one, to save.
 * Word export reports progress through two counters that the first group box's paint handler draws
 * as text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using System.IO;
using structure;

using PriveLia.RockSupport.Controls.ShiftLog_Classes;


using Syncfusion.Windows.Forms.Grid;

using System.Threading;

using Syncfusion.Grid;

using PriveLiaClassLibrary.Interfaces;
using PriveLiaClassLibrary.Forms;


namespace PriveLia.RockSupport
{
    public class ShiftLogReportControl : UserControl
    {
        /// <summary>
        /// Interior variables
        /// </summary>
        string m_ShiftLogFileName = null;
        /// <summary>
        /// The working diary, set by the constructor or the diary property. Word exports work on a
        /// full copy made from it, while the tube face dialog, the rounds report and the legacy
        /// diary export read it directly.
        /// </summary>
        Diary m_Diary = null;
        public Diary diary
        {
            get
            {
                return m_Diary;
            }
            set
            {
                m_Diary = value;
            }
        }

        /// <summary>
        /// Static, so one value is shared by every instance of this control. ExportEntireProject
        /// hands it to the export dialog before showing it.
        /// </summary>
        public static PriveLiaClassLibrary.Source.UserProjectPersistence m_MyUserProjectPersistence = null;
        public static PriveLiaClassLibrary.Source.UserProjectPersistence MyUserProjectPersistence
        {
            get
            {
                return m_MyUserProjectPersistence;
            }
            set
            {
                m_MyUserProjectPersistence = value;
            }
        }

        DiaryItem m_SelectedDiaryItem = null;  // The item selected in the owner form

        /// <summary>
        /// Progress of a running Word export: m_Counter counts items added so far and
        /// m_CounterTarget is the number of items. A target of zero means no export is running, and
        /// the paint handler then draws nothing.
        /// </summary>
        int m_Counter = 0;
        int m_CounterTarget = 0;
        /// <summary>
        /// Read only in the Load handler, where it enables or disables the tube face button.
        /// Changing it after Load does not change the button.
        /// </summary>
        public bool ReadOnly { get; set; }

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Event for others to subscribe to
        /// </summary>
        public event EventHandler<ShiftLogEventArgs> FacesUpdated;

        /// <summary>
        /// Interiors
        /// </summary>
        string m_sCurrentRoadModel = "";

        RefLine m_Refline = null;
        Structure m_Structure = null;
        string m_sProjectFileName = "";

        string m_sCurrentTunnelGeometryName = "";

        /// <summary>
        /// Object that writes the rock-support report. When it is null, the report button shows an
        /// error message instead.
        /// </summary>
        PriveLiaClassLibrary.Interfaces.IReport m_CurrentExternalReport = null;
        /// <summary>
        /// Constructor passing a reference to the Diary datastructure
        /// </summary>
        /// <param name="d"></param>
        public ShiftLogReportControl(Diary d, string filename)
        {
            // ReadOnly starts false, so the tube face button is enabled at Load unless the owner
            // sets ReadOnly before then.
            ReadOnly = false;
            InitializeComponent();

            // This one label gets its text here, while the other labels get theirs in the Load
            // handler.
            this.m_label_Report_Rock_Support.Text = PriveLia.RockSupport.Properties.Resource.strButtonReportRockSupport;

            m_Diary = d;
            m_ShiftLogFileName = filename;

            m_Counter = m_CounterTarget = 0;
        }

        /// <summary>
        /// Disables the four buttons that need a shift-log file. The Load handler sets the tube
        /// face button from ReadOnly, so if this runs before Load that button ends up enabled
        /// again. SetSelected likewise re-enables the selected-item export whenever an item is
        /// selected.
        /// </summary>
        public void SetButtonsRelatedToShifLogFileToDeactive()
        {
            ExportSelectedToMsWordButton.Enabled = false;
            ExportAllToMsWordButton.Enabled = false;
            PrintRoundsDataButton.Enabled = false;
            m_DefineTubeFaceButton.Enabled = false;
        }
        internal void SetSelected(ShiftLogEventArgs args)
        {
            // A null argument clears the selection. The selected-item Word export button is
            // enabled exactly when an item is held.
            if (args != null)
            {
                m_SelectedDiaryItem = args.DiaryItem;
            }
            else
            {
                m_SelectedDiaryItem = null;
            }

            ExportSelectedToMsWordButton.Enabled = (m_SelectedDiaryItem != null);
        }
        // **********************************************
        // Raise event in respons to an update performed
        // **********************************************
        public void OnFacesUpdated(ShiftLogEventArgs args)
        {
            // Raises FacesUpdated only when at least one handler is attached, with this control as
            // the sender.
            if (FacesUpdated != null)
            {
                FacesUpdated(this, args);
            }
        }

        public void DeleteFace(Face dFace)
        {
            ArrayList allFaces = new ArrayList();
            m_Diary.GetFaces(allFaces);
        }

        /// <summary>
        /// Dialog to define face which will become the tube
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_DefineTubeFaceButton_Click(object sender, EventArgs e)
        {
            // Without a diary there is nothing to configure, so the click is ignored.
            if (m_Diary == null)
            {
                return;
            }

            TubeFaceConfigurationForm tubeFaceConfigurationForm = new TubeFaceConfigurationForm(m_Diary);
            // The form gets a reference back to this control before it is shown modally.
            tubeFaceConfigurationForm.shiftLogReportControl = this;
            tubeFaceConfigurationForm.ShowDialog();
        }

        private void m_ExportEntireProjectButton_Click(object sender, EventArgs e)
        {
            // Flags 0 run the interactive export: save first, show the dialog, export the diary,
            // then show the closing summary.
            ExportEntireProject("", 0);
        }

        /// <summary>
        /// Writes the geometry, the diary, an optional project file and an optional road model into
        /// the folder of the chosen geometry file, after emptying that folder. Bit 1 of iFlags
        /// selects a silent run: sLocation is the geometry file, and the save, the export dialog,
        /// the diary export and the summary are skipped. In that case the dialog's unshown property
        /// values decide steps 5 and 6. Errors in steps 3 to 6 are not caught here; they reach the
        /// caller after the finally block clears the wait cursor.
        /// </summary>
        public void ExportEntireProject(string sLocation, int iFlags)
        {
            GeologyEditingForm f = this.ParentForm as GeologyEditingForm;

            if (f != null && (iFlags & 1) == 0)
            {
                f.SaveButtonClickMethod();
            }

            string sGeometryFileName;
            string sDirectory;
            string sDirectoryName;
            string sDiaryFileName;
            System.Text.StringBuilder sbResult = new System.Text.StringBuilder();
            bool bOtherObjectsFoundInDestinationFolder = false;
            bool bRetry;
            ExportDCMToLegacy dlg = new ExportDCMToLegacy();

            dlg.MyUserProjectPersistence = MyUserProjectPersistence;
            // Cancelling the dialog in an interactive run ends the export before anything on disk
            // is touched.
            if ((iFlags & 1) == 0 && dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            try
            {
                // Only the lowest bit is tested: flags 3 count as silent and flags 2 as
                // interactive.
                if ((iFlags & 1) == 1)
                {
                    sGeometryFileName = sLocation;
                }
                else
                {
                    sGeometryFileName = dlg.GeometryFileName;
                }

                // Step 2 - Make sure we are overwriting an export directory
                sDirectory = Path.GetDirectoryName(sGeometryFileName);
                DirectoryInfo sDirectoryInfo = new DirectoryInfo(sDirectory);

                DirectoryInfo[] diList = sDirectoryInfo.GetDirectories();

                // The folder counts as holding other objects if it has any subfolder, more than
                // one file, or one file whose name differs from the target file. For example, a
                // folder holding only Tunnel.geo when exporting to Tunnel.geo passes without a
                // prompt, while adding a.txt brings up the warning.
                if (diList.Length != 0)
                {
                    bOtherObjectsFoundInDestinationFolder = true;
                }

                FileInfo[] fiList = sDirectoryInfo.GetFiles();

                if (fiList.Length > 1 || (fiList.Length == 1 && fiList[0].Name != Path.GetFileName(sGeometryFileName)))
                {
                    bOtherObjectsFoundInDestinationFolder = true;
                }

                // The warning appears in silent runs too. Answering No leaves the folder
                // untouched. Answering Yes lets every subfolder and file be deleted, including an
                // existing copy of the target file.
                if (bOtherObjectsFoundInDestinationFolder && MessageBox.Show(this, PriveLia.RockSupport.Properties.Resource.strWarningExportWillCleanDirectory, PriveLia.RockSupport.Properties.Resource.strWarningHead, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                // DoEvents lets pending messages run so the wait cursor takes effect; the thread
                // then blocks for one second before deleting.
                Application.UseWaitCursor = true;
                Application.DoEvents();
                System.Threading.Thread.Sleep(1000);
                // Clean Project export directory
                foreach (DirectoryInfo di in diList)
                {
                    // Each failed delete asks Retry or Cancel. Retry repeats the same entry.
                    // Cancel returns at once: entries already deleted stay gone and nothing is
                    // exported.
                    do
                    {
                        bRetry = false;

                        try
                        {
                            di.Delete(true);
                        }
                        catch (Exception)
                        {
                            string sMessage = string.Format(PriveLia.RockSupport.Properties.Resource.strErrDirectoryCannotBeDeleted, di.FullName);

                            if (MessageBox.Show(null, sMessage, PriveLia.RockSupport.Properties.Resource.strErrorHead, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                            {
                                return;
                            }

                            bRetry = true;
                        }

                    } while (bRetry);
                }

                // Files are listed again here instead of reusing fiList, so this list reflects the
                // folder after its subfolders were removed.
                foreach (FileInfo fi in sDirectoryInfo.GetFiles())
                {
                    do
                    {
                        bRetry = false;

                        try
                        {
                            fi.Delete();
                        }
                        catch (Exception)
                        {
                            string sMessage = string.Format(PriveLia.RockSupport.Properties.Resource.strErrFileCannotBeDeleted, fi.FullName);

                            if (MessageBox.Show(null, sMessage, PriveLia.RockSupport.Properties.Resource.strErrorHead, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                            {
                                return;
                            }

                            bRetry = true;
                        }

                    } while (bRetry);
                }
                // End of cleaning


                // Step 3 - Export geometry legacy file
                PriveLiaClassLibrary.Source.GlobalData.GetSingleton().CurrentStructure.ExportToLegacyProjectFormat(sGeometryFileName, sDirectory + "\\" + GeologyEditingForm.DocumentRepository, sDirectory + "\\" + GeologyEditingForm.BkGroundRepository);
                // Each finished step appends one status line. The lines are shown together only at
                // the end of an interactive run.
                sbResult.Append(PriveLia.RockSupport.Properties.Resource.strStatusExportedGeometryFile + sGeometryFileName + "\r\n");

                // Step 4 - Export diary legacy file
                FileInfo fiGeometry = new FileInfo(sGeometryFileName);
                // The diary file name inserts _ShiftLog before the extension. For example,
                // C:\Exp\Tunnel.geo gives C:\Exp\Tunnel_ShiftLog.geo.
                sDiaryFileName = sGeometryFileName.Replace(fiGeometry.Extension, "_ShiftLog" + fiGeometry.Extension);
                // Blasting data goes to a repository subfolder of the export folder.
                sDirectoryName = sDirectory + "\\" + GeologyEditingForm.BlastingRepository;

                // The diary is exported only in interactive runs and only when a diary is set.
                if (m_Diary != null  && (iFlags & 1) == 0)
                {
                    ArrayList allFaces = new ArrayList();
                    m_Diary.GetFaces(allFaces);

                    if (dlg.UseRoadModel)
                    {
                        foreach (structure.Face f2 in allFaces)
                        {
                            // Every face gets the local road model path with .GEN appended. This
                            // changes the faces in the working diary itself, not a copy, and it
                            // happens before the diary is written.
                            f2.SetRoadModelPath(dlg.LocalRoadModelPath + ".GEN");
                        }
                    }

                    m_Diary.ExportToLegacyProjectFormat(sDiaryFileName, sDirectoryName);
                    sbResult.Append(PriveLia.RockSupport.Properties.Resource.strStatusExportedShiftLogFile + " " + sDiaryFileName + "\r\n");
                }

                // Step 5 - Export project file
                if (dlg.CreateProjectFile == true)
                {
                    // The path set holds the geometry file, the local road model path when a road
                    // model is used, an empty third entry, and the diary file name whenever a
                    // diary is set. It becomes entry 0 of a newly created project file, which is
                    // then saved.
                    structure.StructurePaths sp = new structure.StructurePaths(sGeometryFileName,
                        (dlg.UseRoadModel == true) ? dlg.LocalRoadModelPath : "",
                         "", 
                        (m_Diary == null) ? "": sDiaryFileName, false);

                    structure.ProjectFile pf = structure.ProjectFile.CreateNew(dlg.ProjectFileName);
                    pf.InsertStructurePathsAtIndex(0, sp);
                    pf.Save();
                    sbResult.Append(PriveLia.RockSupport.Properties.Resource.strStatusExportedProjectFile + " " + dlg.ProjectFileName + "\r\n");
                }

                // Step 6 - Copy roadmodel
                if (dlg.UseRoadModel)
                {
                    DirectoryInfo RoadModelSourceDirectory = new DirectoryInfo(dlg.RoadModelPath);
                    // sDirectory is reused here for the road model subfolder next to the geometry
                    // file.
                    sDirectory = (fiGeometry.DirectoryName + "\\" + ExportDCMToLegacy.RoadModelSubDirectoryName);
                    DirectoryInfo RoadModelTargetDirectory = new DirectoryInfo(dlg.RoadModelDirectory);

                    DirectoryInfo target = new DirectoryInfo(sDirectory);

                    // Create the target var if it doesn't exist.
                    target.Create();

                    // Copies the tree under the dialog's RoadModelDirectory into that subfolder.
                    // Copying does not overwrite, so a file already present there raises an
                    // exception that leaves this method.
                    CopyFilesRecursively(RoadModelTargetDirectory, target);
                    sbResult.Append(string.Format(PriveLia.RockSupport.Properties.Resource.strStatusExportedRoadModel, (object)dlg.RoadModelPath, dlg.LocalRoadModelPath) + "\r\n");
                }

                if ((iFlags & 1) == 0)
                {
                    MessageBox.Show(this, sbResult.ToString(), PriveLia.RockSupport.Properties.Resource.strStatusExportedDialogHeading, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            finally
            {
                // Runs on every exit path, including the early returns from the cleaning prompts.
                Application.UseWaitCursor = false;
            }
        }

        /// <summary>
        /// Depth-first copy: each subfolder is created under target with the same name and filled
        /// recursively, then the files of the current folder are copied. FileInfo.CopyTo without an
        /// overwrite flag throws IOException when the target file already exists.
        /// </summary>
        public static void CopyFilesRecursively(DirectoryInfo source, DirectoryInfo target)
        {
            foreach (DirectoryInfo dir in source.GetDirectories())
                CopyFilesRecursively(dir, target.CreateSubdirectory(dir.Name));
            foreach (FileInfo file in source.GetFiles())
                file.CopyTo(Path.Combine(target.FullName, file.Name));
        }

        private void PrintRoundsDataButton_Click(object sender, EventArgs e)
        {
            // With no diary the rounds report is not built.
            if (m_Diary == null)
            {
                return;
            }

            GeologyEditingForm f = this.ParentForm as GeologyEditingForm;

            if (f != null)
            {
                f.SaveButtonClickMethod();
            }
            string strTaskGUID;
            // The task GUID comes from CurrentStructure, which the owner must have set. The report
            // window is shown modeless and this control keeps no reference to it.
            strTaskGUID = CurrentStructure.GetTunnelTaskGUID();
            RoundReport myReport = null;
            myReport = new RoundReport(m_Diary, m_ShiftLogFileName, strTaskGUID);
            myReport.Show();
        }

        private void ShiftLogReportControl_Load(object sender, EventArgs e)
        {
            // Group box, label and tooltip texts come from the resource strings at load time and
            // replace the designer texts.
            groupBox1.Text = PriveLia.RockSupport.Properties.Resource.strPrintRoundsDataGroupbox1Text;
            groupBox2.Text = PriveLia.RockSupport.Properties.Resource.strPrintRoundsDataGroupbox2Text;

            // Labels
            m_label_Export_selected_to_MSWord.Text = PriveLia.RockSupport.Properties.Resource.strExportSelectedToMSWordButtonText;
            m_label_Export_to_MS_Word.Text = PriveLia.RockSupport.Properties.Resource.strExportToMSWordButtonText;
            m_label_Write_blast_data_to_MS_Excel.Text = PriveLia.RockSupport.Properties.Resource.strPrintRoundsDataButtonText;
            m_label_Q_values.Text = PriveLia.RockSupport.Properties.Resource.strPrintQvaluessDataButtonText;
            m_label_Discontinunity_data.Text = PriveLia.RockSupport.Properties.Resource.strPrintDiscontinunityDataButtonText;
            m_Label_Configure_tube_with_face.Text = PriveLia.RockSupport.Properties.Resource.strButtonComfigureTubeFace;
            m_Label_Export_Entire_Project.Text = PriveLia.RockSupport.Properties.Resource.strButtonExportEntireProject;

            toolTip1.SetToolTip(this.ExportSelectedToMsWordButton, PriveLia.RockSupport.Properties.Resource.strExportSelectedToMSWordButtonTooltip);
            toolTip1.SetToolTip(this.ExportAllToMsWordButton, PriveLia.RockSupport.Properties.Resource.strExportToMSWordButtonTooltip);
            toolTip1.SetToolTip(this.PrintRoundsDataButton, PriveLia.RockSupport.Properties.Resource.strPrintRoundsDataButtonTooltip);
            toolTip1.SetToolTip(this.PrintQvaluessDataButton, PriveLia.RockSupport.Properties.Resource.strPrintQvaluessDataButtonTooltip);
            toolTip1.SetToolTip(this.PrintDiscontinunityDataButton, PriveLia.RockSupport.Properties.Resource.strPrintDiscontinunityDataButtonToolTip);
            toolTip1.SetToolTip(this.m_button_Bergsikring, PriveLia.RockSupport.Properties.Resource.strButtonReportRockSupportToolTip);
            toolTip1.SetToolTip(this.m_DefineTubeFaceButton, PriveLia.RockSupport.Properties.Resource.strButtonComfigureTubeFaceToolTip);
            toolTip1.SetToolTip(this.m_ExportEntireProjectButton, PriveLia.RockSupport.Properties.Resource.strButtonExportEntireProjectToolTip);

            // In any application mode other than 36, the rounds, Q-value, discontinuity and
            // rock-support actions and their labels are hidden. The second group box is hidden as
            // well, and the first group box is shortened to end below the Word export-all button.
            if (PriveLiaClassLibrary.Source.GlobalData.GetSingleton().ApplicationMode != 36)
            {
                this.PrintRoundsDataButton.Visible = false;
                this.PrintQvaluessDataButton.Visible = false;
                this.PrintDiscontinunityDataButton.Visible = false;
                this.m_button_Bergsikring.Visible = false;
                this.m_label_Write_blast_data_to_MS_Excel.Visible = false;
                this.m_label_Q_values.Visible = false;
                this.m_label_Discontinunity_data.Visible = false;
                this.m_label_Report_Rock_Support.Visible = false;

                Point buttonPosition = ExportAllToMsWordButton.Location;
                Size buttonSize = ExportAllToMsWordButton.Size;

                Point Position = groupBox1.Location;

                // For example, a button at Y 120 with height 23 and a group box at Y 10 give 120 +
                // 23 + 11 = 154, so the new height is 144.
                int iNewHeight = (buttonPosition.Y + buttonSize.Height + 11);
                groupBox1.Height = (iNewHeight - Position.Y);

                this.groupBox2.Visible = false;
            }

            // Tube face configuration is disabled when ReadOnly is set.
            m_DefineTubeFaceButton.Enabled = (!ReadOnly);
        }

        private void ExportSelectedToMsWordButton_Click(object sender, EventArgs e)
        {
            // Nothing happens until SetSelected has supplied an item.
            if (m_SelectedDiaryItem == null)
            {
                return;
            }

            GeologyEditingForm f = this.ParentForm as GeologyEditingForm;

            if (f != null)
            {
                f.SaveButtonClickMethod();
            }

            // The export runs on a full copy of the diary, which is disposed after the export
            // returns. The from and to dates are both the selected item's time, so every item with
            // exactly that timestamp is exported, not only the selected one.
            Diary d = ExportShiftLogToWord.MakeFullDiaryForWordReport(m_Diary);
            List<DiaryItem> diaryItemList = GetDiaryItemsDuringPeriod(m_SelectedDiaryItem.GetDateTime(), m_SelectedDiaryItem.GetDateTime(), d);
            ExportToMsWord(diaryItemList, d, true);
            d.Dispose();
        }

        /// <summary>
        /// Scans every diary item once for the earliest and latest time. The bounds start inverted
        /// at MaxValue and MinValue, so with no items minDate stays at MaxValue and the method
        /// returns false. For example, items at 08:00 and 14:00 give 08:00, 14:00 and true. m_Diary
        /// must be set.
        /// </summary>
        private bool GetDiaryMinMaxDates(out DateTime minDate, out DateTime maxDate)
        {
            minDate = DateTime.MaxValue;
            maxDate = DateTime.MinValue;
            ArrayList allDiaryItems = new ArrayList();
            m_Diary.GetDiaryItems(allDiaryItems);

            foreach (DiaryItem item in allDiaryItems)
            {
                DateTime dtItem = item.GetDateTime();

                if (dtItem < minDate)
                {
                    minDate = dtItem;
                }

                if (dtItem > maxDate)
                {
                    maxDate = dtItem;
                }
            }

            return (minDate != DateTime.MaxValue);
        }

        /// <summary>
        /// Returns the items of dSource whose time lies in the closed range from fromDate to
        /// toDate, both ends included, in the order the diary lists them. An empty diary or an
        /// inverted range gives an empty list.
        /// </summary>
        private List<DiaryItem> GetDiaryItemsDuringPeriod(DateTime fromDate, DateTime toDate, Diary dSource)
        {
            List<DiaryItem> ret = new List<DiaryItem>();

            ArrayList allDiaryItems = new ArrayList();
            dSource.GetDiaryItems(allDiaryItems);

            foreach (DiaryItem item in allDiaryItems)
            {
                DateTime dtItem = item.GetDateTime();

                if (dtItem >= fromDate && dtItem <= toDate)
                {
                    ret.Add(item);
                }
            }

            return ret;
        }

        /// <summary>
        /// Adds each item to one Word report in list order and counts progress for the paint
        /// handler. Whether the export succeeds or fails, the document is made visible in the
        /// finally block if it was created, so a partial report stays open.
        /// </summary>
        private void ExportToMsWord(List<DiaryItem> items, Diary lDiary, bool includeBlastingInformation)
        {
            ExportShiftLogToWord mReport = null;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                mReport = new ExportShiftLogToWord(false, "");

                // The target is set before the loop, so the painted text reads 0/n, then 1/n and
                // so on. After the loop both counters go back to zero and the text disappears on
                // the next paint.
                m_CounterTarget = items.Count;
                foreach (DiaryItem item in items)
                {
                    this.groupBox1.Invalidate();
                    mReport.AddDiaryItem(lDiary, item, includeBlastingInformation);
                    m_Counter++;
                }
                m_CounterTarget = m_Counter = 0;
                this.groupBox1.Invalidate();

            }
            catch (Exception ex)
            {
                // An inner exception, if present, supplies the message. Its bare carriage returns
                // are turned into CR LF so the message box breaks the lines.
                if (ex.InnerException != null)
                {
                    MessageBox.Show(this, ex.InnerException.Message.Replace("\r", "\r\n"), PriveLia.RockSupport.Properties.Resource.strErrWordExportFailed, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    MessageBox.Show(this, ex.Message, PriveLia.RockSupport.Properties.Resource.strErrWordExportFailed, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            finally
            {
                if (mReport != null)
                {
                    mReport.Visible = true;
                }

                Cursor.Current = Cursors.Default;
            }
        }

        private void ExportAllToMsWordButton_Click(object sender, EventArgs e)
        {
            using (ExportShiftLogToWordForm dlg = new ExportShiftLogToWordForm())
            {
                DateTime minDate, maxDate;

                // The dialog opens only when the diary has at least one item. Saved defaults are
                // restored first, so the full date span of the diary set next overrides any stored
                // range.
                if (GetDiaryMinMaxDates(out minDate, out maxDate))
                {
                    dlg.RestoreDefaults();
                    dlg.FromDate = minDate;
                    dlg.ToDate = maxDate;

                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        GeologyEditingForm f = this.ParentForm as GeologyEditingForm;

                        if (f != null)
                        {
                            f.SaveButtonClickMethod();
                        }

                        // Dialog settings are stored only after the user confirms with OK.
                        dlg.SaveDefaults();
                        // Make a full copy in memory of the m_Diary object to separate the exported file from the working copy
                        Diary d = ExportShiftLogToWord.MakeFullDiaryForWordReport(m_Diary);
                        List<DiaryItem> diaryItemList = GetDiaryItemsDuringPeriod(dlg.FromDate, dlg.ToDate, d);
                        ExportToMsWord(diaryItemList, d, dlg.IncludeBlastingInformation);
                        d.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Reference line passed to the interval exports and to the external report.
        /// </summary>
        public RefLine CurrentRefLine
        {
            get
            {
                return m_Refline;
            }
            set
            {
                m_Refline = value;
            }
        }
        /// <summary>
        /// Structure used for the tunnel task GUID and the external report. The project export uses
        /// the global singleton's current structure instead.
        /// </summary>
        public Structure CurrentStructure
        {
            get
            {
                return m_Structure;
            }
            set
            {
                m_Structure = value;
            }
        }
        private void PrintDiscontinunityDataButton_Click(object sender, EventArgs e)
        {
            GeologyEditingForm f = this.ParentForm as GeologyEditingForm;

            if (f != null)
            {
                f.SaveButtonClickMethod();
            }

            // The discontinuity and Q-value exports open the same interval dialog; they differ
            // only in the headline, and both use CurrentRefLine.
            SpecifyIntervalForExportToExcel mForm = new SpecifyIntervalForExportToExcel(PriveLia.RockSupport.Properties.Resource.strExportDiscontinuityHeadline, CurrentRefLine);
            mForm.ShowDialog();
        }

        /// <summary>
        /// Road Model with center line information
        /// </summary>
        public string MyCurrentRoadModel
        {
            get
            {
                return m_sCurrentRoadModel;
            }
            set
            {
                m_sCurrentRoadModel = value;
            }
        }

        public PriveLiaClassLibrary.Interfaces.IReport MyCurrentExternalReport
        {
            get
            {
                return m_CurrentExternalReport; 
            }
            set
            {
                m_CurrentExternalReport = value;
            }
        }

        /// <summary>
        /// Project file name
        /// </summary>
        public string MyProjectFileName
        {
            get
            {
                return m_sProjectFileName;
            }
            set
            {
                m_sProjectFileName = value;
            }
        }
        /// <summary>
        /// Tunnel geometry file name
        /// </summary>
        public string MyTunnelGeometryFileName
        {
            get
            {
                return m_sCurrentTunnelGeometryName;
            }
            set
            {
                m_sCurrentTunnelGeometryName = value;
            }
        }

        private void PrintQvaluessDataButton_Click(object sender, EventArgs e)
        {
            GeologyEditingForm f = this.ParentForm as GeologyEditingForm;

            if (f != null)
            {
                f.SaveButtonClickMethod();
            }

            SpecifyIntervalForExportToExcel mForm = new SpecifyIntervalForExportToExcel(PriveLia.RockSupport.Properties.Resource.strExportQValuesHeadline, CurrentRefLine);
            mForm.ShowDialog();
        }

        private void m_button_Bergsikring_Click(object sender, EventArgs e)
        {
            GeologyEditingForm f = this.ParentForm as GeologyEditingForm;

            if (f != null)
            {
                f.SaveButtonClickMethod();
            }
            // Without a report object, only an error message is shown.
            if (MyCurrentExternalReport != null)
            {
                Cursor.Current = Cursors.WaitCursor;
                // Writes the report from the current reference line and structure, passing along
                // the parent form's window handle.
                MyCurrentExternalReport.WriteExternalReport(CurrentRefLine, CurrentStructure, this.ParentForm.Handle); 
                // External class must be forced to catch exceptions
                Cursor.Current = Cursors.Default;
            }
            else
            {
                MessageBox.Show(PriveLia.RockSupport.Properties.Resource.strErrEmptyExternalReportObjectHaveBeenFound);
            }
        }

        private void m_BackupLocationButton_Click(object sender, EventArgs e)
        {
            // Requires the control to sit on a GeologyEditingForm, which is asked to manage the
            // emergency backup location with the argument true.
            GeologyEditingForm f = (this.ParentForm as GeologyEditingForm);
            f.MEBL_ManageEmergencyBackupLocation(true);
        }

        private void groupBox1_Paint(object sender, PaintEventArgs e)
        {
            // Clears the group box background and draws the progress text 10 pixels to the right
            // of the Word export-all button. For example, 3 of 10 items done draws 3/10, and a
            // target of 0 draws an empty string.
            string s = m_Counter.ToString() + "/" + m_CounterTarget.ToString();
            e.Graphics.Clear(this.groupBox1.BackColor);

            if (m_CounterTarget == 0)
                s = "";
            e.Graphics.DrawString(s, SystemFonts.DefaultFont, Brushes.Black, ExportAllToMsWordButton.Right + 10, ExportAllToMsWordButton.Top);
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components such as the tooltip are disposed only when disposing is true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout: sizes, positions and default texts come from the resource file
        /// through ApplyResources, and the click, paint and load handlers are wired here. Layout is
        /// suspended while children are added and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShiftLogReportControl));
            this.ExportSelectedToMsWordButton = new System.Windows.Forms.Button();
            this.ExportAllToMsWordButton = new System.Windows.Forms.Button();
            this.PrintRoundsDataButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_label_Report_Rock_Support = new System.Windows.Forms.Label();
            this.m_label_Q_values = new System.Windows.Forms.Label();
            this.m_label_Discontinunity_data = new System.Windows.Forms.Label();
            this.m_label_Write_blast_data_to_MS_Excel = new System.Windows.Forms.Label();
            this.m_label_Export_to_MS_Word = new System.Windows.Forms.Label();
            this.m_label_Export_selected_to_MSWord = new System.Windows.Forms.Label();
            this.m_button_Bergsikring = new System.Windows.Forms.Button();
            this.PrintQvaluessDataButton = new System.Windows.Forms.Button();
            this.PrintDiscontinunityDataButton = new System.Windows.Forms.Button();
            this.m_DefineTubeFaceButton = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.m_Label_Set_Backup_Directory = new System.Windows.Forms.Label();
            this.m_BackupLocationButton = new System.Windows.Forms.Button();
            this.m_Label_Export_Entire_Project = new System.Windows.Forms.Label();
            this.m_ExportEntireProjectButton = new System.Windows.Forms.Button();
            this.m_Label_Configure_tube_with_face = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ExportSelectedToMsWordButton
            // 
            resources.ApplyResources(this.ExportSelectedToMsWordButton, "ExportSelectedToMsWordButton");
            this.ExportSelectedToMsWordButton.Name = "ExportSelectedToMsWordButton";
            this.ExportSelectedToMsWordButton.UseVisualStyleBackColor = true;
            this.ExportSelectedToMsWordButton.Click += new System.EventHandler(this.ExportSelectedToMsWordButton_Click);
            // 
            // ExportAllToMsWordButton
            // 
            resources.ApplyResources(this.ExportAllToMsWordButton, "ExportAllToMsWordButton");
            this.ExportAllToMsWordButton.Name = "ExportAllToMsWordButton";
            this.ExportAllToMsWordButton.UseVisualStyleBackColor = true;
            this.ExportAllToMsWordButton.Click += new System.EventHandler(this.ExportAllToMsWordButton_Click);
            // 
            // PrintRoundsDataButton
            // 
            resources.ApplyResources(this.PrintRoundsDataButton, "PrintRoundsDataButton");
            this.PrintRoundsDataButton.Name = "PrintRoundsDataButton";
            this.PrintRoundsDataButton.UseVisualStyleBackColor = true;
            this.PrintRoundsDataButton.Click += new System.EventHandler(this.PrintRoundsDataButton_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.m_label_Report_Rock_Support);
            this.groupBox1.Controls.Add(this.m_label_Q_values);
            this.groupBox1.Controls.Add(this.m_label_Discontinunity_data);
            this.groupBox1.Controls.Add(this.m_label_Write_blast_data_to_MS_Excel);
            this.groupBox1.Controls.Add(this.m_label_Export_to_MS_Word);
            this.groupBox1.Controls.Add(this.m_label_Export_selected_to_MSWord);
            this.groupBox1.Controls.Add(this.m_button_Bergsikring);
            this.groupBox1.Controls.Add(this.PrintQvaluessDataButton);
            this.groupBox1.Controls.Add(this.PrintDiscontinunityDataButton);
            this.groupBox1.Controls.Add(this.ExportSelectedToMsWordButton);
            this.groupBox1.Controls.Add(this.PrintRoundsDataButton);
            this.groupBox1.Controls.Add(this.ExportAllToMsWordButton);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            this.groupBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.groupBox1_Paint);
            // 
            // m_label_Report_Rock_Support
            // 
            resources.ApplyResources(this.m_label_Report_Rock_Support, "m_label_Report_Rock_Support");
            this.m_label_Report_Rock_Support.Name = "m_label_Report_Rock_Support";
            // 
            // m_label_Q_values
            // 
            resources.ApplyResources(this.m_label_Q_values, "m_label_Q_values");
            this.m_label_Q_values.Name = "m_label_Q_values";
            // 
            // m_label_Discontinunity_data
            // 
            resources.ApplyResources(this.m_label_Discontinunity_data, "m_label_Discontinunity_data");
            this.m_label_Discontinunity_data.Name = "m_label_Discontinunity_data";
            // 
            // m_label_Write_blast_data_to_MS_Excel
            // 
            resources.ApplyResources(this.m_label_Write_blast_data_to_MS_Excel, "m_label_Write_blast_data_to_MS_Excel");
            this.m_label_Write_blast_data_to_MS_Excel.Name = "m_label_Write_blast_data_to_MS_Excel";
            // 
            // m_label_Export_to_MS_Word
            // 
            resources.ApplyResources(this.m_label_Export_to_MS_Word, "m_label_Export_to_MS_Word");
            this.m_label_Export_to_MS_Word.Name = "m_label_Export_to_MS_Word";
            // 
            // m_label_Export_selected_to_MSWord
            // 
            resources.ApplyResources(this.m_label_Export_selected_to_MSWord, "m_label_Export_selected_to_MSWord");
            this.m_label_Export_selected_to_MSWord.Name = "m_label_Export_selected_to_MSWord";
            // 
            // m_button_Bergsikring
            // 
            resources.ApplyResources(this.m_button_Bergsikring, "m_button_Bergsikring");
            this.m_button_Bergsikring.Name = "m_button_Bergsikring";
            this.m_button_Bergsikring.UseVisualStyleBackColor = true;
            this.m_button_Bergsikring.Click += new System.EventHandler(this.m_button_Bergsikring_Click);
            // 
            // PrintQvaluessDataButton
            // 
            resources.ApplyResources(this.PrintQvaluessDataButton, "PrintQvaluessDataButton");
            this.PrintQvaluessDataButton.Name = "PrintQvaluessDataButton";
            this.PrintQvaluessDataButton.UseVisualStyleBackColor = true;
            this.PrintQvaluessDataButton.Click += new System.EventHandler(this.PrintQvaluessDataButton_Click);
            // 
            // PrintDiscontinunityDataButton
            // 
            resources.ApplyResources(this.PrintDiscontinunityDataButton, "PrintDiscontinunityDataButton");
            this.PrintDiscontinunityDataButton.Name = "PrintDiscontinunityDataButton";
            this.PrintDiscontinunityDataButton.UseVisualStyleBackColor = true;
            this.PrintDiscontinunityDataButton.Click += new System.EventHandler(this.PrintDiscontinunityDataButton_Click);
            // 
            // m_DefineTubeFaceButton
            // 
            resources.ApplyResources(this.m_DefineTubeFaceButton, "m_DefineTubeFaceButton");
            this.m_DefineTubeFaceButton.Name = "m_DefineTubeFaceButton";
            this.m_DefineTubeFaceButton.UseVisualStyleBackColor = true;
            this.m_DefineTubeFaceButton.Click += new System.EventHandler(this.m_DefineTubeFaceButton_Click);
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.m_Label_Set_Backup_Directory);
            this.groupBox2.Controls.Add(this.m_BackupLocationButton);
            this.groupBox2.Controls.Add(this.m_Label_Export_Entire_Project);
            this.groupBox2.Controls.Add(this.m_ExportEntireProjectButton);
            this.groupBox2.Controls.Add(this.m_Label_Configure_tube_with_face);
            this.groupBox2.Controls.Add(this.m_DefineTubeFaceButton);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // m_Label_Set_Backup_Directory
            // 
            resources.ApplyResources(this.m_Label_Set_Backup_Directory, "m_Label_Set_Backup_Directory");
            this.m_Label_Set_Backup_Directory.Name = "m_Label_Set_Backup_Directory";
            // 
            // m_BackupLocationButton
            // 
            resources.ApplyResources(this.m_BackupLocationButton, "m_BackupLocationButton");
            this.m_BackupLocationButton.Name = "m_BackupLocationButton";
            this.m_BackupLocationButton.UseVisualStyleBackColor = true;
            this.m_BackupLocationButton.Click += new System.EventHandler(this.m_BackupLocationButton_Click);
            // 
            // m_Label_Export_Entire_Project
            // 
            resources.ApplyResources(this.m_Label_Export_Entire_Project, "m_Label_Export_Entire_Project");
            this.m_Label_Export_Entire_Project.Name = "m_Label_Export_Entire_Project";
            // 
            // m_ExportEntireProjectButton
            // 
            resources.ApplyResources(this.m_ExportEntireProjectButton, "m_ExportEntireProjectButton");
            this.m_ExportEntireProjectButton.Name = "m_ExportEntireProjectButton";
            this.m_ExportEntireProjectButton.UseVisualStyleBackColor = true;
            this.m_ExportEntireProjectButton.Click += new System.EventHandler(this.m_ExportEntireProjectButton_Click);
            // 
            // m_Label_Configure_tube_with_face
            // 
            resources.ApplyResources(this.m_Label_Configure_tube_with_face, "m_Label_Configure_tube_with_face");
            this.m_Label_Configure_tube_with_face.Name = "m_Label_Configure_tube_with_face";
            // 
            // ShiftLogReportControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "ShiftLogReportControl";
            this.Load += new System.EventHandler(this.ShiftLogReportControl_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button ExportSelectedToMsWordButton;
        private System.Windows.Forms.Button ExportAllToMsWordButton;
        private System.Windows.Forms.Button PrintRoundsDataButton;
        /// <summary>
        /// Besides holding the report buttons, this group box shows Word export progress through
        /// its Paint handler.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button m_DefineTubeFaceButton;
        /// <summary>
        /// Hidden, together with the buttons it holds, outside application mode 36.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// Tooltip texts are assigned in the Load handler from resource strings.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button PrintQvaluessDataButton;
        private System.Windows.Forms.Button PrintDiscontinunityDataButton;
        /// <summary>
        /// Runs the external rock-support report through MyCurrentExternalReport.
        /// </summary>
        private System.Windows.Forms.Button m_button_Bergsikring;
        private System.Windows.Forms.Label m_label_Export_selected_to_MSWord;
        private System.Windows.Forms.Label m_label_Report_Rock_Support;
        private System.Windows.Forms.Label m_label_Q_values;
        private System.Windows.Forms.Label m_label_Discontinunity_data;
        private System.Windows.Forms.Label m_label_Write_blast_data_to_MS_Excel;
        private System.Windows.Forms.Label m_label_Export_to_MS_Word;
        private System.Windows.Forms.Label m_Label_Configure_tube_with_face;
        private System.Windows.Forms.Label m_Label_Export_Entire_Project;
        private System.Windows.Forms.Button m_ExportEntireProjectButton;
        private System.Windows.Forms.Button m_BackupLocationButton;
        private System.Windows.Forms.Label m_Label_Set_Backup_Directory;
    }
}

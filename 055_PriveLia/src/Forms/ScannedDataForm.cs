/*
 * Lets the user edit one scanned-data element on a road reference line. It collects input point
 * files, each paired with a format script, reads and converts them into a 3D point cloud, and
 * triangulates that cloud into a TIN saved to a result file. It then checks the element's chainage
 * range against the points and against the reference line. Two ScannedData objects are shared
 * across the methods: a working copy on CopyRefLine that the UI handlers write into, and an
 * original on OriginalRefLine that ApplyElementChanges and UpdateElement change. CreateNewElement
 * or EditElement must run first; each calls init, which loads the working copy into the controls
 * through SetValuesFromDataToUI, and GetValuesFromUiToData copies the controls back before
 * triangulating or applying. The InputDataChanged flag marks the last triangulation as stale
 * whenever files, scripts, triangle length, offset or result file change.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using PriveLiaClassLibrary.Interfaces;
using PriveLiaClassLibrary.Controls;
using PriveLiaClassLibrary.Forms;

using System.Collections.ObjectModel;
using System.Threading;
using Novapoint.Environment.Wrapper;

using PriveLiaClassLibrary.PointCloudImport;
using structure;

namespace PriveLia.Forms {
    using FileScriptPair = structure.FileScriptPair;


    /// <summary>
    /// Dialog for one scanned-data element. CopyRefLine, OriginalRefLine, GeometricElement,
    /// DialogState, NewElement, MySectionCtrl and m_bInitializing are not declared here, so they
    /// are inherited through CGeometricElementBaseForm, and this class reads and sets them.
    /// </summary>
    public class ScannedDataForm : CGeometricElementBaseForm {
        /// <summary>
        /// Extension without its dot. It is used both in the file dialog filter and when proposing
        /// a result file name next to the first input file.
        /// </summary>
        private const string RESULT_FILE_EXTENSION = "d3d";
        private const int BUTTON_OFFSET = 8;
        private const int BUTTON_SPACING = 8;

        /// <summary>
        /// Sets the thread's UI culture from the environment before InitializeComponent, so the
        /// ApplyResources lookups use that culture. An empty name keeps the current culture, and a
        /// name that CultureInfo rejects is ignored.
        /// </summary>
        public ScannedDataForm() {
            string sCultName = NpEnviro.GetUICultureName();
            if (sCultName != "") {
                try {
                    Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(sCultName);
                } catch (Exception) {

                }
            }
            InitializeComponent();
            m_btnHelp.Click += new EventHandler(m_btnHelp_Click);
            
            // Hides the debug button, the open-result button and the section group, and disables
            // the name and ID boxes. The ID therefore comes from FindSuggestedScannerID or the
            // stored data, and the name from the first input file or the stored data.
            m_DebugButton.Visible = false;
            m_Textbox_Name.Enabled = false;
            m_ScannerIDTextBox.Enabled = false;
            m_grpboxSection.Visible = false;
            m_button_openResultFile.Visible = false;

            MySectionCtrl.FromChainage = Convert.ToDouble(MySectionCtrl.m_txtFromChainage.Text);
            MySectionCtrl.ToChainage = Convert.ToDouble(MySectionCtrl.m_txtToChainage.Text);

            // Each change in the file control reaches the working copy through
            // InputFileAndScriptsChanged.
            m_FileControl = new MultiplePointFilesControl();
            m_FileControl.Changed += new EventHandler(InputFileAndScriptsChanged);
            m_FileControl.MissingFileColor = MissingFileColor;

            m_ScannedDataDrawingProperties.Changed += new EventHandler(ScannedDataDrawingPropertiesChanged);
            
            // Puts the four bottom buttons after the designer's controls in tab order.
            m_btnOK.TabIndex = 18;
            m_btnApply.TabIndex = 19;
            m_btnClose.TabIndex = 20;
            m_btnHelp.TabIndex = 21;
            
            SetupTooltip();

            // No working copy exists yet, so this leaves the triangulate button disabled. Clearing
            // InputDataChanged afterwards keeps construction from counting as an edit.
            UpdateEnableTriangulation();
            InputDataChanged = false;
        }

        /// <summary>
        /// Opens the environment's wiki help at this dialog's topic.
        /// </summary>
        private void m_btnHelp_Click(object sender, EventArgs e) {
            NpEnviro.WikiHelp(150140);
        }
        
        /// <summary>
        /// Runs the relative-filename test on the structure given to CreateNewElement or
        /// EditElement, if there is one; the button is hidden in the constructor.
        /// </summary>
        private void m_DebugButton_Click(object sender, EventArgs e) {
            if (m_DebugStructure != null) {
                m_DebugStructure.Test_RelativeFilenames();
            }
        }

        /// <summary>
        /// Saves the working copy's input data to filename through ScannedData.SaveInputData.
        /// </summary>
        private void SaveScannedDataSimpleForm(ScannedData data, string filename) {
            MyCopyScannedData.SaveInputData(filename);
        }

        /// <summary>
        /// Replaces whatever the panel holds with control and resizes the form to fit it. A null
        /// control just empties the panel and leaves the size unchanged.
        /// </summary>
        private void SetActiveSubControl(UserControl control) {
            m_panelLoad.SuspendLayout();
            m_panelLoad.Controls.Clear();
            if (control != null) {
                m_panelLoad.Controls.Add(control);
                int panelHeight = m_panelLoad.Height;
                int orgHeight = this.Height;
                int dlgFrameHeight = orgHeight - panelHeight;
                // The frame height is the form height minus the panel height, so the panel ends up
                // exactly as tall as the control. For example, a 300-pixel form with a 66-pixel
                // panel has a 234-pixel frame, and a 120-pixel control then gives a 354-pixel
                // form.
                this.Size = new Size(this.Width, dlgFrameHeight + control.Height);
                // Docking after the resize makes the control follow the panel from then on;
                // ResumeLayout(true) then lays everything out once.
                control.Dock = DockStyle.Fill;
            }
            m_panelLoad.ResumeLayout(true);
        }

        private void SetupTooltip() {
            m_Tooltip.SetToolTip(m_button_openResultFile, Properties.Resources.TooltipScannerDataOpenResultFile);
            m_Tooltip.SetToolTip(m_button_newResultFile, Properties.Resources.TooltipScannerDataNewResultFile);
        }

        /// <summary>
        /// Points the element at an existing result file chosen by the user and rechecks the
        /// chainage range against the working copy's points.
        /// </summary>
        private void m_button_openResultFile_Click(object sender, EventArgs e) {
            using (OpenFileDialog openFileDialog = CreateOpenT3DFileDialog("Open result file"))
                if (openFileDialog.ShowDialog() == DialogResult.OK) {
                    // CheckFileExists is the dialog's own option, true by default for
                    // OpenFileDialog, so after OK this branch runs. The dialog has already refused
                    // names of files that do not exist.
                    if (openFileDialog.CheckFileExists) {
                        string selectedFilename = openFileDialog.FileName;

                        ScannerDataResultFile = selectedFilename;
                        MyCopyScannedData.ResultFileName = selectedFilename;
                        // Proposes a scanner name only when the name box is empty.
                        // AutoUpdateChainageCalculation may ask the user a question and may change
                        // the chainage boxes.
                        SetDefaultScannerNameIfNoneExist(selectedFilename);
                        AutoUpdateChainageCalculation(MyCopyScannedData);
                        TriangulationResultText = string.Format("Number of Triangles: {0}", MyCopyScannedData.NumTriangles);
                        // Marks the dialog changed and the triangulation stale, so the next
                        // GetValuesFromUiToData clears TriangulationPerformed.
                        SetChangesOccured();
                        InputDataChanged = true;
                        TriangulationResultText = "No Triangles";
                    }
                }
        }

        /// <summary>
        /// Lets the user pick a new result file name, starting from the working copy's current name
        /// when it has one. Cancelling changes nothing.
        /// </summary>
        private void m_button_newResultFile_Click(object sender, EventArgs e) {
            string tinFilename = MyCopyScannedData.ResultFileName;
            using (SaveFileDialog saveFileDialog = CreateNewT3DFileDialog("New result file")) {
                if (!string.IsNullOrEmpty(tinFilename))
                    saveFileDialog.FileName = tinFilename;

                if (saveFileDialog.ShowDialog() != DialogResult.OK)
                    return;

                string filename = saveFileDialog.FileName;

                // A new file usually does not exist yet. The flag keeps the ScannerDataResultFile
                // setter from colouring the box as missing, and finally clears the flag even if
                // the setter throws.
                m_MakeTextFieldWhiteNoMatterWhat = true;
                try {
                    ScannerDataResultFile = filename;
                } finally {
                    m_MakeTextFieldWhiteNoMatterWhat = false;
                }
                MyCopyScannedData.ResultFileName = filename;
                SetDefaultScannerNameIfNoneExist(filename);
                SetChangesOccured();

                // Changing the result file makes any earlier triangulation stale and clears the
                // shown triangle count.
                InputDataChanged = true;
                TriangulationResultText = "No Triangles";
            }
        }

        /// <summary>
        /// Proposes a scanner name by stripping the extension from the file name; for example,
        /// C:\data\scan1.xyz gives scan1. The name is applied only when the name box is empty and
        /// the stripped name is not empty.
        /// </summary>
        private void SetDefaultScannerNameIfNoneExist(string filename) {
            try {
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(filename);
                string scannerName = fileInfo.Name;
                string extension = fileInfo.Extension;
                scannerName = scannerName.Replace(extension, "");
                if (ScannerName.Length == 0 && scannerName.Length > 0)
                    ScannerName = scannerName;
            } catch (Exception) {
                ScannerName = "<Default>";
            }
        }

        /// <summary>
        /// Proposes a result file in the input file's folder, with the input's base name and the
        /// result extension; for example, C:\data\scan1.xyz gives C:\data\scan1.d3d. It is applied
        /// only when the result box is empty.
        /// </summary>
        private void SetDefaultResultfileNameIfNoneExist(string filename) {
            try {
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(filename);
                string scannerName = fileInfo.Name;
                string dirName = fileInfo.DirectoryName;
                string extension = fileInfo.Extension;
                scannerName = scannerName.Replace(extension, "");
                if (ScannerDataResultFile.Length == 0 && scannerName.Length > 0) {
                    ScannerDataResultFile = string.Format("{0}\\{1}.{2}", dirName, scannerName, RESULT_FILE_EXTENSION);
                }
            } catch (Exception) {
                ScannerName = "<Default>";
            }
        }

        /// <summary>
        /// Copies the name into the working copy and into the section control's name box, and makes
        /// the section interval visible. The ScannerName setter also triggers this, so loading data
        /// runs it as well.
        /// </summary>
        private void m_Textbox_Name_TextChanged(object sender, EventArgs e) {
            MySectionCtrl.IntervalVisible = true;
            MyCopyScannedData.ScannerName = ScannerName;
            UpdateSectionControlText();
            SetChangesOccured();
        }

        /// <summary>
        /// Keeps the ID box digits-only by dropping the last character of any text that fails the
        /// pattern. Writing the trimmed text raises this handler again, so pasting 1a2 becomes 1a
        /// and then 1, and only 1 is stored. Empty text is left alone, and the working copy keeps
        /// its previous ID.
        /// </summary>
        private void m_ScannerIDTextbox_TextChanged(object sender, EventArgs e) {
            string text = m_ScannerIDTextBox.Text;
            if (!string.IsNullOrEmpty(text)) {
                System.Text.RegularExpressions.Match match;
                match = System.Text.RegularExpressions.Regex.Match(text, @"^[0-9]+$");
                // With the anchored pattern a successful match covers the whole text, so this test
                // is true exactly for one or more digits.
                if (0 < (match.Length) && match.Length == (text.Length)) {
                    MyCopyScannedData.ScannerID = ScannerID;
                    UpdateSectionControlText();
                    SetChangesOccured();
                } else {
                    m_ScannerIDTextBox.Text = text.Substring(0, (text.Length - 1));
                    m_ScannerIDTextBox.SelectionStart = m_ScannerIDTextBox.Text.Length;
                }
            }
        }

        private void InputFileAndScriptsChanged(object sender, EventArgs e) {
            // This event is fired when user changes either
            // a) Filename for an input file
            // b) the script selected for an input file
            MyCopyScannedData.ClearInputFiles();
            // Rebuilds the working copy's input list from scratch out of the control's map, so
            // removals in the control carry over; null entries are skipped.
            FileScriptPairCollection colFS = m_FileControl.FilenameScriptMap;
            foreach (FileScriptPair fpair in colFS) {
                if (fpair != null)
                    MyCopyScannedData.AddInputFile(fpair);
            }
            if (colFS.Count > 0) {
                // Propose a Scan Name and Result file name as soon as there exist an input file
                FileScriptPair firstPair = colFS[0];
                string filename = firstPair.FileName;
                SetDefaultScannerNameIfNoneExist(filename);
                SetDefaultResultfileNameIfNoneExist(filename);
                // The proposed result file is copied into the working copy right away, because
                // GetValuesFromUiToData runs only when triangulating or applying.
                MyCopyScannedData.ResultFileName = ScannerDataResultFile;
            }
            // The triangulate button depends on every listed file existing. Any change of files or
            // scripts makes the last triangulation stale.
            UpdateEnableTriangulation();
            SetChangesOccured();
            InputDataChanged = true;
            TriangulationResultText = "No Triangles";
        }

        /// <summary>
        /// Drawing property changes mark the dialog changed but do not make the triangulation
        /// stale.
        /// </summary>
        private void ScannedDataDrawingPropertiesChanged(object sender, EventArgs e) {
            SetChangesOccured();
        }

        /// <summary>
        /// The caller owns and disposes the dialog. FilterIndex is 1-based, so the result-file
        /// filter is preselected, and RestoreDirectory puts back the working directory after the
        /// dialog closes.
        /// </summary>
        private static OpenFileDialog CreateOpenT3DFileDialog(string title) {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = CreateFileDialogFilter();
            fileDialog.FilterIndex = 1;
            fileDialog.RestoreDirectory = true;
            fileDialog.Title = title;
            return fileDialog;
        }

        /// <summary>
        /// Uses the same settings as the open dialog, for choosing a result file name that may not
        /// exist yet.
        /// </summary>
        private static SaveFileDialog CreateNewT3DFileDialog(string title) {
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.Filter = CreateFileDialogFilter();
            fileDialog.FilterIndex = 1;
            fileDialog.RestoreDirectory = true;
            fileDialog.Title = title;
            return fileDialog;
        }

        /// <summary>
        /// Builds a two-entry filter. With the d3d extension it reads Triangulated 3D files
        /// (*.d3d)|*.d3d|All files (*.*)|*.*.
        /// </summary>
        private static string CreateFileDialogFilter() {
            string extension = RESULT_FILE_EXTENSION;
            string filter = string.Format("Triangulated 3D files (*.{0})|*.{0}|", extension);
            filter = filter + "All files (*.*)|*.*";
            return filter;
        }

        /// <summary>
        /// Copies the active flag into the working copy; this does not affect the triangulation
        /// state.
        /// </summary>
        private void m_Checkbox_ActiveDataSet_CheckedChanged(object sender, EventArgs e) {
            MyCopyScannedData.IsActive = IsActiveScannerSet;
            UpdateSectionControlText();
            SetChangesOccured();
        }

        /// <summary>
        /// The section control shows the working copy's name, so callers set that name before
        /// calling this.
        /// </summary>
        private void UpdateSectionControlText() {
            this.MySectionCtrl.m_txtName.Text = MyCopyScannedData.ScannerName;
        }

        public double ScannerDataMaxAllowedTriangleLength {
            get { return Math.Round(ToDouble(m_MaxAllowedTriangleLengthTextbox.Text), 3, MidpointRounding.ToEven); }
            set { m_MaxAllowedTriangleLengthTextbox.Text = string.Format("{0:0.000}", value); }
        }

        /// <summary>
        /// Uses the same parsing and formatting as the maximum triangle length.
        /// </summary>
        public double VerticalRoadReferenceOffset {
            get { return Math.Round(ToDouble(m_VerticalRoadReferenceOffset.Text), 3, MidpointRounding.ToEven); }
            set { m_VerticalRoadReferenceOffset.Text = string.Format("{0:0.000}", value); }
        }

        /// <summary>
        /// Setting writes the text box and the section control. Writing the box also raises
        /// m_FromChainageTextbox_TextChanged, which sets the section control again from the rounded
        /// text and marks the dialog changed.
        /// </summary>
        internal double ScannerDataFromChainage {
            get { return Math.Round(ToDouble(m_FromChainageTextbox.Text), 3, MidpointRounding.ToEven); }
            set {
                m_FromChainageTextbox.Text = string.Format("{0:0.000}", value);
                MySectionCtrl.FromChainage = Math.Round(value, 3, MidpointRounding.ToEven);
            }
        }
       
        /// <summary>
        /// Mirrors ScannerDataFromChainage for the end of the range.
        /// </summary>
        internal double ScannerDataToChainage {
            get { return Math.Round(ToDouble(m_ToChainageTextbox.Text), 3, MidpointRounding.ToEven); }
            set {
                m_ToChainageTextbox.Text = string.Format("{0:0.000}", value);
                MySectionCtrl.ToChainage = Math.Round(value, 3, MidpointRounding.ToEven);
            }
        }
        /// <summary>
        /// Reconciles the chainage boxes first with the range the points cover, then with the
        /// reference line's range. A box that reads 0, as after init empties them for a new
        /// element, takes the found value silently. A box that differs by more than 0.005 is
        /// offered in one combined Yes/No question, and Yes replaces every offered value. Example:
        /// user 100.000 and found 100.012 differ by 0.012, so the found value is offered; found
        /// 100.003 is within tolerance and the user value is kept.
        /// </summary>
        private void AutoUpdateChainageCalculation(ScannedData scannerData) {
            if (scannerData == null)
                return;

            double foundFromChainage = scannerData.FindFromChainageOfPoints();
            double foundToChainage = scannerData.FindToChainageOfPoints();

            double userFromChainage = ScannerDataFromChainage;
            double userToChainage = ScannerDataToChainage;
            double errFromChainage = Math.Abs(foundFromChainage - userFromChainage);
            double errToChainage = Math.Abs(foundToChainage - userToChainage);

            bool updateFrom = false;
            bool updateTo = false;
            bool suggestFrom = false;
            bool suggestTo = false;
            // The question text grows as differences are found, and it is shown only if at least
            // one value is offered.
            string question = Properties.Resources.strYourChainageValuesDifferFromTheOnesFound;
            if (userFromChainage == 0)
                updateFrom = true;
            else if (errFromChainage > 0.005) {
                // probably an error in the value
                question += string.Format(Properties.Resources.strFoundFromChainage, foundFromChainage, userFromChainage);
                suggestFrom = true;
            }

            if (userToChainage == 0)
                updateTo = true;
            else if (errToChainage > 0.005) {
                // probably an error in the value
                question += string.Format(Properties.Resources.strFoundToChainage, foundToChainage, userToChainage);
                suggestTo = true;
            }
            question += Properties.Resources.strDoYouWantToChangeToTheSuggestedChainage;

            if (suggestFrom || suggestTo) {
                if (MessageBox.Show(question, Properties.Resources.strChainage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                    if (suggestFrom)
                        updateFrom = true;
                    if (suggestTo)
                        updateTo = true;
                }

            }

            if (updateFrom)
                ScannerDataFromChainage = foundFromChainage;
            if (updateTo)
                ScannerDataToChainage = foundToChainage;

            // Second pass: whatever the values are now, a start before the reference line's start
            // or an end after its end is clamped to that bound, and the user is told. For example,
            // a start of 95 on a line starting at 100 becomes 100.
            double refFromChainage = CopyRefLine.GetFromChainage();
            double refToChainage = CopyRefLine.GetToChainage();
            question = Properties.Resources.strTheChainageValuesAreLocatedOutsideTheValidChainage;
            bool validate = false;
            if (ScannerDataFromChainage < refFromChainage) {
                question += string.Format(Properties.Resources.strFromChainageValueIsReset, ScannerDataFromChainage, refFromChainage);
                validate = true;
                ScannerDataFromChainage = refFromChainage;
            }
            if (ScannerDataToChainage > refToChainage) {
                question += string.Format(Properties.Resources.strToChainageValueIsReset, ScannerDataToChainage, refToChainage);
                validate = true;
                ScannerDataToChainage = refToChainage;
            }
            // The clamping has already happened; this message only informs.
            if (validate)
                MessageBox.Show(question, Properties.Resources.strChainage, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// Refresh repaints the box at once. Triangulation runs on the UI thread, so without it
        /// "Triangulating..." would not appear until the run had finished.
        /// </summary>
        private string TriangulationResultText {
            get { return m_Textbox_Result.Text; }
            set {
                m_Textbox_Result.Text = value;
                m_Textbox_Result.Refresh();
            }
        }

        /// <summary>
        /// Clears the shown triangle count; SetValuesFromDataToUI also calls this before setting
        /// the result file.
        /// </summary>
        public void ResetResultField() {
            TriangulationResultText = "";
        }

        /// <summary>
        /// Checks that every input file exists and names a script FormatManager can find, then that
        /// a result file is set. The first failure is written to the result box and returns false.
        /// A list with no input files passes the loop, so only the result file check applies.
        /// </summary>
        private bool ValidateInputDataForTriangulation(ScannedData data) {
            Collection<FileScriptPair> files = data.GetAllInputFiles();
            foreach (FileScriptPair fpair in files) {
                if (!System.IO.File.Exists(fpair.FileName)) {
                    TriangulationResultText = "The input scanner data file is not valid: " + fpair.FileName;
                    return false;
                }
                FormatScript script = FormatManager.FindScriptByName(fpair.ScriptName);
                if (script == null) {
                    TriangulationResultText = string.Format("No script file named {0} was found.", fpair.ScriptName);
                    return false;
                }
            }

            if (data.ResultFileName.Length == 0) {
                TriangulationResultText = "You must select a result file before the triangulation can start";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Filters the typed text through ValidateAndReportIsNumber. Accepted text updates the
        /// section control. Corrected text is written back, which raises this handler again with
        /// the shorter text. Either way the dialog is marked changed.
        /// </summary>
        private void m_FromChainageTextbox_TextChanged(object sender, EventArgs e) {
            string chainage = m_FromChainageTextbox.Text;
            string correctedChainage = ValidateAndReportIsNumber(chainage, "From Chainage");
            if ((string.Compare(chainage, correctedChainage) == 0)) {
                // Chainage OK
                MySectionCtrl.FromChainage = ScannerDataFromChainage;
                SetChangesOccured();
            } else {
                // Chainage NOT OK
                m_FromChainageTextbox.Text = correctedChainage;
                m_FromChainageTextbox.SelectionStart = m_FromChainageTextbox.Text.Length;
                SetChangesOccured();
            }
        }

        /// <summary>
        /// Handles the end chainage the same way as the from-chainage box.
        /// </summary>
        private void m_ToChainageTextbox_TextChanged(object sender, EventArgs e) {
            string chainage = m_ToChainageTextbox.Text;
            string correctedChainage = ValidateAndReportIsNumber(chainage, "To Chainage");
            if ((string.Compare(chainage, correctedChainage) == 0)) {
                // Chainage OK
                MySectionCtrl.ToChainage = ScannerDataToChainage;
                SetChangesOccured();
            } else {
                // Chainage NOT OK
                m_ToChainageTextbox.Text = correctedChainage;
                m_ToChainageTextbox.SelectionStart = m_ToChainageTextbox.Text.Length;
                SetChangesOccured();
            }
        }
        
        /// <summary>
        /// Works like the chainage boxes, but any edit, accepted or corrected, also makes the last
        /// triangulation stale and resets the shown result.
        /// </summary>
        private void m_MaxAllowedTriangleLengthTextbox_TextChanged(object sender, EventArgs e) {
            string scannerData = m_MaxAllowedTriangleLengthTextbox.Text;
            string correctedData = ValidateAndReportIsNumber(scannerData, "Max Allowed Triangle Length");
            if ((string.Compare(scannerData, correctedData) == 0)) {
                // Number OK
                SetChangesOccured();
                InputDataChanged = true;
                TriangulationResultText = "No Triangles";
            } else {
                // Number NOT OK
                m_MaxAllowedTriangleLengthTextbox.Text = correctedData;
                m_MaxAllowedTriangleLengthTextbox.SelectionStart = m_MaxAllowedTriangleLengthTextbox.Text.Length;
                SetChangesOccured();
                InputDataChanged = true;
                TriangulationResultText = "No Triangles";
            }
        }
        
        /// <summary>
        /// Handled like the maximum triangle length: the offset is a triangulation input, so edits
        /// make the last result stale.
        /// </summary>
        private void m_VerticalRoadReferenceOffset_TextChanged(object sender, EventArgs e) {
            string scannerData = m_VerticalRoadReferenceOffset.Text;
            string correctedData = ValidateAndReportIsNumber(scannerData, "Vertical Road Reference Offset");
            if ((string.Compare(scannerData, correctedData) == 0)) {
                // Number OK
                SetChangesOccured();
                InputDataChanged = true;
                TriangulationResultText = "No Triangles";
            } else {
                // Number NOT OK
                m_VerticalRoadReferenceOffset.Text = correctedData;
                m_VerticalRoadReferenceOffset.SelectionStart = m_VerticalRoadReferenceOffset.Text.Length;
                SetChangesOccured();
                InputDataChanged = true;
                TriangulationResultText = "No Triangles";
            }
        }

        /// <summary>
        /// Returns null or empty text unchanged, and anything else as EnsureIsNumber leaves it.
        /// Callers detect a correction by comparing the return value with their input.
        /// </summary>
        private string ValidateAndReportIsNumber(string text, string caption) {
            string result = text;
            if (!string.IsNullOrEmpty(text)) {
                result = EnsureIsNumber(text);
                if ((string.Compare(text, result) != 0)) {
                    return result;
                }
            }
            return result;
        }

        private string EnsureIsNumber(string text) {
            string result = text;

            string pattern = @"^[-+]?([0-9]*[\.\,]?[0-9]*)|[0-9]+$";

            System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(text, pattern);
            if (match.Length <= 0 || match.Length != text.Length) {
                result = text.Substring(0, Math.Max(match.Length - 1, 0));
            }
            return result;
        }

        /// <summary>
        /// Parses with the current culture. If that fails, the other of '.' and ',' is turned into
        /// the culture's decimal separator, CFormManager.RemoveThousandsSeparator is applied, and
        /// parsing is retried. Text the first attempt accepts is returned as parsed, with no swap.
        /// Double.TryParse sets its out value to 0 on failure, so empty or unparsable text yields 0
        /// rather than NaN.
        /// </summary>
        private double ToDouble(string input) {
            double value=Double.NaN;
            if (!Double.TryParse(input, out value)) {
                char currentDecimalSeparator = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0];
                char wrongDecimalSeparator = '.';
                if (currentDecimalSeparator == '.')
                    wrongDecimalSeparator = ',';
                input = input.Replace(wrongDecimalSeparator, currentDecimalSeparator);
                input = CFormManager.RemoveThousandsSeparator(input);
                Double.TryParse(input, out value);
            }
            return value;
        }

        /// <summary>
        /// Runs the whole triangulation under a wait cursor on the UI thread. It checks the result
        /// folder, copies the controls into the working copy and validates the inputs. It then
        /// builds the point cloud, stores it, creates the TIN and rechecks the chainages.
        /// </summary>
        private void m_button_doTriangulate_Click(object sender, EventArgs e) {
            // Check if directory exists, because TIN is saved as last step
            string outputDir = System.IO.Path.GetDirectoryName(ScannerDataResultFile);
            // A result path with no folder part gives an empty directory name, which
            // Directory.Exists rejects, so a bare file name also stops here.
            if (!System.IO.Directory.Exists(outputDir)) {
                MessageBox.Show("Please specify a valid directory path for the result file.", "Cannot triangulate", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            
            Cursor cOldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // Copying the controls first also consumes InputDataChanged. If inputs changed,
            // TriangulationPerformed stays cleared until a successful CreateTIN sets it again.
            GetValuesFromUiToData(MyCopyScannedData);
            ScannedData scannerData = MyCopyScannedData;
            if (scannerData == null)
                return;
            if (ValidateInputDataForTriangulation(scannerData)) {
                TriangulationResultText = "Triangulating...";
                List<structure.CVector3d> pointCloud = FindPointCloudFromInputFiles(scannerData);
                scannerData.ClearTIN();

                // A negative return is an error code. -10 gets the road-model message, and any
                // other negative value gets the generic triangulation message. Either way the code
                // still goes on to CreateTIN.
                int setScannedPointsRes = scannerData.SetScannedPoints(pointCloud);
                if (setScannedPointsRes < 0) {
                    switch (setScannedPointsRes) {
                        case -10:
                            System.Windows.Forms.MessageBox.Show("Error when processing scanner points.\r\nThere was a problem with the road model. Please try to rebuild the road.\r\n(Error code:" + setScannedPointsRes.ToString() + ")", "Scanner points error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            break;
                        default:
                            System.Windows.Forms.MessageBox.Show("Triangulation error. Possible cause: Frozen items in the terrain model. (Error code:" + setScannedPointsRes.ToString() + ")", "Triangulation error:", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            break;
                    };
                }
                bool triangulated = scannerData.CreateTIN();
                // On success the result file is written back to the box, so the setter registers
                // it again and recomputes its missing-file colour, and the inputs count as
                // triangulated. On failure the stale state stays.
                if (triangulated) {
                    scannerData.TriangulationPerformed = true;
                    TriangulationResultText = string.Format("Number of Triangles: {0}", scannerData.NumTriangles);
                    ScannerDataResultFile = MyCopyScannedData.ResultFileName;
                    InputDataChanged = false;
                } else
                    TriangulationResultText = "Couldn't perform triangulation.";
                
                // The chainage check runs whether or not the TIN was created.
                AutoUpdateChainageCalculation(scannerData);

                SetChangesOccured();
            }
            Cursor.Current = cOldCursor;
        }

        /// <summary>
        /// For each input pair whose script FormatManager can find, this reads the whole file, runs
        /// the script over its content, converts the result to points and appends them in input
        /// order. Pairs without a script are skipped without a message, and null data gives an
        /// empty list.
        /// </summary>
        private List<structure.CVector3d> FindPointCloudFromInputFiles(ScannedData scannerData) {
            List<structure.CVector3d> pointCloud = new List<structure.CVector3d>();
            
            if (scannerData == null)
                return pointCloud;

            Collection<FileScriptPair> files = scannerData.GetAllInputFiles();
            foreach (FileScriptPair fpair in files) {
                FormatScript script = FormatManager.FindScriptByName(fpair.ScriptName);
                if (script != null) {
                    FileReader r = new FileReader();
                    r.Open(fpair.FileName);
                    FileContent initialFileContent = new FileContent(r.Read());
                    FileContent fcontent = script.Execute(initialFileContent);
                    FileContentToPointCloudConverter convert = new FileContentToPointCloudConverter();
                    List<structure.CVector3d> cloud = convert.Convert(fcontent);
                    if (cloud.Count > 0)
                        pointCloud.AddRange(cloud);
                }
            }
            return pointCloud;
        }
        /// <summary>
        /// Follows the same steps as the triangulate button, with a message box after each stage
        /// reporting line counts and the triangulation outcome. It does not check the result folder
        /// and does not inspect the SetScannedPoints return value.
        /// </summary>
        private void PerformTriangulationDebug() {
            string dbgInfoString = "";
            Cursor cOldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            GetValuesFromUiToData(MyCopyScannedData);
            ScannedData scannerData = MyCopyScannedData;
            if (scannerData == null)
                return;
            if (ValidateInputDataForTriangulation(scannerData)) {
                TriangulationResultText = "Triangulating...";
                MessageBox.Show("Starting Triangulation");
                Collection<FileScriptPair> files = scannerData.GetAllInputFiles();
                List<structure.CVector3d> pointCloud = new List<structure.CVector3d>();
                foreach (FileScriptPair fpair in files) {
                    FormatScript script = FormatManager.FindScriptByName(fpair.ScriptName);
                    if (script != null) {
                        dbgInfoString = string.Format("Trying to read file: {0}",fpair.FileName); 
                        MessageBox.Show(dbgInfoString);
                        FileReader r = new FileReader();
                        r.Open(fpair.FileName);
                        FileContent initialFileContent = new FileContent(r.Read());

                        dbgInfoString = string.Format("Content Read. Num Lines: {0}",initialFileContent.Count); 
                        MessageBox.Show(dbgInfoString);
                        
                        FileContent fcontent = script.Execute(initialFileContent);
                        dbgInfoString = string.Format("Content Parsed with script. Num Lines: {0}", fcontent.Count);
                        MessageBox.Show(dbgInfoString);
                        
                        FileContentToPointCloudConverter convert = new FileContentToPointCloudConverter();
                        List<structure.CVector3d> cloud = convert.Convert(fcontent);
                        dbgInfoString = string.Format("Content Parsed with script. Num Lines: {0}", fcontent.Count);
                        MessageBox.Show(dbgInfoString);
                        if (cloud.Count > 0)
                            pointCloud.AddRange(cloud);
                    }
                }

                scannerData.ClearTIN();
                scannerData.SetScannedPoints(pointCloud);
                
                bool triangulated = scannerData.CreateTIN();
                dbgInfoString = string.Format("Triangulation Performed: {0}", triangulated);
                MessageBox.Show(dbgInfoString);
                if (triangulated) {
                    scannerData.TriangulationPerformed = true;
                    TriangulationResultText = string.Format("Number of Triangles: {0}", scannerData.NumTriangles);
                } else
                    TriangulationResultText = "Couldn't perform triangulation.";
                
                AutoUpdateChainageCalculation(scannerData);

                SetChangesOccured();
            }
            Cursor.Current = cOldCursor;
        }

        /// <summary>
        /// The triangulate button is enabled only when a working copy exists, lists at least one
        /// input file, and every listed file exists on disk. The &amp;= loop checks every file
        /// instead of stopping at the first missing one.
        /// </summary>
        private void UpdateEnableTriangulation() {
            m_button_doTriangulate.Enabled = false;
            if (MyCopyScannedData != null) {
                Collection<FileScriptPair> inputFiles = MyCopyScannedData.GetAllInputFiles();
                if (inputFiles.Count > 0) {
                    bool allFilesExist = true;
                    foreach (FileScriptPair fsp in inputFiles)
                        allFilesExist &= System.IO.File.Exists(fsp.FileName);
                    m_button_doTriangulate.Enabled = allFilesExist;
                }
            }
        }
        /// <summary>
        /// Loads the dialog for the current element. It shows an error and returns false when a
        /// reference line is missing, when an edited element's data cannot be found, or on a
        /// structure exception. For a new element the working copy's defaults are shown and the
        /// chainage boxes emptied, so they read 0 and AutoUpdateChainageCalculation later fills
        /// them from the points.
        /// </summary>
        private bool init() {
            Cursor cOldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            PositionBottomButtons();

            // -1 means this element owns no scanner ID yet, so CheckValidScannerID counts any ID
            // already on the reference line as taken.
            m_RememberLastID = -1;
            try {
                // While this flag is set, SectionCtrlUpdated ignores the section control events
                // raised by loading values into the controls.
                m_bInitializing = true;
                if (CopyRefLine == null || OriginalRefLine == null) {
                    string strError = Properties.Resources.strRefLineCanNotBeNull;
                    MessageBox.Show(this, strError, Properties.Resources.strScannedDialogError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                if (NewElement) {
                    SetValuesFromDataToUI(MyCopyScannedData);
                    m_FromChainageTextbox.Text = "";
                    m_ToChainageTextbox.Text = "";
                } else {
                    // Both copies are found by matching the element's name and description on
                    // their respective reference lines.
                    MyCopyScannedData = GetScannedDataFromRefLine(CopyRefLine, GeometricElement);
                    MyOrginalScannedData = GetScannedDataFromRefLine(OriginalRefLine, GeometricElement);
                    if (MyCopyScannedData == null || MyOrginalScannedData == null) {
                        string strError = Properties.Resources.strScannedDataNotFound;
                        MessageBox.Show(this, strError, Properties.Resources.strScannedDataDialogError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    // The loaded ID belongs to this element, so keeping it is not reported as a
                    // duplicate.
                    m_RememberLastID = MyCopyScannedData.ScannerID;
                    SetValuesFromDataToUI(MyCopyScannedData);
                }
                // The triangle count is shown only when the copy has a valid TIN produced by a
                // triangulation.
                if (MyCopyScannedData.HasValidTIN)
                    if (MyCopyScannedData.TriangulationPerformed)
                        TriangulationResultText = string.Format(Properties.Resources.strNumberOfTriangles_N, MyCopyScannedData.NumTriangles);
                SetStructureElementData();
                m_bInitializing = false;
                UpdateEnableTriangulation();
                
                MySectionCtrl.Invalidate();
                this.Invalidate();
                return true;
            } catch (structure.IStructureExceptionWrapper ex)  {
                ExceptionForm excdlg = new ExceptionForm();
                excdlg.SetException(ex);
                excdlg.ShowDialog();
                return false;
            }
            finally{
                // Restores the cursor on every exit, including the early returns and the exception
                // path.
                Cursor.Current = cOldCursor;
            }
        }
        
        /// <summary>
        /// Spreads the four bottom buttons across the width of the drawing properties control,
        /// left-aligned at its left edge. It centres them vertically in the space below that
        /// control and caps their height to the space. It starts from width / 83, with buttons 20
        /// times that value and gaps equal to it. The loop then adds a pixel to each button while
        /// at least 4 pixels remain, or to each gap when exactly 3 remain. For width 476 the start
        /// is 5, buttons 100, gaps 5 and 61 left; fifteen rounds give buttons of 115 with 1 pixel
        /// spare.
        /// </summary>
        private void PositionBottomButtons() {
            int dlgWidth = m_ScannedDataDrawingProperties.Width;
            int buttonWidth = 20;

            Button[]  buttons = { m_btnOK, m_btnApply, m_btnClose, m_btnHelp };

            int availWidth=dlgWidth;
            int preferredWidth = buttonWidth;
            int widthPerButton=availWidth / (4 * buttonWidth + 3);
            preferredWidth = widthPerButton * buttonWidth;
            int space = widthPerButton;
            while (availWidth-preferredWidth*4-space*3 >= 3){
                if (availWidth-preferredWidth*4-space*3 >= 4)
                    preferredWidth++;
                else
                    space++;
            }


            int availHeight=base.ClientRectangle.Height - m_ScannedDataDrawingProperties.Bottom;
            int height = buttons[0].Height;
            if (height > availHeight)
                height = availHeight;
            int posY=(m_ScannedDataDrawingProperties.Bottom + (availHeight - height)/2);

            for (int i = 0; i < 4; ++i) {
                buttons[i].Left = m_ScannedDataDrawingProperties.Left + (preferredWidth + space) * i;
                buttons[i].Width = preferredWidth;
                buttons[i].Height = height;
                buttons[i].Top = posY;
            }
        }

        /// <summary>
        /// Fills a fresh ScannedData with defaults. The ID is the next free scanner ID on
        /// OriginalRefLine, so that line must already be set. The other defaults are the given
        /// range and line number, a 0.5 point interval, a 1 m maximum triangle length, blue points,
        /// a red section, no result file and no triangulation. Null data is ignored.
        /// </summary>
        private void SetDefaultValues(ScannedData data, double fromChainage, double toChainage, int refLineNo) {
            if (data == null)
                return;
            data.ScannerName = "";
            data.ScannerID = FindSuggestedScannerID();
            data.IsActive = true;
            data.FromChainage = fromChainage;
            data.ToChainage = toChainage;
            data.RefLineNo = refLineNo;
            data.PointIntervalAroundChainage = 0.5;
            data.MaxAllowedTriangleLength = 1;  // In meter
            data.ResultFileName = "";

            data.PointsColor = Color.Blue;
            data.SectionColor = Color.Red;
            data.TriangulationPerformed = false;
        }

        /// <summary>
        /// Pushes every field of data into the controls. Several setters raise the controls' change
        /// handlers, which write values back into the working copy, mark the dialog changed and set
        /// InputDataChanged. That is why the flag is cleared as the very last step.
        /// </summary>
        private void SetValuesFromDataToUI(ScannedData data) {
            ScannerID = data.ScannerID;
            ScannerName = data.ScannerName;
            IsActiveScannerSet = data.IsActive;

            // Rebuilds the file list in place on the control's map, then redraws the control.
            m_FileControl.FilenameScriptMap.Clear();
            Collection<FileScriptPair> fpairs = data.GetAllInputFiles();
            foreach (FileScriptPair fpair in fpairs) {
                m_FileControl.FilenameScriptMap.Add(fpair);
            }
            m_FileControl.UpdateFilesInUI();

            ScannerDataFromChainage = data.FromChainage;
            ScannerDataToChainage = data.ToChainage;
            m_ScannedDataDrawingProperties.ScannerDataPointIntervalAroundChainage = data.PointIntervalAroundChainage;
            ScannerDataMaxAllowedTriangleLength = data.MaxAllowedTriangleLength;
            VerticalRoadReferenceOffset = data.VerticalRoadReferenceOffset;

            // The ScannerDataResultFile setter reads NewElement and the working copy's
            // HasValidTIN, so MyCopyScannedData must already be set when this runs.
            ResetResultField();
            ScannerDataResultFile = data.ResultFileName;

            m_ScannedDataDrawingProperties.PointsColor = data.PointsColor;
            m_ScannedDataDrawingProperties.SectionColor = data.SectionColor;
            InputDataChanged = false;
        }

        /// <summary>
        /// Copies every control value into data; null data is ignored. When InputDataChanged is
        /// set, it clears TriangulationPerformed and consumes the flag, so from then on the data
        /// carries the staleness. ApplyElementChanges calls this before ValidateScannedDataInputs,
        /// which therefore sees it through TriangulationPerformed.
        /// </summary>
        private void GetValuesFromUiToData(ScannedData data) {
            if (data == null)
                return;
            data.ScannerID = ScannerID;
            data.ScannerName = ScannerName;
            data.IsActive = IsActiveScannerSet;
            data.FromChainage = ScannerDataFromChainage;
            data.ToChainage = ScannerDataToChainage;
            data.PointIntervalAroundChainage = m_ScannedDataDrawingProperties.ScannerDataPointIntervalAroundChainage;
            data.MaxAllowedTriangleLength = ScannerDataMaxAllowedTriangleLength;
            data.VerticalRoadReferenceOffset = VerticalRoadReferenceOffset;
            data.ResultFileName = ScannerDataResultFile;

            data.PointsColor = m_ScannedDataDrawingProperties.PointsColor;
            data.SectionColor = m_ScannedDataDrawingProperties.SectionColor;
            
            if (InputDataChanged) {
                data.TriangulationPerformed = false;
                InputDataChanged = false;
            }
        }

        /// <summary>
        /// Asks the reference line for the scanned data at GeometricElement's start chainage. It
        /// returns the first entry whose scanner name and element description both equal
        /// GeometricElement's, or null when none does.
        /// </summary>
        private ScannedData GetScannedDataFromRefLine(RefLine originalRefLine, CManagedStructuredElement cManagedStructuredElement) {
            ArrayList list = new ArrayList();
            originalRefLine.GetScannedData(GeometricElement.FromChainage, list);
            foreach (ScannedData scanner in list) {
                string scandataName = scanner.ScannerName;
                string manageElem1Name = GeometricElement.Name;
                string scanDesc = scanner.ElementDescription;
                string manageElemDesc1 = GeometricElement.ElementDescription;
                if (scandataName == manageElem1Name && scanDesc == manageElemDesc1) {
                    return scanner;
                }
            }
            return null;
        }
        /// <summary>
        /// Asks the original reference line to update the original data from the working copy. On
        /// failure it shows strErrMsg, which is filled through ref, and returns false.
        /// </summary>
        protected bool UpdateElement() {
            string strErrMsg = "";
            if (!OriginalRefLine.UpdateScannedData(MyOrginalScannedData, MyCopyScannedData, ref strErrMsg)) {
                MessageBox.Show(this, strErrMsg, Properties.Resources.strFailedToUpdateScannedData, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            } else {
                // Set to "do not free unmanaged resources" since OriginalRefLine assumes ownership
                MyOrginalScannedData.DoNotFreeUnmanagedResources();
            }
            return true;
        }

        /// <summary>
        /// Accepts only a reference line element. It builds a defaulted working copy on the copy
        /// reference line, a matching GeometricElement and its original twin, then runs init,
        /// returning false when a check or init fails.
        /// </summary>
        public override bool CreateNewElement(CManagedStructuredElement structureElement, structure.Structure structure, string createInfo) {
            m_DebugStructure = structure;
            m_DataManager = (structure.DataManager as structure.DataManager);

            if (!structureElement.ImplementationName.Equals("CBaseRefLine")) {
                return false;
            } else {
                m_bInitializing = true;
                base.CreateNewElement(structureElement, structure, createInfo);
                string roadName = OriginalRefLine.GetPathToRoadGeom();
                double fromChainage = OriginalRefLine.GetFromChainage();
                double toChainage = OriginalRefLine.GetToChainage();
                int copyRefLineNo = CopyRefLine.GetRefLineNo();
                int orgRefLineNo = OriginalRefLine.GetRefLineNo();
                if (CopyRefLine == null)
                    return false;
                MyOrginalScannedData = null;
                // The new copy starts with chainage 0 to 0, which AutoUpdateChainageCalculation
                // treats as unset and replaces with the range of the points.
                MyCopyScannedData = new ScannedData();
                fromChainage = 0;
                toChainage = 0;
                SetDefaultValues(MyCopyScannedData, fromChainage, toChainage, copyRefLineNo);
                NewElement = true;
                
                if (OriginalRefLine == null)
                    return false;

                // The element starts with the copy's name, which SetDefaultValues left empty;
                // ApplyElementChanges later sets it from the scanner name.
                GeometricElement = new CManagedStructuredElement(CopyRefLine,
                                                    MyCopyScannedData.ScannerName,
                                                    "CBaseScannedData",
                                                    fromChainage,
                                                    toChainage,
                                                    structureElement.RefLineNo,
                                                    structureElement.Interval,
                                                    structureElement.ElementFlags,
                                                    structureElement.Description,
                                                    structureElement.ElementDescription,
                                                    0);
                OriginalGeometricElement = new CManagedStructuredElement(GeometricElement);

                // Removes elements of type CBaseScannedData from the copy reference line before
                // the new working copy is added to it.
                CopyRefLine.RemoveAllElementsOfType("CBaseScannedData", false);
                CopyRefLine.AddScannedData(MyCopyScannedData);
                if (!init())
                    return false;
                m_bInitializing = false;
                NewElement = true;
                return true;
            }
        }
        /// <summary>
        /// Commits the dialog in the edit or existing-elements states. It requires a name, copies
        /// the controls into the working copy, syncs the section control and element name, and
        /// checks the scanner ID. It then either adds a clone to the original reference line, on
        /// the first apply of a new element, or updates the existing original. Any exception is
        /// shown with its stack trace and returns false; other states just move to
        /// existingElements.
        /// </summary>
        public override bool ApplyElementChanges() {
            try {
                if ((DialogState == DialogState_e.editExistingElement) || (DialogState == DialogState_e.existingElements)) {
                    if (ScannerName == "") {
                        MessageBox.Show("Please insert a name");
                        return false;
                    }

                    GetValuesFromUiToData(MyCopyScannedData);
                    MySectionCtrl.Name = MyCopyScannedData.ScannerName;
                    GeometricElement.Name = MyCopyScannedData.ScannerName;
                    MySectionCtrl.Interval = MyCopyScannedData.PointIntervalAroundChainage;

                    if (!ValidateScannedDataInputs())
                        return false;

                    if (NewElement) {
                        // Update UnManaged data
                        MyOrginalScannedData = MyCopyScannedData.CloneElement();
                        // The clone is handed to the original reference line, so it is told not to
                        // free its unmanaged resources itself.
                        MyOrginalScannedData.DoNotFreeUnmanagedResources();

                        if (!OriginalRefLine.AddScannedData(MyOrginalScannedData)) {
                            string strError = Properties.Resources.strCouldNotAddScannerData;
                            MessageBox.Show(this, strError, Properties.Resources.strScannerData, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return false;
                        }
                        // After the first successful add, later applies go through UpdateElement
                        // instead of adding again.
                        NewElement = false;
                    } else {
                        if (!UpdateElement())
                            return false;
                    }

                    base.ApplyElementChanges();
                    this.Refresh();

                }
                DialogState = DialogState_e.existingElements;
                return true;
            } catch (Exception ex) {
                System.Windows.Forms.MessageBox.Show(this, "Exception caught when updating scanned data." + ex.Message + System.Environment.NewLine + ex.StackTrace, "Scanned Data Form Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Only a duplicate scanner ID blocks the apply. A missing or stale triangulation gives a
        /// warning and still returns true.
        /// </summary>
        private bool ValidateScannedDataInputs() {
            if (!CheckValidScannerID()) {
                return false;
            }
            if (!MyCopyScannedData.TriangulationPerformed || InputDataChanged) {
                //perform need for new triangulation if one of the following are changed
                // 1. path to scanner file changed
                string message = Properties.Resources.strTriangulationHasNotBeenPerformed;
                MessageBox.Show(message, Properties.Resources.strScannerData, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return true;
        }
        /// <summary>
        /// Accepts the ID when no scanned data on the original reference line has it, remembering
        /// it as this element's own, or when the match is the already remembered ID. Example: when
        /// editing element 3 with others at 1 and 2, choosing 2 fails, and choosing 5 succeeds and
        /// remembers 5. A new element starts at -1; because this check runs before its clone is
        /// added, its first ID is remembered, and later applies find it as its own.
        /// </summary>
        private bool CheckValidScannerID() {
            List<ScannedData> scanners = OriginalRefLine.GetAllScannedData(true);
            foreach (ScannedData scanner in scanners) {
                if (MyCopyScannedData.ScannerID == scanner.ScannerID) {
                    if (m_RememberLastID == MyCopyScannedData.ScannerID) {
                        //everything is ok. this refline have the correct scannerNumber
                        return true;
                    } else {
                        // the selected ID have already been selected for another refline            
                        string strError = Properties.Resources.strScannerNumberHaveAlreadyBeenSelected;
                        MessageBox.Show(strError, Properties.Resources.strScannerData, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;

                    }
                }
            }
            m_RememberLastID = MyCopyScannedData.ScannerID;
            return true;
        }

        /// <summary>
        /// Accepts only a scanned-data element. After the base call a missing copy reference line
        /// returns false; otherwise init loads the existing data.
        /// </summary>
        public override bool EditElement(CManagedStructuredElement structureElement, structure.Structure structure, string createInfo) {
            m_DebugStructure = structure;
            m_DataManager = (structure.DataManager as structure.DataManager);

            if (!structureElement.ImplementationName.Equals("CBaseScannedData")) {
                return false;
            } else {
                base.EditElement(structureElement, structure, createInfo);
                if (CopyRefLine == null) {
                    m_bInitializing = false;
                    return false;
                }
                NewElement = false;
                if (!init())
                    return false;
                m_bInitializing = true;
                return true;
            }
        }
        /// <summary>
        /// Defers entirely to the base implementation.
        /// </summary>
        protected override void SetStructureElementData() {
            base.SetStructureElementData();
        }
        /// <summary>
        /// Ignored while initializing. In the edit-existing state, after the base handling, the
        /// section control's name and range are copied into the working copy.
        /// </summary>
        protected override void SectionCtrlUpdated(object sender, EventArgs e) {
            if (m_bInitializing)
                return;
            base.SectionCtrlUpdated(sender, e);
            if (DialogState == DialogState_e.editExistingElement) {
                MyCopyScannedData.ScannerName = MySectionCtrl.ElementName;
                MyCopyScannedData.FromChainage = MySectionCtrl.FromChainage;
                MyCopyScannedData.ToChainage = MySectionCtrl.ToChainage;
            }
        }
        /// <summary>
        /// Setting the manager also hands it to the file control, so the scripts offered there and
        /// those looked up for validation and point reading come from one manager. It must be set
        /// before triangulating.
        /// </summary>
        public FormatCommandManager FormatManager {
            get { return m_FormatManager; }
            set {
                m_FormatManager = value;
                m_FileControl.FormatManager = m_FormatManager;
            }
        }
        /// <summary>
        /// Returns one more than the highest scanner ID among the data the original reference line
        /// reports for the range. It returns 1 when there is no data or every ID is 0 or below.
        /// </summary>
        private int FindSuggestedScannerID(double fromChainage, double toChainage) {
            int suggestedID = 0;
            ArrayList scannerList = new ArrayList();
            OriginalRefLine.GetAllScannedData(fromChainage, toChainage, scannerList);
            foreach (ScannedData scanner in scannerList) {
                if (suggestedID < scanner.ScannerID) {
                    suggestedID = scanner.ScannerID;
                }
            }
            suggestedID++;
            return suggestedID;
        }

        /// <summary>
        /// Applies the same rule over all scanned data on the original reference line; IDs 1, 4 and
        /// 2 give 5.
        /// </summary>
        private int FindSuggestedScannerID() {
            int suggestedID = 0;
            List<ScannedData> scannerList = OriginalRefLine.GetAllScannedData(true);
            foreach (ScannedData scanner in scannerList) {
                if (suggestedID < scanner.ScannerID)
                    suggestedID = scanner.ScannerID;
            }
            suggestedID++;
            return suggestedID;
        }

        private ScannedData MyCopyScannedData {
            get { return m_CopyScannedData; }
            set { m_CopyScannedData = value; }
        }

        private ScannedData MyOrginalScannedData {
            get { return m_OrginalScannedData; }
            set { m_OrginalScannedData = value; }
        }

        /// <summary>
        /// Setting this raises m_Textbox_Name_TextChanged, which copies the name into the working
        /// copy.
        /// </summary>
        private string ScannerName {
            get { return m_Textbox_Name.Text; }
            set { m_Textbox_Name.Text = value; }
        }
        /// <summary>
        /// Returns -1 when the box does not hold an int, for example when it is empty or out of
        /// range; int.TryParse alone would report 0. Setting the value runs the digits-only filter
        /// in m_ScannerIDTextbox_TextChanged.
        /// </summary>
        private int ScannerID {
            get {
                int id = -1;
                if (int.TryParse(m_ScannerIDTextBox.Text, out id))
                    return id;
                else
                    return -1;
            }
            set { m_ScannerIDTextBox.Text = value.ToString(); }
        }

        private bool IsActiveScannerSet {
            get { return m_Checkbox_ActiveDataSet.Checked; }
            set { m_Checkbox_ActiveDataSet.Checked = value; }
        }

        /// <summary>
        /// Setting shows the path in the box and its tooltip and resets the background, and a
        /// non-empty path is registered with the data manager when there is one. For an existing
        /// element without a valid TIN, a path that does not exist gets the missing-file colour and
        /// tooltip, unless m_MakeTextFieldWhiteNoMatterWhat is set.
        /// </summary>
        private string ScannerDataResultFile {
            get { return m_Textbox_Resultfile.Text; }
            set {
                string tinFilename = value;
                m_Textbox_Resultfile.Text = tinFilename;
                m_Tooltip.SetToolTip(m_Textbox_Resultfile, tinFilename);
                m_Textbox_Resultfile.BackColor = SystemColors.Window;
                if (!string.IsNullOrEmpty(tinFilename)) {
                    if (m_DataManager != null)
                        m_DataManager.RegisterTinFilename(tinFilename);
                    // Because of short-circuiting, the working copy is read only for existing
                    // elements.
                    if (!System.IO.File.Exists(tinFilename) && !NewElement && !MyCopyScannedData.HasValidTIN && !m_MakeTextFieldWhiteNoMatterWhat) {
                        m_Tooltip.SetToolTip(m_Textbox_Resultfile, string.Format("The file {0} does not exist.", tinFilename));
                        m_Textbox_Resultfile.BackColor = MissingFileColor;
                    }
                }
            }
        }

        /// <summary>
        /// Creates the file when a non-empty name does not exist yet.
        /// </summary>
        private void CreateEmptyResultFileIfNonexisting(string resultfile) {
            if (string.IsNullOrEmpty(resultfile))
                return;
            if (!System.IO.File.Exists(resultfile))
                System.IO.File.Create(resultfile);
        }
        /// <summary>
        /// Moves the result file by copy and delete when the new name differs ignoring case and the
        /// original exists. Any file at the new name is overwritten, and any exception is
        /// swallowed, so a failed copy or delete is not reported.
        /// </summary>
        private void RenameResultFileIfDifferent(string originalFilename, string newFilename) {
            if (0 == string.Compare(originalFilename, newFilename, true))
                return;

            if (!System.IO.File.Exists(originalFilename))
                return;
            try {
                System.IO.File.Copy(originalFilename, newFilename, true);
                System.IO.File.Delete(originalFilename);
            } catch (Exception) {
            }

        }

        /// <summary>
        /// Working copy edited by the controls; it lives on CopyRefLine.
        /// </summary>
        private ScannedData m_CopyScannedData = null;
        /// <summary>
        /// Data on OriginalRefLine; it stays null for a new element until the first apply adds a
        /// clone.
        /// </summary>
        private ScannedData m_OrginalScannedData = null;
        /// <summary>
        /// Scanner ID that CheckValidScannerID treats as this element's own; init sets it to -1 or
        /// to the loaded ID.
        /// </summary>
        private int m_RememberLastID = 0;
        private MultiplePointFilesControl m_FileControl = null;
        private FormatCommandManager m_FormatManager = null;
        /// <summary>
        /// Tooltip shared by the result-file buttons and the result box.
        /// </summary>
        private ToolTip m_Tooltip = new ToolTip();
        private Color m_MissingFileColor = Color.FromArgb(255, 175, 100);
        /// <summary>
        /// Set only around the result setter in m_button_newResultFile_Click.
        /// </summary>
        private bool m_MakeTextFieldWhiteNoMatterWhat = false;

        /// <summary>
        /// Background used for the result box, and passed to the file control for input files, when
        /// a file is missing.
        /// </summary>
        private Color MissingFileColor {
            get { return m_MissingFileColor; }
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox m_Textbox_Name;
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Disposes designer-created components only when called from Dispose, not from a
            // finalizer.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Set by CreateNewElement and EditElement, and read only by the debug button.
        /// </summary>
        private structure.Structure m_DebugStructure = null;
        /// <summary>
        /// The structure's data manager, or null when it is of another type; result file names are
        /// registered with it when set.
        /// </summary>
        private structure.DataManager m_DataManager = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox m_Checkbox_ActiveDataSet;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox m_Textbox_Resultfile;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox m_ScannerIDTextBox;
        private System.Windows.Forms.Button m_button_newResultFile;
        private System.Windows.Forms.Button m_button_openResultFile;
        private Panel m_panelLoad;
        private ScannedDataDrawingPropertiesControl m_ScannedDataDrawingProperties;
        private Button m_button_doTriangulate;

        private TextBox m_MaxAllowedTriangleLengthTextbox;
        private TextBox m_Textbox_Result;
        private GroupBox groupBox3;
        private TextBox m_ToChainageTextbox;
        private TextBox m_FromChainageTextbox;
        private Label label6;
        private Label label3;
        private GroupBox groupBox4;
        private Label label2;
        private Button m_DebugButton;
        private TextBox m_VerticalRoadReferenceOffset;
        private Label label4;
        /// <summary>
        /// True when files, scripts, the result file, the triangle length or the offset changed
        /// since the last load, successful triangulation or GetValuesFromUiToData.
        /// </summary>
        private bool m_InputDataChanged = false;
        
        private bool InputDataChanged {
            get { return m_InputDataChanged; }
            set { m_InputDataChanged = value; }
        }
        /// <summary>
        /// Method for initializing the form. This method is required for the use of the Windows Form Designer.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScannedDataForm));
            this.m_Textbox_Name = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_ScannerIDTextBox = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.m_Checkbox_ActiveDataSet = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_panelLoad = new System.Windows.Forms.Panel();
            this.m_Textbox_Resultfile = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.m_button_newResultFile = new System.Windows.Forms.Button();
            this.m_button_openResultFile = new System.Windows.Forms.Button();
            this.m_ScannedDataDrawingProperties = new PriveLiaClassLibrary.Controls.ScannedDataDrawingPropertiesControl();
            this.m_button_doTriangulate = new System.Windows.Forms.Button();
            this.m_MaxAllowedTriangleLengthTextbox = new System.Windows.Forms.TextBox();
            this.m_Textbox_Result = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.m_ToChainageTextbox = new System.Windows.Forms.TextBox();
            this.m_FromChainageTextbox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.m_VerticalRoadReferenceOffset = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.m_DebugButton = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_Textbox_Name
            // 
            resources.ApplyResources(this.m_Textbox_Name, "m_Textbox_Name");
            this.m_Textbox_Name.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Textbox_Name.Location = new System.Drawing.Point(128, 19);
            this.m_Textbox_Name.Name = "m_Textbox_Name";
            this.m_Textbox_Name.Size = new System.Drawing.Size(280, 20);
            this.m_Textbox_Name.TabIndex = 1;
            this.m_Textbox_Name.TextChanged += new System.EventHandler(this.m_Textbox_Name_TextChanged);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.m_ScannerIDTextBox);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.m_Checkbox_ActiveDataSet);
            this.groupBox1.Controls.Add(this.m_Textbox_Name);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(476, 54);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // m_ScannerIDTextBox
            // 
            resources.ApplyResources(this.m_ScannerIDTextBox, "m_ScannerIDTextBox");
            this.m_ScannerIDTextBox.Location = new System.Drawing.Point(35, 19);
            this.m_ScannerIDTextBox.Name = "m_ScannerIDTextBox";
            this.m_ScannerIDTextBox.Size = new System.Drawing.Size(43, 20);
            this.m_ScannerIDTextBox.TabIndex = 0;
            this.m_ScannerIDTextBox.TextChanged += new System.EventHandler(this.m_ScannerIDTextbox_TextChanged);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(84, 22);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(38, 13);
            this.label9.TabIndex = 4;
            // 
            // m_Checkbox_ActiveDataSet
            // 
            resources.ApplyResources(this.m_Checkbox_ActiveDataSet, "m_Checkbox_ActiveDataSet");
            this.m_Checkbox_ActiveDataSet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Checkbox_ActiveDataSet.AutoSize = true;
            this.m_Checkbox_ActiveDataSet.Checked = true;
            this.m_Checkbox_ActiveDataSet.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_Checkbox_ActiveDataSet.Location = new System.Drawing.Point(414, 21);
            this.m_Checkbox_ActiveDataSet.Name = "m_Checkbox_ActiveDataSet";
            this.m_Checkbox_ActiveDataSet.Size = new System.Drawing.Size(56, 17);
            this.m_Checkbox_ActiveDataSet.TabIndex = 2;
            this.m_Checkbox_ActiveDataSet.UseVisualStyleBackColor = true;
            this.m_Checkbox_ActiveDataSet.CheckedChanged += new System.EventHandler(this.m_Checkbox_ActiveDataSet_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(24, 13);
            this.label1.TabIndex = 2;
            // 
            // m_panelLoad
            // 
            resources.ApplyResources(this.m_panelLoad, "m_panelLoad");
            this.m_panelLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_panelLoad.Location = new System.Drawing.Point(12, 72);
            this.m_panelLoad.Name = "m_panelLoad";
            this.m_panelLoad.Size = new System.Drawing.Size(476, 66);
            this.m_panelLoad.TabIndex = 1;
            // 
            // m_Textbox_Resultfile
            // 
            resources.ApplyResources(this.m_Textbox_Resultfile, "m_Textbox_Resultfile");
            this.m_Textbox_Resultfile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Textbox_Resultfile.BackColor = System.Drawing.SystemColors.Window;
            this.m_Textbox_Resultfile.Location = new System.Drawing.Point(12, 48);
            this.m_Textbox_Resultfile.Name = "m_Textbox_Resultfile";
            this.m_Textbox_Resultfile.ReadOnly = true;
            this.m_Textbox_Resultfile.Size = new System.Drawing.Size(352, 20);
            this.m_Textbox_Resultfile.TabIndex = 2;
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "comboBoxLeftWall");
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(11, 24);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(0, 13);
            this.label12.TabIndex = 13;
            // 
            // m_button_newResultFile
            // 
            resources.ApplyResources(this.m_button_newResultFile, "m_button_newResultFile");
            this.m_button_newResultFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_button_newResultFile.Image = global::PriveLia.Properties.Resources.m_button_OpenNewResultingTriangulatedModelFile;
            this.m_button_newResultFile.Location = new System.Drawing.Point(341, 19);
            this.m_button_newResultFile.Name = "m_button_newResultFile";
            this.m_button_newResultFile.Size = new System.Drawing.Size(23, 23);
            this.m_button_newResultFile.TabIndex = 0;
            this.m_button_newResultFile.UseVisualStyleBackColor = true;
            this.m_button_newResultFile.Click += new System.EventHandler(this.m_button_newResultFile_Click);
            // 
            // m_button_openResultFile
            // 
            resources.ApplyResources(this.m_button_openResultFile, "m_button_openResultFile");
            this.m_button_openResultFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_button_openResultFile.Image = global::PriveLia.Properties.Resources.m_Button_OpenResultTriangulatedModelFile;
            this.m_button_openResultFile.Location = new System.Drawing.Point(312, 19);
            this.m_button_openResultFile.Name = "m_button_openResultFile";
            this.m_button_openResultFile.Size = new System.Drawing.Size(23, 23);
            this.m_button_openResultFile.TabIndex = 1;
            this.m_button_openResultFile.UseVisualStyleBackColor = true;
            this.m_button_openResultFile.Click += new System.EventHandler(this.m_button_openResultFile_Click);
            // 
            // m_ScannedDataDrawingProperties
            // 
            resources.ApplyResources(this.m_ScannedDataDrawingProperties, "m_ScannedDataDrawingProperties");
            this.m_ScannedDataDrawingProperties.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ScannedDataDrawingProperties.Location = new System.Drawing.Point(12, 137);
            this.m_ScannedDataDrawingProperties.Name = "m_ScannedDataDrawingProperties";
            this.m_ScannedDataDrawingProperties.PointsColor = System.Drawing.Color.Blue;
            this.m_ScannedDataDrawingProperties.ScannerDataPointIntervalAroundChainage = 0;
            this.m_ScannedDataDrawingProperties.SectionColor = System.Drawing.Color.Red;
            this.m_ScannedDataDrawingProperties.Size = new System.Drawing.Size(476, 85);
            this.m_ScannedDataDrawingProperties.TabIndex = 4;
            // 
            // m_button_doTriangulate
            // 
            resources.ApplyResources(this.m_button_doTriangulate, "m_button_doTriangulate");
            this.m_button_doTriangulate.Location = new System.Drawing.Point(11, 128);
            this.m_button_doTriangulate.Name = "m_button_doTriangulate";
            this.m_button_doTriangulate.Size = new System.Drawing.Size(69, 24);
            this.m_button_doTriangulate.TabIndex = 5;
            this.m_button_doTriangulate.UseVisualStyleBackColor = true;
            this.m_button_doTriangulate.Click += new System.EventHandler(this.m_button_doTriangulate_Click);
            // 
            // m_MaxAllowedTriangleLengthTextbox
            // 
            resources.ApplyResources(this.m_MaxAllowedTriangleLengthTextbox, "m_MaxAllowedTriangleLengthTextbox");
            this.m_MaxAllowedTriangleLengthTextbox.Location = new System.Drawing.Point(255, 100);
            this.m_MaxAllowedTriangleLengthTextbox.Name = "m_MaxAllowedTriangleLengthTextbox";
            this.m_MaxAllowedTriangleLengthTextbox.Size = new System.Drawing.Size(56, 20);
            this.m_MaxAllowedTriangleLengthTextbox.TabIndex = 4;
            this.m_MaxAllowedTriangleLengthTextbox.TextChanged += new System.EventHandler(this.m_MaxAllowedTriangleLengthTextbox_TextChanged);
            // 
            // m_Textbox_Result
            // 
            resources.ApplyResources(this.m_Textbox_Result, "m_Textbox_Result");
            this.m_Textbox_Result.AcceptsReturn = true;
            this.m_Textbox_Result.AllowDrop = true;
            this.m_Textbox_Result.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Textbox_Result.BackColor = System.Drawing.SystemColors.Control;
            this.m_Textbox_Result.Location = new System.Drawing.Point(87, 128);
            this.m_Textbox_Result.Multiline = true;
            this.m_Textbox_Result.Name = "m_Textbox_Result";
            this.m_Textbox_Result.ReadOnly = true;
            this.m_Textbox_Result.Size = new System.Drawing.Size(277, 79);
            this.m_Textbox_Result.TabIndex = 25;
            this.m_Textbox_Result.TabStop = false;
            this.m_Textbox_Result.Tag = "Result";
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.m_ToChainageTextbox);
            this.groupBox3.Controls.Add(this.m_FromChainageTextbox);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Location = new System.Drawing.Point(12, 72);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(476, 49);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            // 
            // m_ToChainageTextbox
            // 
            resources.ApplyResources(this.m_ToChainageTextbox, "m_ToChainageTextbox");
            this.m_ToChainageTextbox.Location = new System.Drawing.Point(255, 19);
            this.m_ToChainageTextbox.Name = "m_ToChainageTextbox";
            this.m_ToChainageTextbox.Size = new System.Drawing.Size(76, 20);
            this.m_ToChainageTextbox.TabIndex = 1;
            this.m_ToChainageTextbox.TextChanged += new System.EventHandler(this.m_ToChainageTextbox_TextChanged);
            // 
            // m_FromChainageTextbox
            // 
            resources.ApplyResources(this.m_FromChainageTextbox, "m_FromChainageTextbox");
            this.m_FromChainageTextbox.Location = new System.Drawing.Point(96, 19);
            this.m_FromChainageTextbox.Name = "m_FromChainageTextbox";
            this.m_FromChainageTextbox.Size = new System.Drawing.Size(76, 20);
            this.m_FromChainageTextbox.TabIndex = 0;
            this.m_FromChainageTextbox.TextChanged += new System.EventHandler(this.m_FromChainageTextbox_TextChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(9, 22);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(81, 13);
            this.label6.TabIndex = 2;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(178, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(71, 13);
            this.label3.TabIndex = 0;
            // 
            // groupBox4
            // 
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.m_VerticalRoadReferenceOffset);
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Controls.Add(this.m_DebugButton);
            this.groupBox4.Controls.Add(this.m_button_doTriangulate);
            this.groupBox4.Controls.Add(this.m_Textbox_Result);
            this.groupBox4.Controls.Add(this.m_MaxAllowedTriangleLengthTextbox);
            this.groupBox4.Controls.Add(this.m_Textbox_Resultfile);
            this.groupBox4.Controls.Add(this.m_button_newResultFile);
            this.groupBox4.Controls.Add(this.label12);
            this.groupBox4.Controls.Add(this.m_button_openResultFile);
            this.groupBox4.Location = new System.Drawing.Point(12, 153);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(370, 215);
            this.groupBox4.TabIndex = 2;
            this.groupBox4.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 77);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(198, 13);
            this.label2.TabIndex = 28;
            // 
            // m_VerticalRoadReferenceOffset
            // 
            resources.ApplyResources(this.m_VerticalRoadReferenceOffset, "m_VerticalRoadReferenceOffset");
            this.m_VerticalRoadReferenceOffset.Location = new System.Drawing.Point(255, 74);
            this.m_VerticalRoadReferenceOffset.Name = "m_VerticalRoadReferenceOffset";
            this.m_VerticalRoadReferenceOffset.Size = new System.Drawing.Size(56, 20);
            this.m_VerticalRoadReferenceOffset.TabIndex = 3;
            this.m_VerticalRoadReferenceOffset.TextChanged += new System.EventHandler(this.m_VerticalRoadReferenceOffset_TextChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(11, 103);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(224, 13);
            this.label4.TabIndex = 30;
            // 
            // m_DebugButton
            // 
            resources.ApplyResources(this.m_DebugButton, "m_DebugButton");
            this.m_DebugButton.Location = new System.Drawing.Point(11, 158);
            this.m_DebugButton.Name = "m_DebugButton";
            this.m_DebugButton.Size = new System.Drawing.Size(69, 23);
            this.m_DebugButton.TabIndex = 29;
            this.m_DebugButton.UseVisualStyleBackColor = true;
            this.m_DebugButton.Click += new System.EventHandler(this.m_DebugButton_Click);
            // 
            // ScannedDataForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 253);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.m_panelLoad);
            this.Controls.Add(this.m_ScannedDataDrawingProperties);
            this.Controls.Add(this.groupBox1);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ScannedDataForm";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}

/*
 * Options panel for viewing and changing the folder that server downloads are stored in, plus two
 * numeric thresholds kept in NovapointConfiguration. StartupInit and Reset load the current values
 * through InitPanel. Choosing a new folder runs CheckDrive, then MoveFolderUserFeedback, which
 * confirms with the user, points CustomPath at the new folder and calls MoveAllDownloadFolders.
 * UpdateBinders then rewrites the old folder text inside the *.npbinder files. If a move reports
 * failure, the move is run in the opposite direction and CustomPath is set back; Reset to Default
 * follows the same steps toward the configured default folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Core.Utils;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.Core.UI
{
    public partial class DownloadPathOptionsPanel : OptionsPanel
    {
        /// <summary>
        /// Developer log; messages meant for the user go through m_UserLogger, whose Fatal calls
        /// carry every user-facing error in this panel.
        /// </summary>
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IUserLog m_UserLogger = ApplicationBase.GetUserLogger(typeof(DownloadPathOptionsPanel));

        /// <summary>
        /// Folder names matched case-insensitively: the first two are skipped inside a workset
        /// during MoveDownloadFolder, and the Cloud folder has its subfolders moved one by one.
        /// </summary>
        private const string FOLDER_KLIENTINNSTILLINGER = "Klientinnstillinger";
        private const string FOLDER_TYPEREGISTRE = "Typeregistre";
        private const string FOLDER_QUADRI_CLOUD = "Cloud";

        /// <summary>
        /// Wraps the IOException from a failed file move, so MoveAllDownloadFolders can return
        /// false without logging again what MoveDownloadFolder already reported.
        /// </summary>
        internal class MovedDownloadFolderException : Exception
        {
            internal MovedDownloadFolderException(string message, Exception exception)
                : base(message, exception)
            {
            }
        }

        /// <summary>
        /// Settings.Default is handed to the base panel as its settings store; the menu and header
        /// text come from resources.
        /// </summary>
        public DownloadPathOptionsPanel()
            : base(Settings.Default)
        {
            this.InitializeComponent();
            this.MenuText = Resources.MenuText_Server;
            this.HeaderText = Resources.HeaderText_Download_Folder;
        }

        public override bool StartupInit()
        {
            this.InitPanel();
            return base.StartupInit();
        }
        public override bool Reset()
        {
            this.InitPanel();
            return base.Reset();
        }

        /// <summary>
        /// Loads the saved folder into CustomPath, whose setter creates the directory; if that
        /// throws, the user is told and the reset handler runs with a null sender to fall back to
        /// the default folder.
        /// </summary>
        private void InitPanel()
        {
            try
            {
                this.CustomPath = Core.NovapointConfiguration.DownloadFromServerCustomDownloadPath;
                // A folder set through the registry cannot be changed here, so the path box and
                // both buttons are disabled.
                if (Core.NovapointConfiguration.IsDownloadPathFromRegistry)
                {
                    m_ResetToDefaultButton.Enabled = false;
                    m_SelectPathButton.Enabled = false;
                    m_CustomPathTextBox.Enabled = false;
                }
                m_Log.DebugFormat("CustomPath set to: {0}", this.CustomPath);
            }
            catch (Exception exp)
            {
                m_Log.Error("Set CustomPath failed", exp);
                var messageText = string.Format(Cyvovo.Novapoint.Properties.Resources.Failed_to_set_workset, NovapointConfiguration.DownloadFromServerCustomDownloadPath);
                VnMessageBox.Show(messageText, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.m_ResetToDefaultButton_Click(null, new EventArgs());
            }

            // Setting Text raises TextChanged, which parses the value and writes it straight back
            // to the configuration.
            this.textBox1.Text = Core.NovapointConfiguration.LookForWorksetsOlderThan.ToString();
            this.textBoxFreeSpaceLevel.Text = Core.NovapointConfiguration.AvailableFreeSpaceThresholdLevel.ToString();
        }

        /// <summary>
        /// Replaces every occurrence of oldValue using the given comparison, e.g.
        /// "c:\old\a;C:\OLD\b" with "C:\Old" to "D:\New" gives "D:\New\a;D:\New\b" under
        /// OrdinalIgnoreCase.
        /// </summary>
        private string ReplaceString(string s, string oldValue, string newValue, StringComparison comparisonType)
        {
            if (s == null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(oldValue))
            {
                // An empty oldValue would match at every position without advancing, so the input
                // is returned unchanged.
                return s;
            }

            // Only the initial capacity is capped at 4096 characters; the builder still grows for
            // longer input.
            const int MaxCapacity = 0x1000;
            var resultStringBuilder =
                new StringBuilder(System.Math.Min(MaxCapacity, s.Length));

            int matchIndex, searchIndex = 0;
            while (true)
            {
                matchIndex =
                    s.IndexOf(oldValue, searchIndex, comparisonType);
                if (matchIndex < 0)
                    break;

                // Append all characters until the found replacement.
                resultStringBuilder.Append(s, searchIndex,
                    matchIndex - searchIndex);
                resultStringBuilder.Append(newValue);
                // Scanning resumes after the matched text, so text inserted from newValue is never
                // searched again.
                searchIndex = matchIndex + oldValue.Length;
            }

            // Append the last part to the result.
            resultStringBuilder.Append(s, searchIndex,
                s.Length - searchIndex);

            return resultStringBuilder.ToString();
        }

        /// <summary>
        /// Rewrites each binder file under the binder path, at any depth, replacing the old folder
        /// text with the new one case-insensitively. A missing binder path only logs a warning.
        /// </summary>
        private void UpdateBinders(string sourceFolder, string destinationFolder)
        {
            var binderPath = NovapointConfiguration.DownloadFromServerCustomBinderPath;
            if (!Directory.Exists(binderPath))
            {
                m_Log.WarnFormat("Download binder path doesn't exist! [{0}]", binderPath);
                return;
            }

            var binderFiles = Directory.GetFiles(binderPath, "*.npbinder", SearchOption.AllDirectories);
            foreach (var binder in binderFiles)
            {
                var xmlStr = File.ReadAllText(binder);

                xmlStr = ReplaceString(xmlStr, sourceFolder, destinationFolder, StringComparison.OrdinalIgnoreCase);

                try
                {
                    // Read errors are not caught here; write failures are reported per file and
                    // the loop goes on with the next binder.
                    File.WriteAllText(binder, xmlStr);
                }
                catch (Exception ex)
                {
                    string strTxt = Resources.BinderCouldNotBeUpdated + Environment.NewLine + Environment.NewLine + ex.Message;
                    m_Log.Error(strTxt, ex);
                    m_UserLogger.Fatal(strTxt);
                }
            }
        }

        /// <summary>
        /// Moves the files of sourceFolder, then recurses into each subfolder and deletes it
        /// afterwards. The top-level sourceFolder itself is left in place.
        /// </summary>
        private void MoveDownloadFolder(string sourceFolder, string destinationFolder)
        {
            // A trailing backslash is forced on both paths so that plain concatenation builds
            // child paths, e.g. "D:\Data" plus "a.xml" gives "D:\Data\a.xml".
            sourceFolder = sourceFolder.EndsWith(@"\") ? sourceFolder : sourceFolder + @"\";
            destinationFolder = destinationFolder.EndsWith(@"\") ? destinationFolder : destinationFolder + @"\";
            if (Directory.Exists(sourceFolder))
            {
                if (!Directory.Exists(destinationFolder))
                    Directory.CreateDirectory(destinationFolder);

                string[] files = Directory.GetFiles(sourceFolder);
                foreach (string file in files)
                {
                    FileInfo name = new FileInfo(file);
                    string destFile = destinationFolder + name.Name;

                    try
                    {
                        // An existing file at destFile, among other IO errors, raises IOException;
                        // the user is told which file failed and the whole move stops.
                        name.MoveTo(destFile);
                    }
                    catch (IOException exp)
                    {
                        string strTxt = exp.Message + Environment.NewLine + Environment.NewLine + file;
                        m_UserLogger.Fatal(strTxt);
                        throw new MovedDownloadFolderException("Exception in MoveDownloadFolder", exp);
                    }
                }

                string[] folders = Directory.GetDirectories(sourceFolder);
                foreach (string folder in folders)
                {
                    DirectoryInfo folderInfo = new DirectoryInfo(folder);
                    // Upper-casing both sides makes the skip test case-insensitive.
                    string folderName = folderInfo.Name.ToUpper();
                    if (folderName == FOLDER_KLIENTINNSTILLINGER.ToUpper() ||
                        folderName == FOLDER_TYPEREGISTRE.ToUpper())
                    {
                        continue;
                    }

                    MoveDownloadFolder(folder, destinationFolder + folderInfo.Name);
                    // The recursive delete removes the source subfolder together with anything
                    // still left in it.
                    Directory.Delete(folder, true);
                }
            }
        }

        /// <summary>
        /// A workset downloaded from the model server: its folder holds the server file of its model
        /// (*.Server.xml).
        /// </summary>
        private static bool IsClassicWorksetFolder(DirectoryInfo folder)
        {
            // The search covers the whole subtree, so one server file at any depth marks the
            // folder as a workset.
            return folder.GetFiles("*" + ServerXml.FileExtension, SearchOption.AllDirectories).Length > 0;
        }

        /// <summary>
        /// Returns true when every selected folder was moved and false after any exception; empty
        /// folders left in the source are removed afterwards.
        /// </summary>
        private bool MoveAllDownloadFolders(string sourceFolder, string destinationFolder)
        {
            try
            {
                using (new WaitCursor())
                {
                    // Maps each folder to move to its full destination path; folders at the top of
                    // sourceFolder that are neither Cloud nor a classic workset are left where
                    // they are.
                    Dictionary<DirectoryInfo, string> sourceToDestFoldersToMove = new Dictionary<DirectoryInfo, string>();

                    // Add workset folders that should be moved
                    sourceFolder = sourceFolder.EndsWith(@"\") ? sourceFolder : sourceFolder + @"\";
                    destinationFolder = destinationFolder.EndsWith(@"\") ? destinationFolder : destinationFolder + @"\";
                    foreach (string folder in Directory.GetDirectories(sourceFolder))
                    {
                        DirectoryInfo folderInfo = new DirectoryInfo(folder);
                        if (folderInfo.Name.Equals(FOLDER_QUADRI_CLOUD, StringComparison.OrdinalIgnoreCase))
                        {
                            var subDirsInCloud = folderInfo.GetDirectories();
                            foreach (var cloudSubDir in subDirsInCloud)
                            {
                                // The value is the destination, destinationFolder\Cloud\subfolder
                                // name, so each Cloud subfolder moves into a Cloud folder at the
                                // destination.
                                var sourcePath = Path.Combine(destinationFolder, FOLDER_QUADRI_CLOUD, cloudSubDir.Name);
                                sourceToDestFoldersToMove.Add(cloudSubDir, sourcePath);
                            }
                        }
                        else if (IsClassicWorksetFolder(folderInfo))
                        {
                            var sourcePath = Path.Combine(destinationFolder, folderInfo.Name);
                            sourceToDestFoldersToMove.Add(folderInfo, sourcePath);
                        }
                        else
                        {
                            m_Log.DebugFormat("Skipped moving folder: {0}", folderInfo.FullName);
                        }
                    }

                    // Move the data
                    bool Worker(IProgressItem progressItem)
                    {
                        // One step for the opening message plus one per folder: three folders give
                        // four steps.
                        progressItem.StartProcess(sourceToDestFoldersToMove.Count + 1);
                        progressItem.SetMessage(Cyvovo.Novapoint.Properties.Resources.MovingWorksetsOnDisk);
                        progressItem.PerformStep();

                        foreach (var kvp in sourceToDestFoldersToMove)
                        {
                            var source = kvp.Key.FullName;
                            var destination = kvp.Value;
                            MoveDownloadFolder(source, destination);
                            m_Log.Debug($"Moved folder '{source}' to '{destination}'");
                            progressItem.PerformStep();
                        }
                        return true;
                    }
                    // Worker runs under the progress manager with abort allowed;
                    // MoveDownloadFolder exceptions raised inside it are what the catch blocks
                    // below expect.
                    bool res = ApplicationBase.Instance.ProgressManager.StartProgress(ProgressFlags.StandardWithAbort, Worker);

                    // Delete empty folders in the source after move(s)
                    m_Log.Debug($"Deleting empty sub folders (recursively) in '{sourceFolder}' after moving workset files...");
                    var numFoldersDeleted = 0;
                    try
                    {
                        // The empty-folder sweep over sourceFolder runs once per entry in the map,
                        // and the counts of all passes are summed.
                        foreach (var kvp in sourceToDestFoldersToMove)
                        {
                            int tmp = 0;
                            DeleteEmptyDirectories(sourceFolder, ref tmp);
                            numFoldersDeleted += tmp;
                        }
                    }
                    catch (Exception exception)
                    {
                        // Failure to delete leftovers is only logged; the files have already
                        // moved, so the method can still return true.
                        m_Log.Error("Exception when deleting empty workset folders in source after move.", exception);
                    }


                    m_Log.Debug($"Deleted {numFoldersDeleted} empty folders after moving workset files.");
                }
            }
            catch (MovedDownloadFolderException)
            {
                return false;
            }
            catch (Exception exp)
            {
                // Any other error is logged and shown to the user, and false tells the caller to
                // move the data back.
                m_Log.Error(exp);
                m_UserLogger.Fatal(exp.Message, exp);
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Depth-first: children are handled before their parent is tested, so a chain A\B\C of
        /// empty folders deletes C, then B, then A, adding 3. startLocation itself is never
        /// deleted.
        /// </summary>
        private void DeleteEmptyDirectories(string startLocation, ref int numDeleted)
        {
            foreach (var dir in Directory.GetDirectories(startLocation))
            {
                DeleteEmptyDirectories(dir, ref numDeleted);
                if (!Directory.EnumerateFileSystemEntries(dir).Any())
                {
                    Directory.Delete(dir);
                    numDeleted++;
                }
            }
        }


        /// <summary>
        /// The getter reads the text box; the setter creates the directory first, so the text and
        /// configuration change only if creation succeeded.
        /// </summary>
        private string CustomPath
        {
            get { return m_CustomPathTextBox.Text; }
            set
            {
                Directory.CreateDirectory(value);
                m_CustomPathTextBox.Text = value;
                Core.NovapointConfiguration.DownloadFromServerCustomDownloadPath = value;
            }
        }


        #region IOptionsPanel Members

        /// <summary>
        /// Writes the shown folder back to the configuration when the options are saved.
        /// </summary>
        public override bool UpdateAppSettings()
        {
            Core.NovapointConfiguration.DownloadFromServerCustomDownloadPath = this.CustomPath;
            return true;
        }

        #endregion

        #region GUI Events

        private void m_SelectPathButton_Click(object sender, EventArgs e)
        {
            // The folder cannot be changed while a binder is open; the user is told and nothing is
            // moved.
            if (BinderActions.HasCurrentBinder)
            {
                string strTxt = Resources.CannotModifyDownloadFolderWhileBinderIsOpen;
                m_Log.Error(strTxt);
                m_UserLogger.Fatal(strTxt);
                return;
            }

            string startFolder = CustomPath;
            var dialog = BaseFolderBrowserHelper.Create();
            dialog.SelectedPath = startFolder;
            DialogResult dialogResult = dialog.BrowseFolder(this);
            if (dialogResult == DialogResult.OK)
            {
                string selectedPath = dialog.SelectedPath;
                // Picking the same folder, compared case-insensitively, does nothing.
                if (startFolder.Equals(selectedPath, StringComparison.OrdinalIgnoreCase))
                {
                    m_Log.DebugFormat("QuadriDCM download path is already '{0}'", startFolder);
                    return;
                }

                if (CheckDrive(selectedPath))
                {
                    MoveFolderUserFeedback(startFolder, selectedPath);
                    // Binder files get the old folder text replaced by the folder chosen in the
                    // dialog.
                    UpdateBinders(startFolder, selectedPath);
                }
            }
        }

        /// <summary>
        /// Returns false when the path has no root, when the user cancels the warning for a drive
        /// that is not fixed, or when free space is below the threshold.
        /// </summary>
        private bool CheckDrive(string selectedPath)
        {
            var drive = System.IO.Path.GetPathRoot(selectedPath);
            if (drive == null)
                return false;

            DriveInfo driveInfo = new DriveInfo(drive);

            if (driveInfo.DriveType != DriveType.Fixed)
            {
                var result =
                    VnMessageBox.Show(
                        string.Format(Cyvovo.Core.UI.Properties.Resources.CheckDrive_DriveType, driveInfo.Name,
                            driveInfo.DriveType),
                        "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (result == DialogResult.Cancel)
                    return false;
            }

            // The threshold is in megabytes of 1,000,000 bytes: the default text 100 gives
            // 100,000,000 bytes.
            var freeSpaceLevel = NovapointConfiguration.AvailableFreeSpaceThresholdLevel * 1000000L;
            m_Log.Debug($"Available disk space check: {driveInfo.AvailableFreeSpace.BytesToString()} on {driveInfo.Name}. Threshold set to {freeSpaceLevel.BytesToString()} in options.");
            if (driveInfo.AvailableFreeSpace < freeSpaceLevel)
            {
                m_UserLogger.Fatal(string.Format(Cyvovo.Core.UI.Properties.Resources.CheckDrive_FreeSpace, driveInfo.Name,
                     driveInfo.AvailableFreeSpace.BytesToString()));
                return false;
            }

            return true;
        }

        private void MoveFolderUserFeedback(string oldPath, string newPath)
        {
            // Configured maximum path length; a longer target path asks the user to confirm first.
            int MAX_FOLDER_LENGTH = NovapointConfiguration.DownloadFromServerDefaultDownloadPathWarnLength;
            m_Log.DebugFormat("Download from server max path length: {0}", MAX_FOLDER_LENGTH);

            // Unless the path already contains the user name, it gets a user-name subfolder, so
            // "D:\Data" becomes "D:\Data" plus that name.
            newPath = ContainsCaseInsensitive(newPath, Environment.UserName)
                ? newPath
                : Path.Combine(newPath, Environment.UserName);
            if (newPath.Length > MAX_FOLDER_LENGTH)
            {
                string strTxt = string.Format(Resources.FolderLengthTooLongMsg, newPath, MAX_FOLDER_LENGTH);
                // No is the default button, and No cancels the whole change.
                if (VnMessageBox.Show(this, strTxt, "",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button2) ==
                    DialogResult.No)
                    return;
            }

            string strTxt2 = string.Format(Resources.ChangeDownloadFolderWarning, oldPath, newPath);
            if (VnMessageBox.Show(this, strTxt2, "", MessageBoxButtons.YesNo, MessageBoxIcon.Information) !=
                DialogResult.Yes)
            {
                m_Log.Debug("Change download folder cancelled by user");
                return;
            }

            // CustomPath is switched before the move so the new directory exists and is saved in
            // the configuration; a failed move sets it back below.
            Settings.Default.DontShowWorksetPathTooLongWarning = true;
            Settings.Default.Save();
            this.CustomPath = newPath;

            // Move downloaded workset data to new custom/cached path
            if (!MoveAllDownloadFolders(oldPath, newPath))
            {
                m_Log.WarnFormat("Move files failed! Moving files back from '{0}' to '{1}'", newPath, oldPath);
                // Moving back uses the same method with the paths swapped; if that fails too, only
                // an error is logged and data may remain in both places.
                if (!MoveAllDownloadFolders(newPath, oldPath))
                {
                    m_Log.Error("Revert move files failed!");
                }
                this.CustomPath = oldPath;
                m_Log.Debug("Move files back finished.");
            }
            else
            {
                VnMessageBox.Show(this, Resources.MoveWorksetDataSuccessMessage, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                m_Log.InfoFormat("Move worksets completed. Moved from '{0}' to '{1}'", oldPath, newPath);
            }
        }

        /// <summary>
        /// Returns false for a null source, since the lifted comparison of null with 0 is false.
        /// </summary>
        public static bool ContainsCaseInsensitive(string source, string toCheck)
        {
            return source?.IndexOf(toCheck, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private void m_ResetToDefaultButton_Click(object sender, EventArgs e)
        {
            // Nothing happens when the current folder already equals the default, compared
            // case-insensitively.
            string oldPath = Core.NovapointConfiguration.DownloadFromServerCustomDownloadPath;
            string newPath = Core.NovapointConfiguration.DownloadFromServerDefaultDownloadPath;
            if (!oldPath.Equals(newPath, StringComparison.OrdinalIgnoreCase))
            {
                string strTxt = string.Format(Resources.ChangeDownloadFolderWarning, oldPath, newPath);
                if (VnMessageBox.Show(this, strTxt, "", MessageBoxButtons.YesNo, MessageBoxIcon.Information) !=
                    DialogResult.Yes)
                {
                    m_Log.Debug("Reset download folder cancelled by user");
                    return;
                }

                // Move downloaded workset data back to default folder path
                if (!MoveAllDownloadFolders(oldPath, newPath))
                {
                    m_Log.ErrorFormat("Move files failed! Moving files back from '{0}' to '{1}'", newPath, oldPath);
                    if (!MoveAllDownloadFolders(newPath, oldPath))
                    {
                        m_Log.Error("Revert move files failed!");
                    }
                    this.CustomPath = oldPath;
                    m_Log.Debug("Move files back finished.");
                }
                else
                {
                    // Only after a successful move is the configuration reset and the panel
                    // switched to the default folder; the path-too-long warning is enabled again.
                    NovapointConfiguration.ResetCustomDownloadPath(newPath);
                    this.CustomPath = newPath;

                    Settings.Default.DontShowWorksetPathTooLongWarning = false;
                    Settings.Default.Save();

                    VnMessageBox.Show(this,Resources.MoveWorksetDataSuccessMessage, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    m_Log.InfoFormat("Move worksets completed. Moved from '{0}' to '{1}'", oldPath, newPath);
                }
            }
        }

        /// <summary>
        /// Parses the days threshold on every keystroke: typing "30" stores 3 and then 30. Text
        /// that fails to parse is logged and the previous value is kept.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            try
            {
                var daysOld = int.Parse(textBox1.Text);
                NovapointConfiguration.LookForWorksetsOlderThan = daysOld;
            }
            catch (Exception exp)
            {
                m_Log.Warn("Exception parsing 'old workset text'", exp);
            }
        }

        /// <summary>
        /// Stores the free-space threshold in megabytes that CheckDrive uses; empty or non-numeric
        /// text is logged and leaves the stored value unchanged.
        /// </summary>
        private void textBoxFreeSpaceLevel_TextChanged(object sender, EventArgs e)
        {
            try
            {
                var mb = int.Parse(textBoxFreeSpaceLevel.Text);
                NovapointConfiguration.AvailableFreeSpaceThresholdLevel = mb;
            }
            catch (Exception exp)
            {
                m_Log.Warn("Exception parsing 'old workset text'", exp);
            }
        }
        #endregion

        #region Designer
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// textBox1 holds the inactive-workset days and textBoxFreeSpaceLevel the free-space
        /// megabytes; the path text box is read-only, so the folder changes only through the
        /// buttons.
        /// </summary>
        private Label m_CustomPathLabel;
        private TextBox m_CustomPathTextBox;
        private Button m_SelectPathButton;
        private Button m_ResetToDefaultButton;
        private TableLayoutPanel tableLayoutPanel1;
        private TextBox textBox1;
        private Label label1;
        private Label label2;
        private TextBox textBoxFreeSpaceLevel;
        private ToolTip toolTip1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container owns the tooltip, so disposing it releases that component too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DownloadPathOptionsPanel));
            this.m_CustomPathLabel = new System.Windows.Forms.Label();
            this.m_CustomPathTextBox = new System.Windows.Forms.TextBox();
            this.m_SelectPathButton = new System.Windows.Forms.Button();
            this.m_ResetToDefaultButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxFreeSpaceLevel = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);

            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_CustomPathLabel
            // 
            this.m_CustomPathLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.m_CustomPathLabel.AutoSize = true;
            this.m_CustomPathLabel.Location = new System.Drawing.Point(3, 6);
            this.m_CustomPathLabel.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.m_CustomPathLabel.Name = "m_CustomPathLabel";
            this.m_CustomPathLabel.Size = new System.Drawing.Size(39, 20);
            this.m_CustomPathLabel.TabIndex = 3;
            this.m_CustomPathLabel.Text = "Folder:";
            this.m_CustomPathLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.m_CustomPathLabel, resources.GetString("m_CustomPathLabel.ToolTip"));

            // 
            // m_CustomPathTextBox
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.m_CustomPathTextBox, 2);

            this.m_CustomPathTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_CustomPathTextBox.Location = new System.Drawing.Point(178, 3);
            this.m_CustomPathTextBox.Name = "m_CustomPathTextBox";
            this.m_CustomPathTextBox.ReadOnly = true;
            this.m_CustomPathTextBox.Size = new System.Drawing.Size(246, 20);
            this.m_CustomPathTextBox.TabIndex = 2;
            // 
            // m_SelectPathButton
            // 
            this.m_SelectPathButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_SelectPathButton.AutoSize = true;
            this.m_SelectPathButton.Location = new System.Drawing.Point(430, 3);
            this.m_SelectPathButton.Name = "m_SelectPathButton";
            this.m_SelectPathButton.Size = new System.Drawing.Size(28, 23);
            this.m_SelectPathButton.TabIndex = 1;
            this.m_SelectPathButton.Text = "...";
            this.m_SelectPathButton.UseVisualStyleBackColor = true;
            this.m_SelectPathButton.Click += new System.EventHandler(this.m_SelectPathButton_Click);
            // 
            // m_ResetToDefaultButton
            // 
            this.m_ResetToDefaultButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ResetToDefaultButton.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.m_ResetToDefaultButton, 3);
            this.m_ResetToDefaultButton.Location = new System.Drawing.Point(358, 32);
            this.m_ResetToDefaultButton.Name = "m_ResetToDefaultButton";
            this.m_ResetToDefaultButton.Padding = new System.Windows.Forms.Padding(3);
            this.m_ResetToDefaultButton.Size = new System.Drawing.Size(100, 29);
            this.m_ResetToDefaultButton.TabIndex = 0;
            this.m_ResetToDefaultButton.Text = "Reset to Default";
            this.m_ResetToDefaultButton.UseVisualStyleBackColor = true;
            this.m_ResetToDefaultButton.Click += new System.EventHandler(this.m_ResetToDefaultButton_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.m_CustomPathLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_SelectPathButton, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_CustomPathTextBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.textBox1, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.textBoxFreeSpaceLevel, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.m_ResetToDefaultButton, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(461, 136);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Location = new System.Drawing.Point(178, 113);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(240, 20);
            this.textBox1.TabIndex = 4;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 110);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(169, 26);
            this.label1.TabIndex = 5;
            this.label1.Text = "Workset inactive threshold (Days):";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.toolTip1.SetToolTip(this.label1, "Number of days a workset must remain unmodified before it is listed as an inactive workset.");
            //
            // label2
            //
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                                                        | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 84);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(136, 26);
            this.label2.TabIndex = 6;
            this.label2.Text = "Free Space threshold (MB):";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.toolTip1.SetToolTip(this.label2, "System will give a warning if free space is below threshold. \r\nValue in Mega Bytes.");
            //
            // textBoxFreeSpaceLevel
            //
            this.textBoxFreeSpaceLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxFreeSpaceLevel.Location = new System.Drawing.Point(178, 87);
            this.textBoxFreeSpaceLevel.Name = "textBoxFreeSpaceLevel";
            this.textBoxFreeSpaceLevel.Size = new System.Drawing.Size(240, 20);
            this.textBoxFreeSpaceLevel.TabIndex = 7;
            this.textBoxFreeSpaceLevel.Text = "100";
            this.textBoxFreeSpaceLevel.TextChanged += new System.EventHandler(this.textBoxFreeSpaceLevel_TextChanged);
            // 
            // DownloadPathOptionsPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSize = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "DownloadPathOptionsPanel";
            this.Size = new System.Drawing.Size(461, 136);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion

    }
}

/*
 * Maps the window capture settings onto the panel's combo boxes and folder label, and back.
 * InitPanel turns the stored clipboard text "Clipboard", "Clipboard&Folder" or "Folder" into combo
 * indices 0 to 2, turns the notification flag into On or Off, and falls back to the Personal
 * folder when the stored path is blank. UpdateAppSettings does the reverse mapping. When a mode
 * that saves to a folder is chosen, it keeps showing the folder dialog until the label names an
 * existing directory, then writes all four values to Settings.Default.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.Core.UI
{
    public class WindowCaptureOptionsPanel : OptionsPanel
    {
        #region variables

        private IContainer components;
        private Label lblImageFormat;
        private ComboBox cmbImageFormat;
        private Label lblClipboard;
        private ComboBox cmbClipboard;
        private Label lblSaveToFolder;
        private Label lblNotifications;
        private ComboBox cmbNotifications;
        private FolderBrowserDialog folderChooserDlg;
        private Label lblSaveToFolderValue;
        private Button btnBrowse;

        #endregion

        #region constructor

        public WindowCaptureOptionsPanel()
            : base(Settings.Default)
        {
            InitializeComponent();

            // Paints through an off-screen buffer to reduce flicker when the panel redraws.
            SetStyle(ControlStyles.DoubleBuffer, true);
        }

        #endregion

        #region event handlers

        #region base class event handlers

        public override bool StartupInit()
        {
            InitPanel();

            return base.StartupInit();
        }

        public override bool Reset()
        {
            InitPanel();
            return base.Reset();
        }

        #endregion

        #region own event handlers

        private void InitPanel()
        {
            // Menu and header text are set again on every init, matching what InitializeComponent
            // assigns.
            MenuText = Resources.Windows;
            HeaderText = Resources.WindowsCapture;

            Settings sets = Settings.Default;
            cmbImageFormat.SelectedItem = sets.CaptureWindow_ImageFormat;

            string clipboard = sets.CaptureWindow_Clipboard;
            // Unrecognised stored text falls to index 0, the same as "Clipboard"; for example,
            // "Folder" gives 2.
            cmbClipboard.SelectedIndex = (clipboard.Equals("Clipboard") == true) ? 0 : (clipboard.Equals("Clipboard&Folder") == true) ? 1 : (clipboard.Equals("Folder") == true) ? 2 : 0;

            lblSaveToFolderValue.Text = sets.CaptureWindow_FolderPath;
            // just double-check folder path valid...
            if (string.IsNullOrEmpty(lblSaveToFolderValue.Text.Trim()))
            {
                // A blank or whitespace-only path is shown as the user's Personal folder.
                lblSaveToFolderValue.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            // Index 0 is "On" and index 1 is "Off" in the combo box.
            cmbNotifications.SelectedIndex = (sets.CaptureWindow_Notifications == true) ? 0 : 1;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            BrowseForSaveFolder();
        }

        private void BrowseForSaveFolder()
        {
            // Only an OK result changes the label; cancelling keeps the previous path.
            DialogResult result = folderChooserDlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                // ok they selected a folder... 
                lblSaveToFolderValue.Text = folderChooserDlg.SelectedPath;
            }
        }

        public override bool UpdateAppSettings()
        {
            string imageFormat = (string) cmbImageFormat.SelectedItem;
            // Inverse of the mapping in InitPanel; an index of -1 or above 2 yields "Clipboard".
            string clipboard = (cmbClipboard.SelectedIndex == 0) ?
                "Clipboard" : (cmbClipboard.SelectedIndex == 1) ?
                "Clipboard&Folder" : (cmbClipboard.SelectedIndex == 2) ?
                    "Folder" : "Clipboard";

            // Modes 1 and 2 need an existing folder, so the dialog is repeated until
            // lblSaveToFolderValue names one; mode 0 skips the check.
            if (clipboard.Equals("Clipboard") == false && Directory.Exists(lblSaveToFolderValue.Text) == false)
            {
                // no folder selected, but the user probably changed the cmbClipboard setting...
                while (Directory.Exists(lblSaveToFolderValue.Text) == false)
                {
                    // so keep checking the folder path and if 
                    //  - empty or invalid, pop up our folderChooserDlg to let them pick...
                    BrowseForSaveFolder();
                }
            }

            bool notifications = (cmbNotifications.SelectedIndex == 0) ? true : false;

            Settings sets = Settings.Default;
            sets.CaptureWindow_ImageFormat = imageFormat;
            sets.CaptureWindow_Clipboard = clipboard;
            sets.CaptureWindow_FolderPath = lblSaveToFolderValue.Text;
            // as per other code, make sure this is a valid setting when you see it!
            if (string.IsNullOrEmpty(sets.CaptureWindow_FolderPath.Trim()))
            {
                sets.CaptureWindow_FolderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            sets.CaptureWindow_Notifications = notifications;

            // The changes stay in Settings.Default; nothing here calls Save.
            return true;
        }

        #endregion

        #endregion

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

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            lblImageFormat = new System.Windows.Forms.Label();
            cmbImageFormat = new System.Windows.Forms.ComboBox();
            lblClipboard = new System.Windows.Forms.Label();
            cmbClipboard = new System.Windows.Forms.ComboBox();
            lblSaveToFolder = new System.Windows.Forms.Label();
            lblNotifications = new System.Windows.Forms.Label();
            cmbNotifications = new System.Windows.Forms.ComboBox();
            folderChooserDlg = new System.Windows.Forms.FolderBrowserDialog();
            lblSaveToFolderValue = new System.Windows.Forms.Label();
            btnBrowse = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // lblImageFormat
            // 
            lblImageFormat.AutoSize = true;
            lblImageFormat.Location = new System.Drawing.Point(3, 6);
            lblImageFormat.Name = "lblImageFormat";
            lblImageFormat.Size = new System.Drawing.Size(74, 13);
            lblImageFormat.TabIndex = 0;
            lblImageFormat.Text = Cyvovo.Novapoint.Properties.Resources.ImageFormat;
            // 
            // cmbImageFormat
            // 
            cmbImageFormat.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right;
            cmbImageFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbImageFormat.FormattingEnabled = true;
            cmbImageFormat.Items.AddRange(new object[] {
            "PNG",
            "JPG",
            "GIF",
            "BMP",
            "PDF"});
            cmbImageFormat.Location = new System.Drawing.Point(222, 3);
            cmbImageFormat.Name = "cmbImageFormat";
            cmbImageFormat.Size = new System.Drawing.Size(278, 21);
            cmbImageFormat.TabIndex = 1;
            // 
            // lblClipboard
            // 
            lblClipboard.AutoSize = true;
            lblClipboard.Location = new System.Drawing.Point(3, 35);
            lblClipboard.Name = "lblClipboard";
            lblClipboard.Size = new System.Drawing.Size(54, 13);
            lblClipboard.TabIndex = 4;
            lblClipboard.Text = Cyvovo.Novapoint.Properties.Resources.Clipboard;
            // 
            // cmbClipboard
            // 
            cmbClipboard.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right;
            cmbClipboard.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbClipboard.FormattingEnabled = true;
            cmbClipboard.Items.AddRange(new object[] {
            Cyvovo.Novapoint.Properties.Resources.SaveToClipboardOnly,
            Cyvovo.Novapoint.Properties.Resources.SaveToBothClipboardAndFolder,
            Cyvovo.Novapoint.Properties.Resources.SaveToFolderOnly});
            cmbClipboard.Location = new System.Drawing.Point(222, 32);
            cmbClipboard.Name = "cmbClipboard";
            cmbClipboard.Size = new System.Drawing.Size(278, 21);
            cmbClipboard.TabIndex = 5;
            // 
            // lblSaveToFolder
            // 
            lblSaveToFolder.AutoSize = true;
            lblSaveToFolder.Location = new System.Drawing.Point(3, 62);
            lblSaveToFolder.Name = "lblSaveToFolder";
            lblSaveToFolder.Size = new System.Drawing.Size(76, 13);
            lblSaveToFolder.TabIndex = 6;
            lblSaveToFolder.Text = Cyvovo.Novapoint.Properties.Resources.SaveToFolder;
            // 
            // lblNotifications
            // 
            lblNotifications.AutoSize = true;
            lblNotifications.Location = new System.Drawing.Point(3, 89);
            lblNotifications.Name = "lblNotifications";
            lblNotifications.Size = new System.Drawing.Size(68, 13);
            lblNotifications.TabIndex = 8;
            lblNotifications.Text = Cyvovo.Novapoint.Properties.Resources.Notifications;
            // 
            // cmbNotifications
            // 
            cmbNotifications.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right;
            cmbNotifications.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbNotifications.FormattingEnabled = true;
            cmbNotifications.Items.AddRange(new object[] {
            "On",
            "Off"});
            cmbNotifications.Location = new System.Drawing.Point(222, 86);
            cmbNotifications.Name = "cmbNotifications";
            cmbNotifications.Size = new System.Drawing.Size(278, 21);
            cmbNotifications.TabIndex = 9;
            // 
            // lblSaveToFolderValue
            // 
            lblSaveToFolderValue.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right);
            lblSaveToFolderValue.Location = new System.Drawing.Point(222, 60);
            lblSaveToFolderValue.Name = "lblSaveToFolderValue";
            lblSaveToFolderValue.Size = new System.Drawing.Size(229, 20);
            lblSaveToFolderValue.TabIndex = 0;
            // 
            // btnBrowse
            // 
            btnBrowse.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            btnBrowse.Location = new System.Drawing.Point(457, 59);
            btnBrowse.Name = "btnBrowse";
            btnBrowse.Size = new System.Drawing.Size(43, 21);
            btnBrowse.TabIndex = 1;
            btnBrowse.Text = "...";
            btnBrowse.UseVisualStyleBackColor = true;
            btnBrowse.Click += new System.EventHandler(btnBrowse_Click);
            // 
            // WindowCaptureOptionsPanel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(btnBrowse);
            Controls.Add(lblSaveToFolderValue);
            Controls.Add(cmbNotifications);
            Controls.Add(lblNotifications);
            Controls.Add(lblSaveToFolder);
            Controls.Add(cmbClipboard);
            Controls.Add(lblClipboard);
            Controls.Add(cmbImageFormat);
            Controls.Add(lblImageFormat);
            HeaderText = Cyvovo.Novapoint.Properties.Resources.WindowsCapture;
            MenuText = Cyvovo.Novapoint.Properties.Resources.Windows;
            Name = "WindowCaptureOptionsPanel";
            Size = new System.Drawing.Size(503, 111);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

    }
}

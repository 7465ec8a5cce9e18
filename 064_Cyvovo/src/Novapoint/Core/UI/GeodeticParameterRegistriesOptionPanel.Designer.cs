using Quadri.GeodeticParameters;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.Core.UI
{
    public class GeodeticParameterRegistriesOptionPanel : OptionsPanel
    {
        bool m_InternalUpdate = false;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        protected System.Windows.Forms.TableLayoutPanel primaryTableLayoutPanel;
        protected System.Windows.Forms.FlowLayoutPanel flowLayoutPanelAsRow1;
        protected System.Windows.Forms.FlowLayoutPanel flowLayoutPanelAsRow2;
        protected System.Windows.Forms.FlowLayoutPanel flowLayoutPanelAsRow3;
        protected System.Windows.Forms.FlowLayoutPanel flowLayoutPanelAsRow4;
        protected System.Windows.Forms.FlowLayoutPanel flowLayoutPanelAsRow5;
        private Label labelHeading;
        private CheckedListBox checkedListBoxFilelist;
        private Label labelNoFilesFound;
        private FileSystemWatcher FileWatcherNovapointPath;
        private FileSystemWatcher FileWatcherUserPath;
        public static event EventHandler FileSelectionChanged;
        private Label label1;
        private TextBox textBoxUserPath;
        private TextBox textBoxInstalledPath;

        public GeodeticParameterRegistriesOptionPanel()
            : base(Settings.Default)
        {
            this.InitializeComponent();
            HeaderText = Cyvovo.Novapoint.Properties.Resources.GeodeticParameterRegistriesOptionPanel_HeaderText;
            MenuText = Cyvovo.Novapoint.Properties.Resources.OptionsCategory_SpatialReferenceSystem;
            this.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        }

        private void OnFileSelectionChanged()
        {
            if (FileSelectionChanged != null)
                FileSelectionChanged(this, new EventArgs());
        }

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

        protected override bool Save()
        {
            // Update the registry manager so that the updated dataset will be used.
            GeodeticParametersContainer.CreateDelayed();
            return base.Save();
        }

        private void InitPanel()
        {
            GeodeticParameterManager.GeodeticParameterRegistriesToIgnore = Settings.Default.GeodeticParameterRegistriesToIgnore;
            this.textBoxInstalledPath.Text = Cyvovo.Novapoint.Core.NovapointConfiguration.GeodeticParameterRegistriesFolder;
            this.textBoxUserPath.Text = Cyvovo.Novapoint.Core.NovapointConfiguration.GeodeticParameterRegistriesCurrentConfigFolder;
            textBoxInstalledPath.BackColor = this.BackColor;
            textBoxUserPath.BackColor = this.BackColor;

            FillCheckedListBoxFilelist();
            FileWatcherNovapointPath.Path = NovapointConfiguration.GeodeticParameterRegistriesFolder;
            FileWatcherNovapointPath.EnableRaisingEvents = true;
            if (System.IO.Directory.Exists(NovapointConfiguration.GeodeticParameterRegistriesCurrentConfigFolder)){
                FileWatcherUserPath.Path = NovapointConfiguration.GeodeticParameterRegistriesCurrentConfigFolder;
                FileWatcherUserPath.EnableRaisingEvents = true;
            }
        }


        private void FileWatcher_Renamed(object sender, System.IO.RenamedEventArgs e)
        {
            FileWatcher_Changed(sender, new FileSystemEventArgs(WatcherChangeTypes.Renamed, e.OldFullPath, e.Name));
        }

        private void FileWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            FillCheckedListBoxFilelist();
            SaveFilesToIgnore();

            OnFileSelectionChanged();
            this.Cursor = Cursors.Default;
        }

        private void checkedListBox1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (m_InternalUpdate == false)
            {
                this.Cursor = Cursors.WaitCursor;
                SaveFilesToIgnore(e);

                OnFileSelectionChanged();
                this.Cursor = Cursors.Default;
            }
        }

        private void FillCheckedListBoxFilelist()
        {
            m_InternalUpdate = true;

            this.checkedListBoxFilelist.Items.Clear();
            //Get all registries on disc (except those already selected)
            if (GeodeticParameterManager.GeodeticParameterRegistriesOnDiscExceptPreSelections.Length != 0)
            {
                this.labelNoFilesFound.Visible = false;
                foreach (string file in GeodeticParameterManager.GeodeticParameterRegistriesOnDiscExceptPreSelections)
                {
                    bool isChecked = true;
                    foreach (string fileMarkup in GeodeticParameterManager.GeodeticParameterRegistries)
                    {
                        if (string.Compare(file, fileMarkup, true) == 0)
                        {
                            isChecked = false;
                        }
                    }
                    this.checkedListBoxFilelist.Items.Add(file, !isChecked);
                }
            }
            else
            {
                this.labelNoFilesFound.Visible = true;
            }
            m_InternalUpdate = false;
        }

        private void SaveFilesToIgnore()
        {
            if (checkedListBoxFilelist.Items.Count > 0)
            {
                CheckState currentState = CheckState.Checked;
                if (checkedListBoxFilelist.GetItemChecked(0) == false)
                {
                    currentState = CheckState.Unchecked;
                }
                SaveFilesToIgnore(new ItemCheckEventArgs(0, currentState, currentState));
            }
        }

        private void SaveFilesToIgnore(ItemCheckEventArgs e)
        {
            string StrFilesToIgnore = "";
            for (int i = 0; i < checkedListBoxFilelist.Items.Count; i++)
            {
                bool ischecked = checkedListBoxFilelist.GetItemChecked(i);
                if (i == e.Index)
                {
                    ischecked = e.NewValue == CheckState.Checked;
                }

                if (ischecked==false)
                {
                    if (StrFilesToIgnore.Length > 0)
                        StrFilesToIgnore += ";";

                    StrFilesToIgnore += checkedListBoxFilelist.Items[i]?.ToString();
                }
            }
            if (string.Compare(Settings.Default.GeodeticParameterRegistriesToIgnore, StrFilesToIgnore) != 0)
                Settings.Default.GeodeticParameterRegistriesToIgnore = StrFilesToIgnore;
            GeodeticParameterManager.GeodeticParameterRegistriesToIgnore = StrFilesToIgnore;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            int rowHeight = 16;
            int rowHeightScaled = ScaleHelper.ScaleValue(rowHeight, this);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeodeticParameterRegistriesOptionPanel));
            this.primaryTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanelAsRow1 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanelAsRow2 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanelAsRow3 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanelAsRow4 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanelAsRow5 = new System.Windows.Forms.FlowLayoutPanel();
            this.labelHeading = new System.Windows.Forms.Label();
            this.checkedListBoxFilelist = new System.Windows.Forms.CheckedListBox();
            this.labelNoFilesFound = new System.Windows.Forms.Label();
            this.FileWatcherNovapointPath = new System.IO.FileSystemWatcher();
            this.FileWatcherUserPath = new System.IO.FileSystemWatcher();
            this.textBoxUserPath = new System.Windows.Forms.TextBox();
            this.textBoxInstalledPath = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.FileWatcherNovapointPath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FileWatcherUserPath)).BeginInit();
            this.primaryTableLayoutPanel.SuspendLayout();
            this.flowLayoutPanelAsRow1.SuspendLayout();
            this.flowLayoutPanelAsRow2.SuspendLayout();
            this.flowLayoutPanelAsRow3.SuspendLayout();
            this.flowLayoutPanelAsRow4.SuspendLayout();
            this.flowLayoutPanelAsRow5.SuspendLayout();
            this.SuspendLayout();
            // 
            // primaryTableLayoutPanel
            // 
            this.primaryTableLayoutPanel.AutoSize = true;
            this.primaryTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.primaryTableLayoutPanel.ColumnCount = 1;
            this.primaryTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.primaryTableLayoutPanel.Controls.Add(this.flowLayoutPanelAsRow1, 0, 0);
            this.primaryTableLayoutPanel.Controls.Add(this.flowLayoutPanelAsRow2, 0, 1);
            this.primaryTableLayoutPanel.Controls.Add(this.flowLayoutPanelAsRow3, 0, 2);
            this.primaryTableLayoutPanel.Controls.Add(this.flowLayoutPanelAsRow4, 0, 3);
            this.primaryTableLayoutPanel.Controls.Add(this.flowLayoutPanelAsRow5, 0, 4);
            this.primaryTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.primaryTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.primaryTableLayoutPanel.Name = "tableLayoutPanel1";
            this.primaryTableLayoutPanel.RowCount = 7;
            this.primaryTableLayoutPanel.SetRowSpan(this.flowLayoutPanelAsRow5, 3);
            this.primaryTableLayoutPanel.Size = new System.Drawing.Size(1300, rowHeightScaled * this.primaryTableLayoutPanel.RowCount);
            this.primaryTableLayoutPanel.TabIndex = 0;
            // 
            // flowLayoutPanelAsRow1
            // 
            this.flowLayoutPanelAsRow1.Controls.Add(this.label1);
            this.flowLayoutPanelAsRow1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelAsRow1.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanelAsRow1.Name = "flowLayoutPanelAsRow1";
            this.flowLayoutPanelAsRow1.Size = new System.Drawing.Size(794, rowHeightScaled);
            this.flowLayoutPanelAsRow1.TabIndex = 2;
            // 
            // flowLayoutPanelAsRow2
            // 
            this.flowLayoutPanelAsRow2.Controls.Add(this.textBoxUserPath);
            this.flowLayoutPanelAsRow2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelAsRow2.Location = new System.Drawing.Point(3, 43);
            this.flowLayoutPanelAsRow2.Name = "flowLayoutPanelAsRow2";
            this.flowLayoutPanelAsRow2.Size = new System.Drawing.Size(794, rowHeightScaled);
            this.flowLayoutPanelAsRow2.TabIndex = 3;
            // 
            // flowLayoutPanelAsRow3
            // 
            this.flowLayoutPanelAsRow3.Controls.Add(this.textBoxInstalledPath);
            this.flowLayoutPanelAsRow3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelAsRow3.Location = new System.Drawing.Point(3, 83);
            this.flowLayoutPanelAsRow3.Name = "flowLayoutPanelAsRow3";
            this.flowLayoutPanelAsRow3.Size = new System.Drawing.Size(794, rowHeightScaled);
            this.flowLayoutPanelAsRow3.TabIndex = 4;
            // 
            // flowLayoutPanelAsRow4
            // 
            this.flowLayoutPanelAsRow4.Controls.Add(this.labelHeading);
            this.flowLayoutPanelAsRow4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelAsRow4.Location = new System.Drawing.Point(3, 123);
            this.flowLayoutPanelAsRow4.Name = "flowLayoutPanelAsRow4";
            this.flowLayoutPanelAsRow4.Size = new System.Drawing.Size(794, rowHeightScaled);
            this.flowLayoutPanelAsRow4.TabIndex = 5;
            // 
            // flowLayoutPanelAsRow5
            // 
            this.flowLayoutPanelAsRow5.Controls.Add(this.checkedListBoxFilelist);
            this.flowLayoutPanelAsRow5.Controls.Add(this.labelNoFilesFound);
            this.flowLayoutPanelAsRow5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelAsRow5.Location = new System.Drawing.Point(3, 163);
            this.flowLayoutPanelAsRow5.Name = "flowLayoutPanelAsRow5";
            this.flowLayoutPanelAsRow5.Size = new System.Drawing.Size(794, rowHeightScaled*5);
            this.flowLayoutPanelAsRow5.TabIndex = 6;
            // 
            // labelHeading
            // 
            resources.ApplyResources(this.labelHeading, "labelHeading");
            this.labelHeading.Name = "labelHeading";
            this.labelHeading.Font = new Font(this.labelHeading.Font, FontStyle.Bold);
            // 
            // checkedListBoxFilelist
            // 
            resources.ApplyResources(this.checkedListBoxFilelist, "checkedListBoxFilelist");
            this.checkedListBoxFilelist.Location = new System.Drawing.Point(0, 0);
            this.checkedListBoxFilelist.AutoSize = true;
            this.checkedListBoxFilelist.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkedListBoxFilelist.FormattingEnabled = true;
            this.checkedListBoxFilelist.Name = "checkedListBoxFilelist";
            this.checkedListBoxFilelist.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBox1_ItemCheck);
            // 
            // labelNoFilesFound
            // 
            resources.ApplyResources(this.labelNoFilesFound, "labelNoFilesFound");
            this.labelNoFilesFound.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelNoFilesFound.Name = "labelNoFilesFound";
            //
            // FileWatcherNovapointPath
            //
            this.FileWatcherNovapointPath.EnableRaisingEvents = true;
            this.FileWatcherNovapointPath.NotifyFilter = ((System.IO.NotifyFilters)((System.IO.NotifyFilters.FileName | System.IO.NotifyFilters.LastWrite)));
            this.FileWatcherNovapointPath.SynchronizingObject = this;
            this.FileWatcherNovapointPath.Changed += new System.IO.FileSystemEventHandler(this.FileWatcher_Changed);
            this.FileWatcherNovapointPath.Created += new System.IO.FileSystemEventHandler(this.FileWatcher_Changed);
            this.FileWatcherNovapointPath.Deleted += new System.IO.FileSystemEventHandler(this.FileWatcher_Changed);
            this.FileWatcherNovapointPath.Renamed += new System.IO.RenamedEventHandler(this.FileWatcher_Renamed);
            //
            // FileWatcherUserPath
            //
            this.FileWatcherUserPath.EnableRaisingEvents = true;
            this.FileWatcherUserPath.NotifyFilter = ((System.IO.NotifyFilters)((System.IO.NotifyFilters.FileName | System.IO.NotifyFilters.LastWrite)));
            this.FileWatcherUserPath.SynchronizingObject = this;
            this.FileWatcherUserPath.Changed += new System.IO.FileSystemEventHandler(this.FileWatcher_Changed);
            this.FileWatcherUserPath.Created += new System.IO.FileSystemEventHandler(this.FileWatcher_Changed);
            this.FileWatcherUserPath.Deleted += new System.IO.FileSystemEventHandler(this.FileWatcher_Changed);
            this.FileWatcherUserPath.Renamed += new System.IO.RenamedEventHandler(this.FileWatcher_Renamed);
            // 
            // textBoxUserPath
            // 
            resources.ApplyResources(this.textBoxUserPath, "textBoxUserPath");
            this.textBoxUserPath.Width = this.primaryTableLayoutPanel.Width;
            this.textBoxUserPath.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxUserPath.Dock = DockStyle.Fill;
            this.textBoxUserPath.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxUserPath.Name = "textBoxUserPath";
            this.textBoxUserPath.ReadOnly = true;
            // 
            // textBoxInstalledPath
            // 
            resources.ApplyResources(this.textBoxInstalledPath, "textBoxInstalledPath");
            this.textBoxInstalledPath.Width = this.primaryTableLayoutPanel.Width;
            this.textBoxInstalledPath.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxInstalledPath.Dock = DockStyle.Fill;
            this.textBoxInstalledPath.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxInstalledPath.Name = "textBoxInstalledPath";
            this.textBoxInstalledPath.ReadOnly = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.Font = new Font(this.label1.Font, FontStyle.Bold);
            // 
            // GeodeticParameterRegistriesOptionPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.primaryTableLayoutPanel);
            this.Name = "GeodeticParameterRegistriesOptionPanel";
            this.HeaderText = "Geodetic Parameter Registries";
            this.MenuText = "Spatial reference system";
            ((System.ComponentModel.ISupportInitialize)(this.FileWatcherNovapointPath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FileWatcherUserPath)).EndInit();
            this.primaryTableLayoutPanel.ResumeLayout(false);
            this.primaryTableLayoutPanel.PerformLayout();
            this.flowLayoutPanelAsRow1.ResumeLayout(false);
            this.flowLayoutPanelAsRow1.PerformLayout();
            this.flowLayoutPanelAsRow2.ResumeLayout(false);
            this.flowLayoutPanelAsRow2.PerformLayout();
            this.flowLayoutPanelAsRow3.ResumeLayout(false);
            this.flowLayoutPanelAsRow3.PerformLayout();
            this.flowLayoutPanelAsRow4.ResumeLayout(false);
            this.flowLayoutPanelAsRow4.PerformLayout();
            this.flowLayoutPanelAsRow5.ResumeLayout(false);
            this.flowLayoutPanelAsRow5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}

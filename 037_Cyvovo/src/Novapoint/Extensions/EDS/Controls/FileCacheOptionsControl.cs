/*
 * Shows and edits the file cache settings: the folder, the maximum size in MB, and an age choice
 * for deleting files. Every figure shown comes from the object returned by
 * FileCacheManager.Instance. Each action (load, refresh, folder change, delete) first calls
 * scanCacheFolder and then refresh, which redraws a two-slice pie chart from CacheUsage. Dragging
 * the size bar sends the new maximum to the manager at once. UpdateAppSettings is the only step
 * that copies the chosen values into FileCacheSettings.Default.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Extensions.EDS.Properties;
using log4net;
using System.IO;

namespace Cyvovo.Novapoint.Extensions.EDS.Controls
{
    public partial class FileCacheOptionsControl : OptionsPanel
    {
        #region Fields

        static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
       
        /// <summary>
        /// The object from FileCacheManager.Instance; CachePath and CacheMaxSize are written to it
        /// directly while the user edits, before UpdateAppSettings runs.
        /// </summary>
        FileCacheManager _cacheManager;

        #endregion
        #region Constructor

        public FileCacheOptionsControl()
            : base(FileCacheSettings.Default)
        {
            InitializeComponent();
            // Point 1 is the "Used" slice and point 0 the "Available" slice, matching the labels
            // set up in InitializeComponent.
            usageChart.Series[0].Points[1].Color = System.Drawing.Color.RoyalBlue;
            usageChart.Series[0].Points[0].Color = System.Drawing.Color.YellowGreen;

            MenuText = Resources.CacheOptionsHeader;
            HeaderText = Resources.CacheOptionsHeader;

            _cacheManager = FileCacheManager.Instance;
            _cacheManager.scanCacheFolder();
            cachePathBox.Text = _cacheManager.CachePath;
            folderBrowserDialog1.ShowNewFolderButton = true;
            folderBrowserDialog1.SelectedPath = _cacheManager.CachePath;

            // The saved size in MB must lie in the bar's 512..65536 range set in
            // InitializeComponent.
            cacheSizeBar.Value = FileCacheSettings.Default.CacheSize;
            // MaxLivingTime is stored as a combo index, not as days, so it must fall within the
            // eight items.
            lastTimeComboBox.SelectedIndex = FileCacheSettings.Default.MaxLivingTime;

            // Sizes under 1024 MB show as MB; larger ones are converted, e.g. 2560 becomes "2.50
            // GB".
            if (cacheSizeBar.Value < 1024)
            {
                label5.Text = cacheSizeBar.Value.ToString() + " MB";
            }
            else
            {
                label5.Text = string.Format("{0:0.00}", (cacheSizeBar.Value / 1024.0)) + " GB";
            }
            usageChart.Series[0].Points[1].YValues[0] = _cacheManager.CacheUsage;
            usageLabel.Text = string.Format(Strings.CacheUsage, _cacheManager.CacheUsage);

        }

        #endregion

        #region OptionsPanel Implementation

        public override bool UpdateAppSettings()
        {
            // The path is saved only if the folder exists, but size and age index are saved in
            // every case.
            if(Directory.Exists(cachePathBox.Text))
            {
                FileCacheSettings.Default.CachePath = cachePathBox.Text;
            }
            FileCacheSettings.Default.CacheSize = cacheSizeBar.Value;
            FileCacheSettings.Default.MaxLivingTime = lastTimeComboBox.SelectedIndex;
            return base.UpdateAppSettings();
        }

        #endregion

        #region Eventhandling

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void on_refreshClick(object sender, EventArgs e)
        {
            _cacheManager.scanCacheFolder();
            refresh();
        }

        private void refresh()
        {
            // CacheUsage is used as a percentage, so the two slices add up to 100; e.g. 30 gives
            // 70 available and 30 used.
            usageChart.Series[0].Points[0].YValues[0] = 100 - _cacheManager.CacheUsage;
            usageChart.Series[0].Points[1].YValues[0] = _cacheManager.CacheUsage;
            usageChart.Invalidate();
            usageLabel.Text = string.Format(Strings.CacheUsage, _cacheManager.CacheUsage);
            // Above 100 percent both slices turn red and the error label appears; any later value
            // of 100 or less restores the normal colours.
            if(_cacheManager.CacheUsage> 100)
            {
                usageChart.Series[0].Points[1].Color = System.Drawing.Color.Red;
                usageChart.Series[0].Points[0].Color = System.Drawing.Color.Red;
                errorLabel.Visible = true;
            }
            else
            {
                usageChart.Series[0].Points[1].Color = System.Drawing.Color.RoyalBlue;
                usageChart.Series[0].Points[0].Color = System.Drawing.Color.YellowGreen;
                errorLabel.Visible = false;
            }
        }

        private void on_ChangeClicked(object sender, EventArgs e)
        {
            if (DialogResult.OK == folderBrowserDialog1.ShowDialog())
            {
                cachePathBox.Text = folderBrowserDialog1.SelectedPath;
                // The manager gets the new path before isValidCachePath is checked; when that
                // check fails, the chart keeps its earlier figures.
                _cacheManager.CachePath = cachePathBox.Text;
                if(_cacheManager.isValidCachePath())
                {
                    _cacheManager.scanCacheFolder();
                    refresh();
                }
            }
        }

        private void textBox1_ControlAdded(object sender, ControlEventArgs e)
        {

        }

        private void label2_Click(object sender, EventArgs e)
        {

        }

        private void trackBar1_Scroll(object sender, EventArgs e)
        {
            if (cacheSizeBar.Value < 1024)
            {
                label5.Text = cacheSizeBar.Value.ToString() + " MB";
            }
            else
            {
                label5.Text = string.Format("{0:0.00}", (cacheSizeBar.Value / 1024.0)) + " GB";
            }
            // The new maximum goes to the manager straight away; refresh then redraws from the
            // current CacheUsage without rescanning the folder.
            _cacheManager.CacheMaxSize = cacheSizeBar.Value;
            refresh();
        }

        private void cachePathBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!Directory.Exists(cachePathBox.Text))
            {
                // Cancelling Validating keeps focus in the box while its text is not an existing
                // directory.
                e.Cancel = true;
                
            }
        }

        private void cachePathBox_Validated(object sender, EventArgs e)
        {
           
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show(Strings.DeleteFilesQuestion,Strings.DeleteFileQuestionTitle, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                var selectedValue = lastTimeComboBox.SelectedItem.ToString();
                int index = lastTimeComboBox.SelectedIndex;
                int daysToDelete = 0;
                
                // Maps the combo index to an age in days, e.g. index 2 gives 15; index 7 passes 0.
                switch(index)
                {
                    case 0:
                        daysToDelete = 1;
                        break;
                    case 1:
                        daysToDelete = 3;
                        break;
                    case 2:
                        daysToDelete = 15;
                        break;
                    case 3:
                        daysToDelete = 30;
                        break;
                    case 4:
                        daysToDelete = 90;
                        break;
                    case 5:
                        daysToDelete = 180;
                        break;
                    case 6:
                        daysToDelete = 365;
                        break;
                    case 7:
                        daysToDelete = 0;
                        break;
                }
                var result = _cacheManager.deleteUnAccessedFiles(daysToDelete);
                // DeletedSize is divided by 1024 twice, so it is read as bytes; e.g. 1610612736
                // gives 1536 MB, which the next step turns into 1.50 GB.
                float deletedSize = result.DeletedSize / 1024.0f / 1024.0f;
                string unit = " MB";
                if(deletedSize >= 1024.0f)
                {
                    deletedSize /= 1024.0f;
                    unit = " GB";
                }
                
                // The access warning is shown in addition to the count message that follows, not
                // in place of it.
                if(result.HasAccessProblems)
                {
                    System.Windows.Forms.MessageBox.Show(Strings.CouldNotDelete, Strings.CouldNotDeleteTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                if(result.NumDeletedFiles > 0)
                {
                    System.Windows.Forms.MessageBox.Show(string.Format(Strings.DeletedFiles, result.NumDeletedFiles,deletedSize,unit), Strings.DeletedFilesTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(Strings.NoFilesDeleted, Strings.NoFilesDeletedTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                

                // Rescans after deleting so the chart and percentage reflect the files that are
                // left.
                _cacheManager.scanCacheFolder();
                refresh();
            }
        }

        private void FileCacheOptionsControl_Load(object sender, EventArgs e)
        {
            // Rescans on Load as well as in the constructor, so both slices are set from the
            // manager before the control is first shown.
            _cacheManager.scanCacheFolder();
            refresh();
        }


        #endregion

        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only during an explicit Dispose; base.Dispose
            // runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


    }
}

namespace Cyvovo.Novapoint.Extensions.EDS.Controls
{
    partial class FileCacheOptionsControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label locationLabel;
        private System.Windows.Forms.TextBox cachePathBox;
        private System.Windows.Forms.Label sizeLabel;
        private System.Windows.Forms.TrackBar cacheSizeBar;
        private System.Windows.Forms.Label usageLabel;
        private System.Windows.Forms.DataVisualization.Charting.Chart usageChart;
        private System.Windows.Forms.Button refreshButton;
        private System.Windows.Forms.Button changeButton;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox lastTimeComboBox;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.Label errorLabel;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileCacheOptionsControl));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint1 = new System.Windows.Forms.DataVisualization.Charting.DataPoint(100D, 100D);
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint2 = new System.Windows.Forms.DataVisualization.Charting.DataPoint(0D, 0D);
            this.locationLabel = new System.Windows.Forms.Label();
            this.cachePathBox = new System.Windows.Forms.TextBox();
            this.sizeLabel = new System.Windows.Forms.Label();
            this.cacheSizeBar = new System.Windows.Forms.TrackBar();
            this.usageLabel = new System.Windows.Forms.Label();
            this.usageChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.refreshButton = new System.Windows.Forms.Button();
            this.changeButton = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.label1 = new System.Windows.Forms.Label();
            this.lastTimeComboBox = new System.Windows.Forms.ComboBox();
            this.deleteButton = new System.Windows.Forms.Button();
            this.errorLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.cacheSizeBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.usageChart)).BeginInit();
            this.SuspendLayout();
            // 
            // locationLabel
            // 
            resources.ApplyResources(this.locationLabel, "locationLabel");
            this.locationLabel.Name = "locationLabel";
            // 
            // cachePathBox
            // 
            resources.ApplyResources(this.cachePathBox, "cachePathBox");
            this.cachePathBox.Name = "cachePathBox";
            this.cachePathBox.ReadOnly = true;
            this.cachePathBox.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.textBox1_ControlAdded);
            this.cachePathBox.Validating += new System.ComponentModel.CancelEventHandler(this.cachePathBox_Validating);
            this.cachePathBox.Validated += new System.EventHandler(this.cachePathBox_Validated);
            // 
            // sizeLabel
            // 
            resources.ApplyResources(this.sizeLabel, "sizeLabel");
            this.sizeLabel.Name = "sizeLabel";
            this.sizeLabel.Click += new System.EventHandler(this.label2_Click);
            // 
            // cacheSizeBar
            // 
            this.cacheSizeBar.LargeChange = 2048;
            resources.ApplyResources(this.cacheSizeBar, "cacheSizeBar");
            this.cacheSizeBar.Maximum = 65536;
            this.cacheSizeBar.Minimum = 512;
            this.cacheSizeBar.Name = "cacheSizeBar";
            this.cacheSizeBar.SmallChange = 16;
            this.cacheSizeBar.TickFrequency = 1024;
            this.cacheSizeBar.Value = 1024;
            this.cacheSizeBar.Scroll += new System.EventHandler(this.trackBar1_Scroll);
            // 
            // usageLabel
            // 
            resources.ApplyResources(this.usageLabel, "usageLabel");
            this.usageLabel.Name = "usageLabel";
            // 
            // usageChart
            // 
            this.usageChart.BackColor = System.Drawing.Color.Transparent;
            this.usageChart.BackSecondaryColor = System.Drawing.Color.White;
            chartArea1.Area3DStyle.Inclination = 40;
            chartArea1.Area3DStyle.LightStyle = System.Windows.Forms.DataVisualization.Charting.LightStyle.Realistic;
            chartArea1.BackColor = System.Drawing.Color.Transparent;
            chartArea1.Name = "ChartArea1";
            this.usageChart.ChartAreas.Add(chartArea1);
            legend1.BackColor = System.Drawing.Color.Transparent;
            legend1.Name = "Legend1";
            this.usageChart.Legends.Add(legend1);
            resources.ApplyResources(this.usageChart, "usageChart");
            this.usageChart.Name = "usageChart";
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Pie;
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            dataPoint1.CustomProperties = "PieLabelStyle=Disabled";
            dataPoint1.Label = Cyvovo.Novapoint.Extensions.EDS.Properties.Strings.Available;
            dataPoint2.CustomProperties = "PieLabelStyle=Disabled";
            dataPoint2.IsValueShownAsLabel = false;
            dataPoint2.Label = Cyvovo.Novapoint.Extensions.EDS.Properties.Strings.Used;
            series1.Points.Add(dataPoint1);
            series1.Points.Add(dataPoint2);
            this.usageChart.Series.Add(series1);
            // 
            // refreshButton
            // 
            resources.ApplyResources(this.refreshButton, "refreshButton");
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new System.EventHandler(this.on_refreshClick);
            // 
            // changeButton
            // 
            resources.ApplyResources(this.changeButton, "changeButton");
            this.changeButton.Name = "changeButton";
            this.changeButton.UseVisualStyleBackColor = true;
            this.changeButton.Click += new System.EventHandler(this.on_ChangeClicked);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lastTimeComboBox
            // 
            this.lastTimeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lastTimeComboBox.FormattingEnabled = true;
            this.lastTimeComboBox.Items.AddRange(new object[] {
            resources.GetString("lastTimeComboBox.Items"),
            resources.GetString("lastTimeComboBox.Items1"),
            resources.GetString("lastTimeComboBox.Items2"),
            resources.GetString("lastTimeComboBox.Items3"),
            resources.GetString("lastTimeComboBox.Items4"),
            resources.GetString("lastTimeComboBox.Items5"),
            resources.GetString("lastTimeComboBox.Items6"),
            resources.GetString("lastTimeComboBox.Items7")});
            resources.ApplyResources(this.lastTimeComboBox, "lastTimeComboBox");
            this.lastTimeComboBox.Name = "lastTimeComboBox";
            // 
            // deleteButton
            // 
            resources.ApplyResources(this.deleteButton, "deleteButton");
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // errorLabel
            // 
            resources.ApplyResources(this.errorLabel, "errorLabel");
            this.errorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.errorLabel.Name = "errorLabel";
            // 
            // FileCacheOptionsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.errorLabel);
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.lastTimeComboBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.changeButton);
            this.Controls.Add(this.refreshButton);
            this.Controls.Add(this.usageChart);
            this.Controls.Add(this.usageLabel);
            this.Controls.Add(this.cacheSizeBar);
            this.Controls.Add(this.sizeLabel);
            this.Controls.Add(this.cachePathBox);
            this.Controls.Add(this.locationLabel);
            this.Name = "FileCacheOptionsControl";
            this.Load += new System.EventHandler(this.FileCacheOptionsControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.cacheSizeBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.usageChart)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

/*
 * Options panel with one label and a text box bound to the StartupWindow setting, laid out in a
 * one-column table.
 */
using Cyvovo.Core.UI;

namespace Cyvovo.Novapoint.Core.UI
{
    public class StartupPanel : OptionsPanel
    {
        public StartupPanel():base(Cyvovo.Novapoint.Properties.Settings.Default)
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The table's single row gets a fixed height of 32 scaled by ScaleHelper for this control.
        /// </summary>
        private void InitializeComponent()
        {
            var c = 32;
            var height = Cyvovo.Core.UI.ScaleHelper.ScaleValue(c, this);
            
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartupPanel));
            this.primaryTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanelAsRow1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            this.primaryTableLayoutPanel.SuspendLayout();
            this.flowLayoutPanelAsRow1.SuspendLayout();

            // Forces table layout panel to position controls
            // so that they have minimal sizes instead of
            // having them grow to excess sizes
            this.primaryTableLayoutPanel.AutoSize = true;
            this.primaryTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            
            // 
            // primaryTableLayoutPanel
            // 
            this.primaryTableLayoutPanel.ColumnCount = 1;
            this.primaryTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.primaryTableLayoutPanel.Controls.Add(this.flowLayoutPanelAsRow1, 0, 0);
            this.primaryTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.primaryTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.primaryTableLayoutPanel.Name = "tableLayoutPanel1";
            this.primaryTableLayoutPanel.RowCount = 1;
            this.primaryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, height));
            this.primaryTableLayoutPanel.TabIndex = 0;
            this.primaryTableLayoutPanel.Padding = new System.Windows.Forms.Padding(0);
            this.primaryTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            // 
            // flowLayoutPanelAsRow1
            // 
            this.flowLayoutPanelAsRow1.Controls.Add(this.label1);
            this.flowLayoutPanelAsRow1.Controls.Add(this.textBox1);
            this.flowLayoutPanelAsRow1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanelAsRow1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelAsRow1.AutoSize = true;
            this.flowLayoutPanelAsRow1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanelAsRow1.Name = "flowLayoutPanelAsRow1";
            this.flowLayoutPanelAsRow1.TabIndex = 0;
            this.flowLayoutPanelAsRow1.Padding = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanelAsRow1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // textBox1
            // 
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::Cyvovo.Novapoint.Properties.Settings.Default, "StartupWindow", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textBox1.Name = "textBox1";
            this.textBox1.Text = global::Cyvovo.Novapoint.Properties.Settings.Default.StartupWindow;
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBox1.AutoSize = true;
            this.textBox1.Location = new System.Drawing.Point(0, 0);
            this.textBox1.Padding = new System.Windows.Forms.Padding(0);
            this.textBox1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            // 
            // StartupPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoSize = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.primaryTableLayoutPanel);
            this.HeaderText = global::Cyvovo.Novapoint.Properties.Resources.StartUpPanel_HeaderText;
            this.MenuText = global::Cyvovo.Novapoint.Properties.Resources.StartupPanel_MenuText;
            this.Name = "StartupPanel";
            this.primaryTableLayoutPanel.ResumeLayout(false);
            this.primaryTableLayoutPanel.PerformLayout();
            this.flowLayoutPanelAsRow1.ResumeLayout(false);
            this.flowLayoutPanelAsRow1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Variables
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label1;
        protected System.Windows.Forms.TableLayoutPanel primaryTableLayoutPanel;
        protected System.Windows.Forms.FlowLayoutPanel flowLayoutPanelAsRow1;
        #endregion
    }
}

namespace Cyvovo.Novapoint.Core.UI
{
  internal partial class GeodeticParametersSelectorUserControl
  {
    private System.ComponentModel.IContainer components;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeodeticParametersSelectorUserControl));
      this.labelHeadingText = new System.Windows.Forms.Label();
      this.listBoxCodesToShow = new System.Windows.Forms.ListBox();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.labelHeadingHideTheseValues = new System.Windows.Forms.Label();
      this.listBoxCodesToHide = new System.Windows.Forms.ListBox();
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this.buttonProperties = new System.Windows.Forms.Button();
      this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
      this.buttonHide = new System.Windows.Forms.Button();
      this.buttonShow = new System.Windows.Forms.Button();
      this.buttonReset = new System.Windows.Forms.Button();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.radioButtonSortByName = new System.Windows.Forms.RadioButton();
      this.radioButtonSortByNumber = new System.Windows.Forms.RadioButton();
      this.labelHeadingShowTheseVaules = new System.Windows.Forms.Label();
      this.labelWaitInfo = new System.Windows.Forms.Label();
      this.toolTip1 = new System.Windows.Forms.ToolTip();
      this.tableLayoutPanel1.SuspendLayout();
      this.tableLayoutPanel2.SuspendLayout();
      this.flowLayoutPanel2.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // labelHeadingText
      // 
      resources.ApplyResources(this.labelHeadingText, "labelHeadingText");
      this.labelHeadingText.Name = "labelHeadingText";
      // 
      // listBoxCodesToShow
      // 
      resources.ApplyResources(this.listBoxCodesToShow, "listBoxCodesToShow");
      this.listBoxCodesToShow.FormattingEnabled = true;
      this.listBoxCodesToShow.Name = "listBoxCodesToShow";
      this.listBoxCodesToShow.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.listBoxCodesToShow.SelectedIndexChanged += new System.EventHandler(this.listBoxCodesToShow_SelectedIndexChanged);
      this.listBoxCodesToShow.DoubleClick += new System.EventHandler(this.listBoxCodesToShow_DoubleClick);
      // 
      // tableLayoutPanel1
      // 
      resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
      this.tableLayoutPanel1.Controls.Add(this.labelHeadingHideTheseValues, 2, 0);
      this.tableLayoutPanel1.Controls.Add(this.listBoxCodesToShow, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.listBoxCodesToHide, 2, 1);
      this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 1);
      this.tableLayoutPanel1.Controls.Add(this.labelHeadingShowTheseVaules, 0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      // 
      // labelHeadingHideTheseValues
      // 
      resources.ApplyResources(this.labelHeadingHideTheseValues, "labelHeadingHideTheseValues");
      this.labelHeadingHideTheseValues.Name = "labelHeadingHideTheseValues";
      // 
      // listBoxCodesToHide
      // 
      resources.ApplyResources(this.listBoxCodesToHide, "listBoxCodesToHide");
      this.listBoxCodesToHide.FormattingEnabled = true;
      this.listBoxCodesToHide.Name = "listBoxCodesToHide";
      this.listBoxCodesToHide.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.listBoxCodesToHide.SelectedIndexChanged += new System.EventHandler(this.listBoxCodesToHide_SelectedIndexChanged);
      this.listBoxCodesToHide.DoubleClick += new System.EventHandler(this.listBoxCodesToHide_DoubleClick);
      // 
      // tableLayoutPanel2
      // 
      resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
      this.tableLayoutPanel2.Controls.Add(this.buttonProperties, 0, 2);
      this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel2, 0, 1);
      this.tableLayoutPanel2.Controls.Add(this.groupBox1, 0, 0);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      // 
      // buttonProperties
      // 
      resources.ApplyResources(this.buttonProperties, "buttonProperties");
      this.buttonProperties.Name = "buttonProperties";
      this.buttonProperties.UseVisualStyleBackColor = true;
      this.buttonProperties.Click += new System.EventHandler(this.buttonProperties_Click);
      // 
      // flowLayoutPanel2
      // 
      this.flowLayoutPanel2.Controls.Add(this.buttonHide);
      this.flowLayoutPanel2.Controls.Add(this.buttonShow);
      this.flowLayoutPanel2.Controls.Add(this.buttonReset);
      resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
      this.flowLayoutPanel2.Name = "flowLayoutPanel2";
      // 
      // buttonHide
      // 
      resources.ApplyResources(this.buttonHide, "buttonHide");
      this.buttonHide.Name = "buttonHide";
      this.buttonHide.UseVisualStyleBackColor = true;
      this.buttonHide.Click += new System.EventHandler(this.buttonHide_Click);
      // 
      // buttonShow
      // 
      resources.ApplyResources(this.buttonShow, "buttonShow");
      this.buttonShow.Name = "buttonShow";
      this.buttonShow.UseVisualStyleBackColor = true;
      this.buttonShow.Click += new System.EventHandler(this.buttonShow_Click);
      // 
      // buttonReset
      // 
      resources.ApplyResources(this.buttonReset, "buttonReset");
      this.buttonReset.Name = "buttonReset";
      this.buttonReset.UseVisualStyleBackColor = true;
      this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
      // 
      // groupBox1
      // 
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Controls.Add(this.radioButtonSortByName);
      this.groupBox1.Controls.Add(this.radioButtonSortByNumber);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      // 
      // radioButtonSortByName
      // 
      resources.ApplyResources(this.radioButtonSortByName, "radioButtonSortByName");
      this.radioButtonSortByName.Name = "radioButtonSortByName";
      this.radioButtonSortByName.UseVisualStyleBackColor = true;
      // 
      // radioButtonSortByNumber
      // 
      resources.ApplyResources(this.radioButtonSortByNumber, "radioButtonSortByNumber");
      this.radioButtonSortByNumber.Checked = true;
      this.radioButtonSortByNumber.Name = "radioButtonSortByNumber";
      this.radioButtonSortByNumber.TabStop = true;
      this.radioButtonSortByNumber.UseVisualStyleBackColor = true;
      this.radioButtonSortByNumber.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
      // 
      // labelHeadingShowTheseVaules
      // 
      resources.ApplyResources(this.labelHeadingShowTheseVaules, "labelHeadingShowTheseVaules");
      this.labelHeadingShowTheseVaules.Name = "labelHeadingShowTheseVaules";
      // 
      // labelWaitInfo
      // 
      resources.ApplyResources(this.labelWaitInfo, "labelWaitInfo");
      this.labelWaitInfo.Name = "labelWaitInfo";
      // 
      // toolTip1
      // 
      this.toolTip1.AutoPopDelay = 8000;
      this.toolTip1.InitialDelay = 500;
      this.toolTip1.ReshowDelay = 500;
      // 
      // GeodeticParametersSelectorUserControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Control;
      this.Controls.Add(this.labelWaitInfo);
      this.Controls.Add(this.tableLayoutPanel1);
      this.Controls.Add(this.labelHeadingText);
      this.Name = "GeodeticParametersSelectorUserControl";
      this.Load += new System.EventHandler(this.GeodeticParametersSelectorOptionPanelUserControl_Load);
      this.Leave += new System.EventHandler(this.GeodeticParametersSelectorUserControl_Leave);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel2.ResumeLayout(false);
      this.tableLayoutPanel2.PerformLayout();
      this.flowLayoutPanel2.ResumeLayout(false);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.Label labelHeadingText;
    private System.Windows.Forms.ListBox listBoxCodesToShow;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.ListBox listBoxCodesToHide;
    private System.Windows.Forms.Button buttonHide;
    private System.Windows.Forms.Button buttonShow;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    private System.Windows.Forms.Button buttonProperties;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.RadioButton radioButtonSortByName;
    private System.Windows.Forms.RadioButton radioButtonSortByNumber;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
    private System.Windows.Forms.Label labelWaitInfo;
    private System.Windows.Forms.Button buttonReset;
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.Label labelHeadingHideTheseValues;
    private System.Windows.Forms.Label labelHeadingShowTheseVaules;
  }
}

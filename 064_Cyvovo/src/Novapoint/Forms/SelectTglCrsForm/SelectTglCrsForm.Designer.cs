namespace Cyvovo.Novapoint.Forms.SelectTglCrsForm
{
  partial class SelectTglCrsForm
  {
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.DataGridView m_CrsGridView;
    private System.Windows.Forms.TextBox m_FilterTextBox;
    private System.Windows.Forms.Button m_FilterButton;
    private System.Windows.Forms.Button m_CancelButton;
    private System.Windows.Forms.Button m_AcceptButton;
    private System.ComponentModel.BackgroundWorker m_BackgroundWorker;
    private System.Windows.Forms.Label m_LoadingSystemsLabel;
    private System.Windows.Forms.Label m_FilterLabel;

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
      m_CrsGridView = new System.Windows.Forms.DataGridView();
      m_FilterTextBox = new System.Windows.Forms.TextBox();
      m_FilterButton = new System.Windows.Forms.Button();
      m_CancelButton = new System.Windows.Forms.Button();
      m_AcceptButton = new System.Windows.Forms.Button();
      m_BackgroundWorker = new System.ComponentModel.BackgroundWorker();
      m_LoadingSystemsLabel = new System.Windows.Forms.Label();
      m_FilterLabel = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(m_CrsGridView)).BeginInit();
      SuspendLayout();
      // 
      // m_CrsGridView
      // 
      m_CrsGridView.AllowUserToAddRows = false;
      m_CrsGridView.AllowUserToDeleteRows = false;
      m_CrsGridView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      m_CrsGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      m_CrsGridView.Location = new System.Drawing.Point(13, 41);
      m_CrsGridView.MultiSelect = false;
      m_CrsGridView.Name = "m_CrsGridView";
      m_CrsGridView.ReadOnly = true;
      m_CrsGridView.RowHeadersVisible = false;
      m_CrsGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      m_CrsGridView.Size = new System.Drawing.Size(859, 433);
      m_CrsGridView.TabIndex = 2;
      m_CrsGridView.CellDoubleClick += m_CrsGridView_CellDoubleClick;
      m_CrsGridView.KeyDown += m_CrsGridView_KeyDown;
      // 
      // m_FilterTextBox
      // 
      m_FilterTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
      m_FilterTextBox.Location = new System.Drawing.Point(318, 14);
      m_FilterTextBox.Name = "m_FilterTextBox";
      m_FilterTextBox.Size = new System.Drawing.Size(200, 20);
      m_FilterTextBox.TabIndex = 0;
      m_FilterTextBox.KeyDown += m_FilterTextBox_KeyDown;
      // 
      // m_FilterButton
      // 
      m_FilterButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
      m_FilterButton.Location = new System.Drawing.Point(535, 12);
      m_FilterButton.Name = "m_FilterButton";
      m_FilterButton.Size = new System.Drawing.Size(75, 23);
      m_FilterButton.TabIndex = 1;
      m_FilterButton.Text = "Apply filter";
      m_FilterButton.UseVisualStyleBackColor = true;
      m_FilterButton.Click += m_FilterButton_Click;
      // 
      // m_CancelButton
      // 
      m_CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      m_CancelButton.Location = new System.Drawing.Point(797, 480);
      m_CancelButton.Name = "m_CancelButton";
      m_CancelButton.Size = new System.Drawing.Size(75, 23);
      m_CancelButton.TabIndex = 4;
      m_CancelButton.Text = "Cancel";
      m_CancelButton.UseVisualStyleBackColor = true;
      m_CancelButton.Click += m_CancelButton_Click;
      // 
      // m_AcceptButton
      // 
      m_AcceptButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      m_AcceptButton.Location = new System.Drawing.Point(716, 480);
      m_AcceptButton.Name = "m_AcceptButton";
      m_AcceptButton.Size = new System.Drawing.Size(75, 23);
      m_AcceptButton.TabIndex = 3;
      m_AcceptButton.Text = "Select";
      m_AcceptButton.UseVisualStyleBackColor = true;
      m_AcceptButton.Click += m_AcceptButton_Click;
      // 
      // m_BackgroundWorker
      // 
      m_BackgroundWorker.DoWork += m_BackgroundWorker_DoWork;
      m_BackgroundWorker.RunWorkerCompleted += m_BackgroundWorker_RunWorkerCompleted;
      // 
      // m_LoadingSystemsLabel
      // 
      m_LoadingSystemsLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
      m_LoadingSystemsLabel.AutoSize = true;
      m_LoadingSystemsLabel.BackColor = System.Drawing.Color.White;
      m_LoadingSystemsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      m_LoadingSystemsLabel.Location = new System.Drawing.Point(297, 247);
      m_LoadingSystemsLabel.Name = "m_LoadingSystemsLabel";
      m_LoadingSystemsLabel.Size = new System.Drawing.Size(291, 20);
      m_LoadingSystemsLabel.TabIndex = 5;
      m_LoadingSystemsLabel.Text = "Loading coordinate reference systems...";
      m_LoadingSystemsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // m_FilterLabel
      // 
      m_FilterLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
      m_FilterLabel.AutoSize = true;
      m_FilterLabel.Location = new System.Drawing.Point(274, 17);
      m_FilterLabel.Name = "m_FilterLabel";
      m_FilterLabel.Size = new System.Drawing.Size(32, 13);
      m_FilterLabel.TabIndex = 5;
      m_FilterLabel.Text = "Filter:";
      // 
      // SelectTglCrsForm
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      CancelButton = m_CancelButton;
      ClientSize = new System.Drawing.Size(884, 515);
      Controls.Add(m_FilterLabel);
      Controls.Add(m_LoadingSystemsLabel);
      Controls.Add(m_AcceptButton);
      Controls.Add(m_CancelButton);
      Controls.Add(m_FilterButton);
      Controls.Add(m_FilterTextBox);
      Controls.Add(m_CrsGridView);
      Name = "SelectTglCrsForm";
      ShowIcon = false;
      Text = "Select coordinate reference system";
      Load += new System.EventHandler(SelectTglCrsForm_Load);
      ((System.ComponentModel.ISupportInitialize)(m_CrsGridView)).EndInit();
      ResumeLayout(false);
      PerformLayout();
    }
  }
}

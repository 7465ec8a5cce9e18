namespace PriveLia.RockSupport {
	partial class TubeFaceConfigurationForm {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing ) {
			if ( disposing && ( components != null ) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PriveLia.RockSupport.TubeFaceConfigurationForm));
 Syncfusion.Windows.Forms.Grid.GridBaseStyle grid3DStyle1 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle(); Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle2 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle(); Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle3 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle(); Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle4 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle(); Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle5 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle(); Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle6 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle(); Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle7 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle(); Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle8 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle(); 
			this.m_FacesGroupBox = new System.Windows.Forms.GroupBox();
			this.m_GridControlFaceList = new Syncfusion.Windows.Forms.Grid.GridControl();
			this.m_DeleteFaceButton = new System.Windows.Forms.Button();
			this.m_DeleteRoadModelButton = new System.Windows.Forms.Button();
			this.m_HelpButton = new System.Windows.Forms.Button();
			this.m_OKButton = new System.Windows.Forms.Button();
			this.m_GridControlRoadModelList = new Syncfusion.Windows.Forms.Grid.GridControl();
			this.m_ButtonCancel = new System.Windows.Forms.Button();
			this.m_progressBar = new System.Windows.Forms.ProgressBar();
			this.m_label_Updating_blast_symbol = new System.Windows.Forms.Label();
			this.m_FacesGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_GridControlFaceList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_GridControlRoadModelList)).BeginInit();
			this.SuspendLayout();
			// 
			// m_FacesGroupBox
			// 
			resources.ApplyResources(this.m_FacesGroupBox, "m_FacesGroupBox");
			this.m_FacesGroupBox.Controls.Add(this.m_GridControlFaceList);
			this.m_FacesGroupBox.Controls.Add(this.m_DeleteFaceButton);
			this.m_FacesGroupBox.Name = "m_FacesGroupBox";
			this.m_FacesGroupBox.TabStop = false;
			// 
			// m_GridControlFaceList
			// 
			resources.ApplyResources(this.m_GridControlFaceList, "m_GridControlFaceList");
			grid3DStyle1.Name = "Header";
			grid3DStyle1.StyleInfo.Borders.Bottom = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
			grid3DStyle1.StyleInfo.Borders.Left = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
			grid3DStyle1.StyleInfo.Borders.Right = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
			grid3DStyle1.StyleInfo.Borders.Top = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
			grid3DStyle1.StyleInfo.CellType = "Header";
			grid3DStyle1.StyleInfo.Font.Bold = true;
			grid3DStyle1.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Control);
			grid3DStyle1.StyleInfo.VerticalAlignment = Syncfusion.Windows.Forms.Grid.GridVerticalAlignment.Middle;
			gridBaseStyle2.Name = "Standard";
			gridBaseStyle2.StyleInfo.Font.Facename = "Tahoma";
			gridBaseStyle2.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Window);
			gridBaseStyle3.Name = "Column Header";
			gridBaseStyle3.StyleInfo.BaseStyle = "Header";
			gridBaseStyle3.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Center;
			gridBaseStyle4.Name = "Row Header";
			gridBaseStyle4.StyleInfo.BaseStyle = "Header";
			gridBaseStyle4.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Left;
			gridBaseStyle4.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Control);
			this.m_GridControlFaceList.BaseStylesMap.AddRange(new Syncfusion.Windows.Forms.Grid.GridBaseStyle[] {
            grid3DStyle1,
            gridBaseStyle2,
            gridBaseStyle3,
            gridBaseStyle4});
			this.m_GridControlFaceList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_GridControlFaceList.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.One;
			this.m_GridControlFaceList.Name = "m_GridControlFaceList";
			this.m_GridControlFaceList.ResizeRowsBehavior = Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.None;
			this.m_GridControlFaceList.SmartSizeBox = false;
			this.m_GridControlFaceList.CurrentCellMoved += new Syncfusion.Windows.Forms.Grid.GridCurrentCellMovedEventHandler(this.m_GridControlFaceList_CurrentCellMoved);
			// 
			// m_DeleteFaceButton
			// 
			resources.ApplyResources(this.m_DeleteFaceButton, "m_DeleteFaceButton");
			this.m_DeleteFaceButton.Name = "m_DeleteFaceButton";
			this.m_DeleteFaceButton.Click += new System.EventHandler(this.m_DeleteFaceButton_Click);
			// 
			// m_DeleteRoadModelButton
			// 
			resources.ApplyResources(this.m_DeleteRoadModelButton, "m_DeleteRoadModelButton");
			this.m_DeleteRoadModelButton.Name = "m_DeleteRoadModelButton";
			this.m_DeleteRoadModelButton.Click += new System.EventHandler(this.m_DeleteRoadModelButton_Click);
			// 
			// m_HelpButton
			// 
			resources.ApplyResources(this.m_HelpButton, "m_HelpButton");
			this.m_HelpButton.Name = "m_HelpButton";
			this.m_HelpButton.Text = PriveLia.RockSupport.Properties.Resource.strHelpButtonText;
			this.m_HelpButton.UseVisualStyleBackColor = true;
			this.m_HelpButton.Click += new System.EventHandler(this.m_HelpButton_Click);
			// 
			// m_OKButton
			// 
			resources.ApplyResources(this.m_OKButton, "m_OKButton");
			this.m_OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_OKButton.Name = "m_OKButton";
			this.m_OKButton.Text = PriveLia.RockSupport.Properties.Resource.strOKButtonText;
			this.m_OKButton.UseVisualStyleBackColor = true;
			this.m_OKButton.Click += new System.EventHandler(this.m_OKButton_Click);
			// 
			// m_GridControlRoadModelList
			// 
			resources.ApplyResources(this.m_GridControlRoadModelList, "m_GridControlRoadModelList");
			gridBaseStyle5.Name = "Header";
			gridBaseStyle5.StyleInfo.Borders.Bottom = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
			gridBaseStyle5.StyleInfo.Borders.Left = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
			gridBaseStyle5.StyleInfo.Borders.Right = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
			gridBaseStyle5.StyleInfo.Borders.Top = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
			gridBaseStyle5.StyleInfo.CellType = "Header";
			gridBaseStyle5.StyleInfo.Font.Bold = true;
			gridBaseStyle5.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Control);
			gridBaseStyle5.StyleInfo.VerticalAlignment = Syncfusion.Windows.Forms.Grid.GridVerticalAlignment.Middle;
			gridBaseStyle6.Name = "Standard";
			gridBaseStyle6.StyleInfo.Font.Facename = "Tahoma";
			gridBaseStyle6.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Window);
			gridBaseStyle7.Name = "Column Header";
			gridBaseStyle7.StyleInfo.BaseStyle = "Header";
			gridBaseStyle7.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Center;
			gridBaseStyle8.Name = "Row Header";
			gridBaseStyle8.StyleInfo.BaseStyle = "Header";
			gridBaseStyle8.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Left;
			gridBaseStyle8.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Control);
			this.m_GridControlRoadModelList.BaseStylesMap.AddRange(new Syncfusion.Windows.Forms.Grid.GridBaseStyle[] {
            gridBaseStyle5,
            gridBaseStyle6,
            gridBaseStyle7,
            gridBaseStyle8});
			this.m_GridControlRoadModelList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_GridControlRoadModelList.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.One;
			this.m_GridControlRoadModelList.Name = "m_GridControlRoadModelList";
			this.m_GridControlRoadModelList.ResizeRowsBehavior = Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.None;
			this.m_GridControlRoadModelList.SmartSizeBox = false;
			// 
			// m_ButtonCancel
			// 
			resources.ApplyResources(this.m_ButtonCancel, "m_ButtonCancel");
			this.m_ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_ButtonCancel.Name = "m_ButtonCancel";
			this.m_ButtonCancel.Text = PriveLia.RockSupport.Properties.Resource.strCancelButtonText;
			this.m_ButtonCancel.UseVisualStyleBackColor = true;
			this.m_ButtonCancel.Click += new System.EventHandler(this.m_CancelButton_Click);
			// 
			// m_progressBar
			// 
			resources.ApplyResources(this.m_progressBar, "m_progressBar");
			this.m_progressBar.Name = "m_progressBar";
			// 
			// m_label_Updating_blast_symbol
			// 
			resources.ApplyResources(this.m_label_Updating_blast_symbol, "m_label_Updating_blast_symbol");
			this.m_label_Updating_blast_symbol.Name = "m_label_Updating_blast_symbol";
			// 
			// TubeFaceConfigurationForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_label_Updating_blast_symbol);
			this.Controls.Add(this.m_progressBar);
			this.Controls.Add(this.m_GridControlRoadModelList);
			this.Controls.Add(this.m_FacesGroupBox);
			this.Controls.Add(this.m_DeleteRoadModelButton);
			this.Controls.Add(this.m_ButtonCancel);
			this.Controls.Add(this.m_HelpButton);
			this.Controls.Add(this.m_OKButton);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TubeFaceConfigurationForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TubeFaceConfigurationForm_FormClosing);
			this.Load += new System.EventHandler(this.TubeFaceConfigurationForm_Load);
			this.ResizeEnd += new System.EventHandler(this.TubeFaceConfigurationForm_ResizeEnd);
			this.m_FacesGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_GridControlFaceList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_GridControlRoadModelList)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();


		}
		#endregion

		private System.Windows.Forms.GroupBox m_FacesGroupBox;
		private System.Windows.Forms.Button m_DeleteFaceButton;
		private System.Windows.Forms.Button m_DeleteRoadModelButton;
		private System.Windows.Forms.Button m_HelpButton;
		private System.Windows.Forms.Button m_OKButton;
		private Syncfusion.Windows.Forms.Grid.GridControl m_GridControlFaceList;
		private Syncfusion.Windows.Forms.Grid.GridControl m_GridControlRoadModelList;
		private System.Windows.Forms.Button m_ButtonCancel;
		private System.Windows.Forms.ProgressBar m_progressBar;
		private System.Windows.Forms.Label m_label_Updating_blast_symbol;
	}
}

namespace Cyvovo.Novapoint.Forms
{
    partial class ConvertAlignmentsToNonAlignmentsDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( ConvertAlignmentsToNonAlignmentsDialog ) );
            this.replaceSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorAboveActions = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparatorBelowActions = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuStripSelection = new System.Windows.Forms.ContextMenuStrip( this.components );
            this.clearSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanelContent = new System.Windows.Forms.TableLayoutPanel();
            this.labelAlignments = new System.Windows.Forms.Label();
            this.labelNonAlignments = new System.Windows.Forms.Label();
            this.tableLayoutPanelNonAlignment = new System.Windows.Forms.TableLayoutPanel();
            this.m_ComboBoxFeatureTypes = new System.Windows.Forms.ComboBox();
            this.buttonConvert = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelDescription = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.labelConvertToLineType = new System.Windows.Forms.Label();
            this.contextMenuStripSelection.SuspendLayout();
            this.tableLayoutPanelMain.SuspendLayout();
            this.tableLayoutPanelContent.SuspendLayout();
            this.tableLayoutPanelNonAlignment.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // replaceSelectionToolStripMenuItem
            // 
            this.replaceSelectionToolStripMenuItem.Name = "replaceSelectionToolStripMenuItem";
            resources.ApplyResources( this.replaceSelectionToolStripMenuItem, "replaceSelectionToolStripMenuItem" );
            // 
            // toolStripSeparatorAboveActions
            // 
            this.toolStripSeparatorAboveActions.Name = "toolStripSeparatorAboveActions";
            resources.ApplyResources( this.toolStripSeparatorAboveActions, "toolStripSeparatorAboveActions" );
            // 
            // toolStripSeparatorBelowActions
            // 
            this.toolStripSeparatorBelowActions.Name = "toolStripSeparatorBelowActions";
            resources.ApplyResources( this.toolStripSeparatorBelowActions, "toolStripSeparatorBelowActions" );
            // 
            // contextMenuStripSelection
            // 
            this.contextMenuStripSelection.ImageScalingSize = new System.Drawing.Size( 32, 32 );
            this.contextMenuStripSelection.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.clearSelectionToolStripMenuItem,
            this.resetSelectionToolStripMenuItem} );
            this.contextMenuStripSelection.Name = "contextMenuStripSelection";
            resources.ApplyResources( this.contextMenuStripSelection, "contextMenuStripSelection" );
            // 
            // clearSelectionToolStripMenuItem
            // 
            this.clearSelectionToolStripMenuItem.Name = "clearSelectionToolStripMenuItem";
            resources.ApplyResources( this.clearSelectionToolStripMenuItem, "clearSelectionToolStripMenuItem" );
            this.clearSelectionToolStripMenuItem.Click += new System.EventHandler( this.clearSelectionToolStripMenuItem_Click );
            // 
            // resetSelectionToolStripMenuItem
            // 
            this.resetSelectionToolStripMenuItem.Name = "resetSelectionToolStripMenuItem";
            resources.ApplyResources( this.resetSelectionToolStripMenuItem, "resetSelectionToolStripMenuItem" );
            this.resetSelectionToolStripMenuItem.Click += new System.EventHandler( this.resetSelectionToolStripMenuItem_Click );
            // 
            // tableLayoutPanelMain
            // 
            resources.ApplyResources( this.tableLayoutPanelMain, "tableLayoutPanelMain" );
            this.tableLayoutPanelMain.Controls.Add( this.tableLayoutPanelContent, 0, 0 );
            this.tableLayoutPanelMain.Controls.Add( this.panel1, 0, 1 );
            this.tableLayoutPanelMain.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            // 
            // tableLayoutPanelContent
            // 
            resources.ApplyResources( this.tableLayoutPanelContent, "tableLayoutPanelContent" );
            this.tableLayoutPanelContent.Controls.Add( this.labelAlignments, 0, 0 );
            this.tableLayoutPanelContent.Controls.Add( this.labelNonAlignments, 2, 0 );
            this.tableLayoutPanelContent.Controls.Add( this.tableLayoutPanelNonAlignment, 1, 1 );
            this.tableLayoutPanelContent.Name = "tableLayoutPanelContent";
            // 
            // labelAlignments
            // 
            resources.ApplyResources( this.labelAlignments, "labelAlignments" );
            this.labelAlignments.Name = "labelAlignments";
            // 
            // labelNonAlignments
            // 
            resources.ApplyResources( this.labelNonAlignments, "labelNonAlignments" );
            this.labelNonAlignments.Name = "labelNonAlignments";
            // 
            // tableLayoutPanelNonAlignment
            // 
            resources.ApplyResources( this.tableLayoutPanelNonAlignment, "tableLayoutPanelNonAlignment" );
            this.tableLayoutPanelNonAlignment.Controls.Add( this.m_ComboBoxFeatureTypes, 0, 1 );
            this.tableLayoutPanelNonAlignment.Controls.Add( this.buttonConvert, 0, 2 );
            this.tableLayoutPanelNonAlignment.Controls.Add( this.labelConvertToLineType, 0, 0 );
            this.tableLayoutPanelNonAlignment.Name = "tableLayoutPanelNonAlignment";
            // 
            // m_ComboBoxFeatureTypes
            // 
            resources.ApplyResources( this.m_ComboBoxFeatureTypes, "m_ComboBoxFeatureTypes" );
            this.m_ComboBoxFeatureTypes.FormattingEnabled = true;
            this.m_ComboBoxFeatureTypes.Name = "m_ComboBoxFeatureTypes";
            this.m_ComboBoxFeatureTypes.SelectedIndexChanged += new System.EventHandler( this.m_ComboBoxFeatureTypes_SelectedIndexChanged );
            // 
            // buttonConvert
            // 
            resources.ApplyResources( this.buttonConvert, "buttonConvert" );
            this.buttonConvert.Name = "buttonConvert";
            this.buttonConvert.UseVisualStyleBackColor = true;
            this.buttonConvert.Click += new System.EventHandler( this.buttonConvert_Click );
            // 
            // panel1
            // 
            resources.ApplyResources( this.panel1, "panel1" );
            this.panel1.Controls.Add( this.labelDescription );
            this.panel1.Controls.Add( this.buttonClose );
            this.panel1.Controls.Add( this.buttonOK );
            this.panel1.Name = "panel1";
            // 
            // labelDescription
            // 
            resources.ApplyResources( this.labelDescription, "labelDescription" );
            this.labelDescription.AutoEllipsis = true;
            this.labelDescription.Name = "labelDescription";
            // 
            // buttonClose
            // 
            resources.ApplyResources( this.buttonClose, "buttonClose" );
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            resources.ApplyResources( this.buttonOK, "buttonOK" );
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // labelConvertToLineType
            // 
            resources.ApplyResources( this.labelConvertToLineType, "labelConvertToLineType" );
            this.labelConvertToLineType.Name = "labelConvertToLineType";
            // 
            // ConvertAlignmentsToNonAlignmentsDialog
            // 
            this.AcceptButton = this.buttonClose;
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.tableLayoutPanelMain );
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConvertAlignmentsToNonAlignmentsDialog";
            this.ShowIcon = false;
            this.contextMenuStripSelection.ResumeLayout( false );
            this.tableLayoutPanelMain.ResumeLayout( false );
            this.tableLayoutPanelMain.PerformLayout();
            this.tableLayoutPanelContent.ResumeLayout( false );
            this.tableLayoutPanelContent.PerformLayout();
            this.tableLayoutPanelNonAlignment.ResumeLayout( false );
            this.tableLayoutPanelNonAlignment.PerformLayout();
            this.panel1.ResumeLayout( false );
            this.panel1.PerformLayout();
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip contextMenuStripSelection;
        private System.Windows.Forms.ToolStripMenuItem clearSelectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetSelectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem replaceSelectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorAboveActions;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorBelowActions;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelContent;
        private System.Windows.Forms.Label labelAlignments;
        private System.Windows.Forms.Label labelNonAlignments;
        private System.Windows.Forms.Button buttonConvert;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelNonAlignment;
        private System.Windows.Forms.ComboBox m_ComboBoxFeatureTypes;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label labelConvertToLineType;
    }
}

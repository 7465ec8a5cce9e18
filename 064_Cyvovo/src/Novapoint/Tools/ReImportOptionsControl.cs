/*
 * A WinForms control that shows and edits the re-import settings held in an options object. The
 * constructor builds the controls, sets their localized texts, copies two visibility flags from
 * the options, and calls PopulatePage to check the buttons that match the current values. Each
 * CheckedChanged handler writes the user's choice back into m_Options straight away, with no
 * separate save step. The merge-attribute group and the insert-into-folder checkbox are shown or
 * hidden according to the copied flags. DpiScale then moves the controls into a tighter layout on
 * low-DPI displays.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Tools {
  public class ReImportOptionsControl : UserControl {
    #region Private things
    private ReImportOptions m_Options;
    /// <summary>
    /// Both flags are copied once in the constructor. PopulatePage reads these fields rather than
    /// m_Options, so a later change to the flags on the options object does not change what is
    /// shown.
    /// </summary>
    private bool m_DoShowMergeAttributesPolicyInSettingsDialog = false;
    private bool m_DoShowInsertIntoFolderOption = false;
    #endregion

    /// <summary>
    /// InitializeComponent must run first because it creates the controls that InitializeTexts
    /// labels. m_Options must be assigned before PopulatePage, because setting Checked there raises
    /// the handlers, which write into m_Options. Setting AutoScaleMode last replaces the Font mode
    /// set by the designer code.
    /// </summary>
    public ReImportOptionsControl(ReImportOptions options) {
      InitializeComponent();
      InitializeTexts();
      m_Options = options;
      m_DoShowMergeAttributesPolicyInSettingsDialog = m_Options.DoShowMergeAttributesPolicyInSettingsDialog;
      m_DoShowInsertIntoFolderOption = m_Options.DoShowInsertIntoFolderOption;
      PopulatePage();
      AutoScaleMode = AutoScaleMode.Dpi;
    }

    private void InitializeTexts() {
      m_LabelReImportOptions.Text = Properties.Resources.ReImportFileHandling;
      m_ReadAllFilesRadioButton.Text = Properties.Resources.ReadAllFiles;
      m_ReadUpdatedAndNewRadioButton.Text = Properties.Resources.ReadUpdatedAndNewFiles;
      m_ReadUpdatedAndNewDeleteMissingRadioButton.Text = Properties.Resources.ReadUpdatedNewDeleteFiles;
      m_MergeMethod_Description.Text = Properties.Resources.PresentNotInNew;
    }

    /// <summary>
    /// Setting Checked here raises the wired CheckedChanged handlers, which write the same value
    /// back into m_Options. If ReImportMethod matches none of the three values, no read button is
    /// changed and the previous check state stays.
    /// </summary>
    public void PopulatePage() {
      if( m_Options.ReImportMethod == ImportProcessTaskSerializer.ReImportReadMethod.ReadAllFiles ) {
        m_ReadAllFilesRadioButton.Checked = true;
      }
      else if( m_Options.ReImportMethod == ImportProcessTaskSerializer.ReImportReadMethod.ReadUpdatedAndNewFiles ) {
        m_ReadUpdatedAndNewRadioButton.Checked = true;
      }
      else if( m_Options.ReImportMethod == ImportProcessTaskSerializer.ReImportReadMethod.ReadAllUpdatedAndNewAndDeleteIfFileNoLongerPresent ) {
        m_ReadUpdatedAndNewDeleteMissingRadioButton.Checked = true;
      }

      // When the flag is false, the merge controls are only hidden. Their check state is not
      // refreshed from m_Options.
      if( m_DoShowMergeAttributesPolicyInSettingsDialog ) {
        m_MergeMethod_Description.Visible = true;
        panel3.Visible = true;
        m_keepExistingAttributes_radioButton.Visible = true;
        m_deleteExistingAttributes_radioButton.Visible = true;
        m_deleteExistingAttributesExceptGeneric_radioButton.Visible = true;
        m_DoShowDialogOnFinish_checkBox.Visible = true;
        // A MergeAttributeMethod value not listed here leaves all three radio buttons as they
        // were.
        switch( m_Options.MergeAttributeMethod ) {
          case ImportProcessTaskSerializer.MergeAttributeMethod.KeepExisting:
            m_keepExistingAttributes_radioButton.Checked = true;
            break;
          case ImportProcessTaskSerializer.MergeAttributeMethod.DeleteExisting:
            m_deleteExistingAttributes_radioButton.Checked = true;
            break;
          case ImportProcessTaskSerializer.MergeAttributeMethod.DeleteExceptExistingGeneric:
            m_deleteExistingAttributesExceptGeneric_radioButton.Checked = true;
            break;
        }

        m_DoShowDialogOnFinish_checkBox.Checked = m_Options.DoShowMergeDialog;
      }
      else {
        m_MergeMethod_Description.Visible = false;
        panel3.Visible = false;
        m_keepExistingAttributes_radioButton.Visible = false;
        m_deleteExistingAttributes_radioButton.Visible = false;
        m_deleteExistingAttributesExceptGeneric_radioButton.Visible = false;
        m_DoShowDialogOnFinish_checkBox.Visible = false; 
      }

      if( m_DoShowInsertIntoFolderOption ) {
        m_InsertSelectedTasksIntoFolder_CheckBox.Visible = true;
        m_ImportHierarkiOrSingleTask_Text.Visible = true;
        panel4.Visible = true;
        m_InsertSelectedTasksIntoFolder_CheckBox.Checked = m_Options.InsertSelectedTasksToImportFolder;
      }
      else {
        m_InsertSelectedTasksIntoFolder_CheckBox.Visible = false;
        m_ImportHierarkiOrSingleTask_Text.Visible = false;
        panel4.Visible = false;
      }

      // Runs after every population, so the compact layout is applied again each time PopulatePage
      // is called.
      DpiScale();
    }

    /// <summary>
    /// Returns early when ScaleHelper.DpiOf reports more than 100, which keeps the designer layout.
    /// Otherwise it places the controls at fixed, tighter positions. For example,
    /// m_ReadAllFilesRadioButton moves from y 88 to 44, and the header panels shrink from 50 to 25
    /// high. AutoScroll is switched on only in this branch.
    /// </summary>
    void DpiScale() {
      if( Cyvovo.Core.UI.ScaleHelper.DpiOf(this) > 100 ) {
        return;
      }
      int markerPadding = 30;
      panel1.Location = new Point(markerPadding, 18);
      panel1.Size = new Size(840, 25);
      m_LabelReImportOptions.Location = new Point(8, 3);
      m_ReadAllFilesRadioButton.Location = new Point(37, 44);
      m_ReadUpdatedAndNewRadioButton.Location = new Point(37, 67);
      m_ReadUpdatedAndNewDeleteMissingRadioButton.Location = new Point(37, 92);
      panel2.Location = new Point(40, 240);
      m_DoShowDialogOnFinish_checkBox.Location = new Point(3, 78);
      m_deleteExistingAttributesExceptGeneric_radioButton.Location = new Point(3, 48);
      m_deleteExistingAttributes_radioButton.Location = new Point(3, 24);
      m_keepExistingAttributes_radioButton.Location = new Point(3, 1);
      panel3.Location = new Point(30, 209);
      panel3.Size = new Size(840, 25);
      m_MergeMethod_Description.Location = new Point(8, 3);
      m_InsertSelectedTasksIntoFolder_CheckBox.Location = new Point(37, 175);
      panel4.Location = new Point(30, 141);
      panel4.Size = new Size(840, 25);
      m_ImportHierarkiOrSingleTask_Text.Location = new Point(8, 3);
      AutoScroll = true;
    }

    #region the specific events
    /// <summary>
    /// CheckedChanged fires on both check and uncheck, so only the checked branch writes the
    /// method. Unchecking the two siblings raises their handlers with Checked false, and those
    /// handlers only log.
    /// </summary>
    private void m_ReadAllFilesRadioButton_CheckedChanged( object sender, EventArgs e ) {
      if( m_ReadAllFilesRadioButton.Checked ) {
        m_Options.ReImportMethod = ImportProcessTaskSerializer.ReImportReadMethod.ReadAllFiles;
        m_ReadUpdatedAndNewRadioButton.Checked = false;
        m_ReadUpdatedAndNewDeleteMissingRadioButton.Checked = false;
      }
      // Debug.WriteLine is conditional on DEBUG, so this output is absent from release builds.
      System.Diagnostics.Debug.WriteLine( m_ReadAllFilesRadioButton.Checked, "- ReadAllFilesRadioButton" );
    }

    private void m_ReadUpdatedAndNewRadioButton_CheckedChanged( object sender, EventArgs e ) {
      if( m_ReadUpdatedAndNewRadioButton.Checked ) {
        m_Options.ReImportMethod = ImportProcessTaskSerializer.ReImportReadMethod.ReadUpdatedAndNewFiles;
        m_ReadAllFilesRadioButton.Checked = false;
        m_ReadUpdatedAndNewDeleteMissingRadioButton.Checked = false;
      }
      System.Diagnostics.Debug.WriteLine( m_ReadUpdatedAndNewRadioButton.Checked, "- ReadUpdatedAndNewRadioButton" );
    }

    private void m_ReadUpdatedAndNewDeleteMissingRadioButton_CheckedChanged( object sender, EventArgs e ) {
      if( m_ReadUpdatedAndNewDeleteMissingRadioButton.Checked ) {
        m_Options.ReImportMethod = ImportProcessTaskSerializer.ReImportReadMethod.ReadAllUpdatedAndNewAndDeleteIfFileNoLongerPresent;
        m_ReadAllFilesRadioButton.Checked = false;
        m_ReadUpdatedAndNewRadioButton.Checked = false;
      }
      System.Diagnostics.Debug.WriteLine( m_ReadUpdatedAndNewDeleteMissingRadioButton.Checked, "- ReadUpdatedAndNewDeleteMissingRadioButton" );
    }

    /// <summary>
    /// The three merge handlers all defer to updateMergeAttributesPolicy. That method reads every
    /// button, so the result depends only on which button is checked, not on which one raised the
    /// event.
    /// </summary>
    private void m_keepExistingAttributes_radioButton_CheckedChanged( object sender, EventArgs e ) {
      updateMergeAttributesPolicy();
    }

    private void m_deleteExistingAttributes_radioButton_CheckedChanged( object sender, EventArgs e ) {
      updateMergeAttributesPolicy();
    }

    private void m_deleteExistingAttributesExceptGeneric_radioButton_CheckedChanged( object sender, EventArgs e ) {
      updateMergeAttributesPolicy();

    }
    /// <summary>
    /// This also fires when PopulatePage sets Checked, which writes back the value just read from
    /// m_Options.
    /// </summary>
    private void m_InsertSelectedTasksIntoFolder_CheckBox_CheckedChanged( object sender, EventArgs e ) {
      m_Options.InsertSelectedTasksToImportFolder = m_InsertSelectedTasksIntoFolder_CheckBox.Checked;
    }

    /// <summary>
    /// The first checked button wins, tested in the order keep, delete, delete-except-generic. If
    /// none is checked, MergeAttributeMethod is left unchanged.
    /// </summary>
    void updateMergeAttributesPolicy() {
      if( m_keepExistingAttributes_radioButton.Checked ) {
        m_Options.MergeAttributeMethod = ImportProcessTaskSerializer.MergeAttributeMethod.KeepExisting;
        return;
      }
      if( m_deleteExistingAttributes_radioButton.Checked ) {
        m_Options.MergeAttributeMethod = ImportProcessTaskSerializer.MergeAttributeMethod.DeleteExisting;
        return;
      }
      if( m_deleteExistingAttributesExceptGeneric_radioButton.Checked ) {
        m_Options.MergeAttributeMethod = ImportProcessTaskSerializer.MergeAttributeMethod.DeleteExceptExistingGeneric;
      }
    }

    private void m_DoShowDialogOnFinish_ckeckBox_CheckedChanged( object sender, EventArgs e ) {
      m_Options.DoShowMergeDialog = m_DoShowDialogOnFinish_checkBox.Checked;
    }
    #endregion

    #region Miscellaneous
    /// <summary>
    /// components holds the tooltip. The child controls in Controls are disposed by base.Dispose.
    /// </summary>
    protected override void Dispose( bool disposing ) {
      if( disposing && ( components != null ) ) {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// Wires every CheckedChanged handler, so later assignments to Checked in PopulatePage reach
    /// m_Options. The texts of the read buttons and the section labels are filled in afterwards by
    /// InitializeTexts.
    /// </summary>
    private void InitializeComponent() {
      components = new System.ComponentModel.Container();
      panel1 = new System.Windows.Forms.Panel();
      m_LabelReImportOptions = new System.Windows.Forms.Label();
      m_ReadAllFilesRadioButton = new System.Windows.Forms.RadioButton();
      m_ReadUpdatedAndNewRadioButton = new System.Windows.Forms.RadioButton();
      m_ReadUpdatedAndNewDeleteMissingRadioButton = new System.Windows.Forms.RadioButton();
      panel2 = new System.Windows.Forms.Panel();
      m_DoShowDialogOnFinish_checkBox = new System.Windows.Forms.CheckBox();
      m_deleteExistingAttributesExceptGeneric_radioButton = new System.Windows.Forms.RadioButton();
      m_deleteExistingAttributes_radioButton = new System.Windows.Forms.RadioButton();
      m_keepExistingAttributes_radioButton = new System.Windows.Forms.RadioButton();
      panel3 = new System.Windows.Forms.Panel();
      m_MergeMethod_Description = new System.Windows.Forms.Label();
      m_InsertSelectedTasksIntoFolder_CheckBox = new System.Windows.Forms.CheckBox();
      panel4 = new System.Windows.Forms.Panel();
      m_ImportHierarkiOrSingleTask_Text = new System.Windows.Forms.Label();
      m_ReImportOptionsToolTip = new System.Windows.Forms.ToolTip(components);
      panel1.SuspendLayout();
      panel2.SuspendLayout();
      panel3.SuspendLayout();
      panel4.SuspendLayout();
      SuspendLayout();
      // 
      // panel1
      // 
      panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      panel1.BackColor = System.Drawing.SystemColors.InactiveBorder;
      panel1.Controls.Add(m_LabelReImportOptions);
      panel1.Location = new System.Drawing.Point(30, 16);
      panel1.Margin = new System.Windows.Forms.Padding(6, 3, 6, 3);
      panel1.Name = "panel1";
      panel1.Size = new System.Drawing.Size(840, 50);
      panel1.TabIndex = 59;
      // 
      // m_LabelReImportOptions
      // 
      m_LabelReImportOptions.AutoSize = true;
      m_LabelReImportOptions.BackColor = System.Drawing.Color.Transparent;
      m_LabelReImportOptions.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
      m_LabelReImportOptions.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      m_LabelReImportOptions.Location = new System.Drawing.Point(8, 6);
      m_LabelReImportOptions.Margin = new System.Windows.Forms.Padding(6, 3, 6, 3);
      m_LabelReImportOptions.Name = "m_LabelReImportOptions";
      m_LabelReImportOptions.Size = new System.Drawing.Size(396, 30);
      m_LabelReImportOptions.TabIndex = 4;
      // 
      // m_ReadAllFilesRadioButton
      // 
      m_ReadAllFilesRadioButton.AutoSize = true;
      m_ReadAllFilesRadioButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      m_ReadAllFilesRadioButton.Location = new System.Drawing.Point(37, 88);
      m_ReadAllFilesRadioButton.Name = "m_ReadAllFilesRadioButton";
      m_ReadAllFilesRadioButton.Size = new System.Drawing.Size(519, 34);
      m_ReadAllFilesRadioButton.TabIndex = 71;
      m_ReadAllFilesRadioButton.TabStop = true;
      m_ReadAllFilesRadioButton.UseVisualStyleBackColor = true;
      m_ReadAllFilesRadioButton.CheckedChanged += m_ReadAllFilesRadioButton_CheckedChanged;
      // 
      // m_ReadUpdatedAndNewRadioButton
      // 
      m_ReadUpdatedAndNewRadioButton.AutoSize = true;
      m_ReadUpdatedAndNewRadioButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      m_ReadUpdatedAndNewRadioButton.Location = new System.Drawing.Point(37, 135);
      m_ReadUpdatedAndNewRadioButton.Name = "m_ReadUpdatedAndNewRadioButton";
      m_ReadUpdatedAndNewRadioButton.Size = new System.Drawing.Size(836, 34);
      m_ReadUpdatedAndNewRadioButton.TabIndex = 70;
      m_ReadUpdatedAndNewRadioButton.TabStop = true;
      m_ReadUpdatedAndNewRadioButton.UseVisualStyleBackColor = true;
      m_ReadUpdatedAndNewRadioButton.CheckedChanged += m_ReadUpdatedAndNewRadioButton_CheckedChanged;
      // 
      // m_ReadUpdatedAndNewDeleteMissingRadioButton
      // 
      m_ReadUpdatedAndNewDeleteMissingRadioButton.AutoSize = true;
      m_ReadUpdatedAndNewDeleteMissingRadioButton.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
      m_ReadUpdatedAndNewDeleteMissingRadioButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      m_ReadUpdatedAndNewDeleteMissingRadioButton.Location = new System.Drawing.Point(37, 185);
      m_ReadUpdatedAndNewDeleteMissingRadioButton.Name = "m_ReadUpdatedAndNewDeleteMissingRadioButton";
      m_ReadUpdatedAndNewDeleteMissingRadioButton.Size = new System.Drawing.Size(776, 64);
      m_ReadUpdatedAndNewDeleteMissingRadioButton.TabIndex = 72;
      m_ReadUpdatedAndNewDeleteMissingRadioButton.TabStop = true;
      m_ReadUpdatedAndNewDeleteMissingRadioButton.UseVisualStyleBackColor = true;
      m_ReadUpdatedAndNewDeleteMissingRadioButton.CheckedChanged += m_ReadUpdatedAndNewDeleteMissingRadioButton_CheckedChanged;
      // 
      // panel2
      // 
      panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      panel2.Controls.Add(m_DoShowDialogOnFinish_checkBox);
      panel2.Controls.Add(m_deleteExistingAttributesExceptGeneric_radioButton);
      panel2.Controls.Add(m_deleteExistingAttributes_radioButton);
      panel2.Controls.Add(m_keepExistingAttributes_radioButton);
      panel2.Location = new System.Drawing.Point(40, 481);
      panel2.Name = "panel2";
      panel2.Size = new System.Drawing.Size(796, 235);
      panel2.TabIndex = 73;
      // 
      // m_DoShowDialogOnFinish_checkBox
      // 
      m_DoShowDialogOnFinish_checkBox.AutoSize = true;
      m_DoShowDialogOnFinish_checkBox.Location = new System.Drawing.Point(3, 157);
      m_DoShowDialogOnFinish_checkBox.Name = "m_DoShowDialogOnFinish_checkBox";
      m_DoShowDialogOnFinish_checkBox.Size = new System.Drawing.Size(321, 34);
      m_DoShowDialogOnFinish_checkBox.TabIndex = 4;
      m_DoShowDialogOnFinish_checkBox.Text = Cyvovo.Novapoint.Properties.Resources.ShowMergeOnFinish;
      m_DoShowDialogOnFinish_checkBox.UseVisualStyleBackColor = true;
      m_DoShowDialogOnFinish_checkBox.CheckedChanged += m_DoShowDialogOnFinish_ckeckBox_CheckedChanged;
      // 
      // m_deleteExistingAttributesExceptGeneric_radioButton
      // 
      m_deleteExistingAttributesExceptGeneric_radioButton.AutoSize = true;
      m_deleteExistingAttributesExceptGeneric_radioButton.Location = new System.Drawing.Point(3, 96);
      m_deleteExistingAttributesExceptGeneric_radioButton.Name = "m_deleteExistingAttributesExceptGeneric_radioButton";
      m_deleteExistingAttributesExceptGeneric_radioButton.Size = new System.Drawing.Size(431, 34);
      m_deleteExistingAttributesExceptGeneric_radioButton.TabIndex = 3;
      m_deleteExistingAttributesExceptGeneric_radioButton.TabStop = true;
      m_deleteExistingAttributesExceptGeneric_radioButton.Text = Cyvovo.Novapoint.Properties.Resources.DeleteExceptGeneric;
      m_deleteExistingAttributesExceptGeneric_radioButton.UseVisualStyleBackColor = true;
      m_deleteExistingAttributesExceptGeneric_radioButton.CheckedChanged += m_deleteExistingAttributesExceptGeneric_radioButton_CheckedChanged;
      // 
      // m_deleteExistingAttributes_radioButton
      // 
      m_deleteExistingAttributes_radioButton.AutoSize = true;
      m_deleteExistingAttributes_radioButton.Location = new System.Drawing.Point(3, 49);
      m_deleteExistingAttributes_radioButton.Name = "m_deleteExistingAttributes_radioButton";
      m_deleteExistingAttributes_radioButton.Size = new System.Drawing.Size(283, 34);
      m_deleteExistingAttributes_radioButton.TabIndex = 2;
      m_deleteExistingAttributes_radioButton.TabStop = true;
      m_deleteExistingAttributes_radioButton.Text = Cyvovo.Novapoint.Properties.Resources.DeleteExistingAttr;
      m_deleteExistingAttributes_radioButton.UseVisualStyleBackColor = true;
      m_deleteExistingAttributes_radioButton.CheckedChanged += m_deleteExistingAttributes_radioButton_CheckedChanged;
      // 
      // m_keepExistingAttributes_radioButton
      // 
      m_keepExistingAttributes_radioButton.AutoSize = true;
      m_keepExistingAttributes_radioButton.Location = new System.Drawing.Point(3, 2);
      m_keepExistingAttributes_radioButton.Name = "m_keepExistingAttributes_radioButton";
      m_keepExistingAttributes_radioButton.Size = new System.Drawing.Size(270, 34);
      m_keepExistingAttributes_radioButton.TabIndex = 1;
      m_keepExistingAttributes_radioButton.TabStop = true;
      m_keepExistingAttributes_radioButton.Text = Cyvovo.Novapoint.Properties.Resources.KeepExistingAttr;
      m_keepExistingAttributes_radioButton.UseVisualStyleBackColor = true;
      m_keepExistingAttributes_radioButton.CheckedChanged += m_keepExistingAttributes_radioButton_CheckedChanged;
      // 
      // panel3
      // 
      panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      panel3.BackColor = System.Drawing.SystemColors.InactiveBorder;
      panel3.Controls.Add(m_MergeMethod_Description);
      panel3.Location = new System.Drawing.Point(30, 418);
      panel3.Margin = new System.Windows.Forms.Padding(6, 3, 6, 3);
      panel3.Name = "panel3";
      panel3.Size = new System.Drawing.Size(840, 50);
      panel3.TabIndex = 75;
      // 
      // m_MergeMethod_Description
      // 
      m_MergeMethod_Description.AutoSize = true;
      m_MergeMethod_Description.BackColor = System.Drawing.Color.Transparent;
      m_MergeMethod_Description.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
      m_MergeMethod_Description.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      m_MergeMethod_Description.Location = new System.Drawing.Point(8, 6);
      m_MergeMethod_Description.Margin = new System.Windows.Forms.Padding(6, 3, 6, 3);
      m_MergeMethod_Description.Name = "m_MergeMethod_Description";
      m_MergeMethod_Description.Size = new System.Drawing.Size(448, 30);
      m_MergeMethod_Description.TabIndex = 4;
      m_ReImportOptionsToolTip.SetToolTip(m_MergeMethod_Description, Cyvovo.Novapoint.Properties.Resources.PresentNotInNewToolTip);
      // 
      // m_InsertSelectedTasksIntoFolder_CheckBox
      // 
      m_InsertSelectedTasksIntoFolder_CheckBox.AutoSize = true;
      m_InsertSelectedTasksIntoFolder_CheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      m_InsertSelectedTasksIntoFolder_CheckBox.Location = new System.Drawing.Point(37, 349);
      m_InsertSelectedTasksIntoFolder_CheckBox.Name = "m_InsertSelectedTasksIntoFolder_CheckBox";
      m_InsertSelectedTasksIntoFolder_CheckBox.Size = new System.Drawing.Size(357, 34);
      m_InsertSelectedTasksIntoFolder_CheckBox.TabIndex = 76;
      m_InsertSelectedTasksIntoFolder_CheckBox.Text = Cyvovo.Novapoint.Properties.Resources.ImportIntoFolder;
      m_InsertSelectedTasksIntoFolder_CheckBox.UseVisualStyleBackColor = true;
      m_InsertSelectedTasksIntoFolder_CheckBox.CheckedChanged += m_InsertSelectedTasksIntoFolder_CheckBox_CheckedChanged;
      // 
      // panel4
      // 
      panel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      panel4.BackColor = System.Drawing.SystemColors.InactiveBorder;
      panel4.Controls.Add(m_ImportHierarkiOrSingleTask_Text);
      panel4.Location = new System.Drawing.Point(30, 282);
      panel4.Margin = new System.Windows.Forms.Padding(6, 3, 6, 3);
      panel4.Name = "panel4";
      panel4.Size = new System.Drawing.Size(840, 50);
      panel4.TabIndex = 77;
      // 
      // m_ImportHierarkiOrSingleTask_Text
      // 
      m_ImportHierarkiOrSingleTask_Text.AutoSize = true;
      m_ImportHierarkiOrSingleTask_Text.BackColor = System.Drawing.Color.Transparent;
      m_ImportHierarkiOrSingleTask_Text.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
      m_ImportHierarkiOrSingleTask_Text.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      m_ImportHierarkiOrSingleTask_Text.Location = new System.Drawing.Point(8, 7);
      m_ImportHierarkiOrSingleTask_Text.Margin = new System.Windows.Forms.Padding(6, 3, 6, 3);
      m_ImportHierarkiOrSingleTask_Text.Name = "m_ImportHierarkiOrSingleTask_Text";
      m_ImportHierarkiOrSingleTask_Text.Size = new System.Drawing.Size(644, 30);
      m_ImportHierarkiOrSingleTask_Text.TabIndex = 4;
      m_ImportHierarkiOrSingleTask_Text.Text = "Import selected tasks with task hierarki or into import folder";
      // 
      // ReImportOptionsControl
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(12F, 30F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      BackColor = System.Drawing.SystemColors.ControlLightLight;
      Controls.Add(panel4);
      Controls.Add(m_InsertSelectedTasksIntoFolder_CheckBox);
      Controls.Add(panel3);
      Controls.Add(panel1);
      Controls.Add(m_ReadUpdatedAndNewRadioButton);
      Controls.Add(m_ReadUpdatedAndNewDeleteMissingRadioButton);
      Controls.Add(panel2);
      Controls.Add(m_ReadAllFilesRadioButton);
      Font = new System.Drawing.Font("Segoe UI", 8.25F);
      Margin = new System.Windows.Forms.Padding(6, 7, 6, 7);
      Name = "ReImportOptionsControl";
      Size = new System.Drawing.Size(870, 965);
      panel1.ResumeLayout(false);
      panel1.PerformLayout();
      panel2.ResumeLayout(false);
      panel2.PerformLayout();
      panel3.ResumeLayout(false);
      panel3.PerformLayout();
      panel4.ResumeLayout(false);
      panel4.PerformLayout();
      ResumeLayout(false);
      PerformLayout();
    }
    /// <summary>
    /// This container owns m_ReImportOptionsToolTip and is disposed in Dispose.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Label m_LabelReImportOptions;
    private System.Windows.Forms.RadioButton m_ReadAllFilesRadioButton;
    private System.Windows.Forms.RadioButton m_ReadUpdatedAndNewRadioButton;
    private System.Windows.Forms.RadioButton m_ReadUpdatedAndNewDeleteMissingRadioButton;
    /// <summary>
    /// Because the three merge radio buttons sit in this separate panel, WinForms treats them as a
    /// mutually exclusive group of their own, apart from the read-method buttons placed directly on
    /// the control.
    /// </summary>
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.RadioButton m_deleteExistingAttributesExceptGeneric_radioButton;
    private System.Windows.Forms.RadioButton m_deleteExistingAttributes_radioButton;
    private System.Windows.Forms.RadioButton m_keepExistingAttributes_radioButton;
    private System.Windows.Forms.CheckBox m_DoShowDialogOnFinish_checkBox;
    private System.Windows.Forms.Panel panel3;
    private System.Windows.Forms.Label m_MergeMethod_Description;
    private System.Windows.Forms.CheckBox m_InsertSelectedTasksIntoFolder_CheckBox;
    private System.Windows.Forms.Panel panel4;
    private System.Windows.Forms.Label m_ImportHierarkiOrSingleTask_Text;
    /// <summary>
    /// Shows a tooltip on m_MergeMethod_Description only.
    /// </summary>
    private ToolTip m_ReImportOptionsToolTip;
    #endregion

  }
}

/*
 * Hosts a one-page settings dialog for editing a list of field code composites. The constructor
 * collects the model's field code set task definitions and passes them to a format control. It
 * preloads any existing codes and registers one button and one page before showing page 0.
 * SavetoTask then replaces the public FieldCode list with the control's current codes and sets the
 * result to OK.
 */
namespace Cyvovo.Beldalio.Core.PresentAs {
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using Cyvovo.Core.Configuration;
    using Cyvovo.Core.UI;
    using Cyvovo.Beldalio.UserControls;

    public class FieldCodeEditor : TaskSettingDialogBase, IContextHelp {
        
        public List<FieldCodeComposite> FieldCode;
        
        private System.ComponentModel.Container components;
        
        private FieldCodeFormatControl m_formatControl;
        
        public FieldCodeEditor(QuadriModel qModel, List<FieldCodeComposite> fieldCode) {
            this.FieldCode = fieldCode;
            // Stays false until setup finishes, so an exception anywhere in it makes the finally
            // block dispose the half-built dialog before the exception propagates.
            bool callBaseDispose = false;
            try {
                this.InitializeComponent();
                this.m_formatControl = new FieldCodeFormatControl();
                this.m_formatControl.Location = new System.Drawing.Point(0, 0);
                this.m_formatControl.Dock = DockStyle.Fill;
                // Keeps only definitions that are not deleted and whose tag is exactly
                // FieldCodeSet; the query runs once, when ToList is called.
                var definitions = from taskDefinition in qModel.TaskTree.TaskIndex.All.OfType<QuadriCompositeTaskDefinition>()
                                  where FindFieldCodeSetTaskSerializer(taskDefinition)
                                  select taskDefinition;
                this.m_formatControl.Init(definitions.ToList());
                var fieldCodes = this.FieldCode;
                // A null or empty list skips SetCodes, leaving the control as Init left it.
                if ((fieldCodes != null) && (fieldCodes.Count > 0)) {
                    this.m_formatControl.SetCodes(this.FieldCode);
                }
                
                this.TaskSettingButtons.Add(new TaskSettingButton(RibbonResources.FieldCodeButton));
                this.TaskSettingButtons[0].MouseClick += this.FieldCode_MouseClick;
                this.TaskSettingPages.Add(this.AddPage(this.TaskSettingButtons[0], RibbonResources.FieldCodeHeading, this.m_formatControl));
                this.SwitchToPage(0);
                callBaseDispose = true;
            }
            finally {
                if (!callBaseDispose) {
                    base.Dispose(true);
                }
            }
        }
        
        public virtual string ContextHelpID {
            get {
                return this.GetType().FullName;
            }
        }
        
        /// <summary>
        /// Replaces the FieldCode reference with whatever the control returns, so the list passed
        /// to the constructor is not changed by this line.
        /// </summary>
        public override void SavetoTask() {
            this.FieldCode = this.m_formatControl.GetFieldCodes();
            this.DialogResult = DialogResult.OK;
        }
        
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FieldCodeEditor));
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "FieldCodeEditor";
            this.splitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
        protected static bool FindFieldCodeSetTaskSerializer(QuadriCompositeTaskDefinition taskDefinition) {          
#pragma warning disable SA1101
            return taskDefinition.IsDeleted == false && taskDefinition.TaskTypeTag == "FieldCodeSet";
#pragma warning restore SA1101
        }
        
        protected void FieldCode_MouseClick(object sender, MouseEventArgs e) {
            SwitchToPage(0);
        }
        
        protected override void OnHelpButtonClicked(CancelEventArgs e) {
            // Cancelling before calling the base suppresses the default help handling, and
            // HelpUtility then handles the request using this dialog, whose ContextHelpID is its
            // full type name.
            e.Cancel = true;
            base.OnHelpButtonClicked(e);
            HelpUtility.ProcessHelpRequest(this);
        }
    }
}

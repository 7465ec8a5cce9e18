namespace Cyvovo.Novapoint.Core.UI
{
    partial class LocationQueryOptionForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxBoundary = new System.Windows.Forms.GroupBox();
            this.radioButtonBoundaryAsWindow = new System.Windows.Forms.RadioButton();
            this.radioButtonBoundaryAsCrossing = new System.Windows.Forms.RadioButton();
            this.groupBoxSelection = new System.Windows.Forms.GroupBox();
            this.radioButtonSelectionOuside = new System.Windows.Forms.RadioButton();
            this.radioButtonSelectionInside = new System.Windows.Forms.RadioButton();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.groupBoxBoundary.SuspendLayout();
            this.groupBoxSelection.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxBoundary
            // 
            this.groupBoxBoundary.Controls.Add(this.radioButtonBoundaryAsWindow);
            this.groupBoxBoundary.Controls.Add(this.radioButtonBoundaryAsCrossing);
            this.groupBoxBoundary.Location = new System.Drawing.Point(12, 12);
            this.groupBoxBoundary.Name = "groupBoxBoundary";
            this.groupBoxBoundary.Size = new System.Drawing.Size(231, 110);
            this.groupBoxBoundary.TabIndex = 0;
            this.groupBoxBoundary.TabStop = false;
            this.groupBoxBoundary.Text = "Boundary";
            // 
            // radioButtonBoundaryAsWindow
            // 
            this.radioButtonBoundaryAsWindow.AutoSize = true;
            this.radioButtonBoundaryAsWindow.Location = new System.Drawing.Point(22, 64);
            this.radioButtonBoundaryAsWindow.Name = "radioButtonBoundaryAsWindow";
            this.radioButtonBoundaryAsWindow.Size = new System.Drawing.Size(90, 24);
            this.radioButtonBoundaryAsWindow.TabIndex = 1;
            this.radioButtonBoundaryAsWindow.TabStop = true;
            this.radioButtonBoundaryAsWindow.Text = "Window";
            this.radioButtonBoundaryAsWindow.UseVisualStyleBackColor = true;
            // 
            // radioButtonBoundaryAsCrossing
            // 
            this.radioButtonBoundaryAsCrossing.AutoSize = true;
            this.radioButtonBoundaryAsCrossing.Location = new System.Drawing.Point(22, 34);
            this.radioButtonBoundaryAsCrossing.Name = "radioButtonBoundaryAsCrossing";
            this.radioButtonBoundaryAsCrossing.Size = new System.Drawing.Size(96, 24);
            this.radioButtonBoundaryAsCrossing.TabIndex = 0;
            this.radioButtonBoundaryAsCrossing.TabStop = true;
            this.radioButtonBoundaryAsCrossing.Text = "Crossing";
            this.radioButtonBoundaryAsCrossing.UseVisualStyleBackColor = true;
            // 
            // groupBoxSelection
            // 
            this.groupBoxSelection.Controls.Add(this.radioButtonSelectionOuside);
            this.groupBoxSelection.Controls.Add(this.radioButtonSelectionInside);
            this.groupBoxSelection.Location = new System.Drawing.Point(12, 128);
            this.groupBoxSelection.Name = "groupBoxSelection";
            this.groupBoxSelection.Size = new System.Drawing.Size(231, 115);
            this.groupBoxSelection.TabIndex = 1;
            this.groupBoxSelection.TabStop = false;
            this.groupBoxSelection.Text = "Selection";
            // 
            // radioButtonSelectionOuside
            // 
            this.radioButtonSelectionOuside.AutoSize = true;
            this.radioButtonSelectionOuside.Location = new System.Drawing.Point(22, 66);
            this.radioButtonSelectionOuside.Name = "radioButtonSelectionOuside";
            this.radioButtonSelectionOuside.Size = new System.Drawing.Size(89, 24);
            this.radioButtonSelectionOuside.TabIndex = 1;
            this.radioButtonSelectionOuside.TabStop = true;
            this.radioButtonSelectionOuside.Text = "Outside";
            this.radioButtonSelectionOuside.UseVisualStyleBackColor = true;
            // 
            // radioButtonSelectionInside
            // 
            this.radioButtonSelectionInside.AutoSize = true;
            this.radioButtonSelectionInside.Location = new System.Drawing.Point(22, 36);
            this.radioButtonSelectionInside.Name = "radioButtonSelectionInside";
            this.radioButtonSelectionInside.Size = new System.Drawing.Size(77, 24);
            this.radioButtonSelectionInside.TabIndex = 0;
            this.radioButtonSelectionInside.TabStop = true;
            this.radioButtonSelectionInside.Text = "Inside";
            this.radioButtonSelectionInside.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(258, 22);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(258, 51);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 3;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // LocationQueryOptionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(345, 260);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.groupBoxSelection);
            this.Controls.Add(this.groupBoxBoundary);
            this.Name = "LocationQueryOptionForm";
            this.ShowIcon = false;
            this.Text = "Location Query Option";
            this.groupBoxBoundary.ResumeLayout(false);
            this.groupBoxBoundary.PerformLayout();
            this.groupBoxSelection.ResumeLayout(false);
            this.groupBoxSelection.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxBoundary;
        private System.Windows.Forms.RadioButton radioButtonBoundaryAsWindow;
        private System.Windows.Forms.RadioButton radioButtonBoundaryAsCrossing;
        private System.Windows.Forms.GroupBox groupBoxSelection;
        private System.Windows.Forms.RadioButton radioButtonSelectionOuside;
        private System.Windows.Forms.RadioButton radioButtonSelectionInside;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
    }
}

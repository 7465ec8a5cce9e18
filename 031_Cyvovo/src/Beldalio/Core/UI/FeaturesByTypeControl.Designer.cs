using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Beldalio.Core.UI
{
    partial class FeaturesByTypeControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FeaturesByTypeControl));
            buttonBack = new System.Windows.Forms.Button();
            gridSelection = new Cyvovo.Novapoint.Core.UI.QueryGrid();
            SuspendLayout();
            // 
            // buttonBack
            // 
            buttonBack.Location = new System.Drawing.Point(3, 3);
            buttonBack.Name = "buttonBack";
            buttonBack.Size = new System.Drawing.Size(75, 23);
            buttonBack.TabIndex = 0;
            buttonBack.Text = "Back";
            buttonBack.UseVisualStyleBackColor = true;
            buttonBack.Click += new System.EventHandler(buttonBack_Click);
            // 
            // gridSelection
            // 
            resources.ApplyResources(gridSelection, "gridSelection");
            gridSelection.Top = buttonBack.Bottom + 8;
            gridSelection.Left = buttonBack.Left;
            gridSelection.Width = Width;
            gridSelection.Height = Height - Left;
            gridSelection.ActiveSetup = null; 
            gridSelection.AllowGroupCollapse = true;
            gridSelection.CheckBoxes = true;
            gridSelection.CheckboxesGray = false;
            gridSelection.ForeColor = System.Drawing.SystemColors.GrayText;
            gridSelection.Name = "gridSelection";
            gridSelection.ParentRowDoubleClick = Divelements.SandGrid.ParentRowDoubleClickBehavior.ToggleExpand;
            gridSelection.RowHighlightType = Divelements.SandGrid.RowHighlightType.SingleRowClick;
            gridSelection.NavigateBack += new System.ComponentModel.HandledEventHandler(this.gridSelection_NavigateBack);
            gridSelection.MouseClick += new MouseEventHandler(gridSelection_MouseClick);
            // 
            // FeaturesByTypeControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(buttonBack);
            Controls.Add(gridSelection);
            Name = "FeaturesByTypeControl";
            Size = new System.Drawing.Size(407, 382);
            ResumeLayout(false);
        }

        #endregion

        private QueryGrid gridSelection;
        private System.Windows.Forms.Button buttonBack;
    }
}

/*
 * A settings page with two groups of controls, one for 3D views and one for plan views, each with
 * a background colour, a presentation style, an auto-open box and a zoom-changes box. The typed
 * properties turn these controls into values for settings: colours as packed ARGB ints, styles as
 * display names and check states as bools. FillDrawingStyles loads the style lists from
 * NovapointConfiguration, and SelectColour writes a colour picked in a dialog back through
 * SetSelectedColour. Derived panels decide which settings are read into these properties and
 * written back from them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Core.UI {
    /// <summary>
    /// Hands Settings.Default to OptionsPanel and leaves loading and saving to subclasses through
    /// the protected properties and controls.
    /// </summary>
    public class DefaultDrawingRulesServerActivities : OptionsPanel {
        private System.ComponentModel.IContainer components;

        public DefaultDrawingRulesServerActivities()
          : base(Cyvovo.Novapoint.Properties.Settings.Default) {
            InitializeComponent();
            //InitializeComponent() should not be called from subclass constructor, because it is used to design the dialogs in visual studio.
            //Subclasses should add a second InitializeComponent().
        }

        /// <summary>
        /// The button's BackColor holds the value, so reading it returns whatever the setter or the
        /// colour dialog last applied.
        /// </summary>
        protected int BackgroundColour3D {
            get { return button3dBackgroundColour.BackColor.ToArgb(); }
            set { SetSelectedColour(value, button3dBackgroundColour, label3dBackgroundColour); }
        }

        /// <summary>
        /// Returns the selected rule's RelativeDisplayName, or the combo box text when no DrawingRuleItem
        /// is selected, for example when the list is empty.
        /// </summary>
        protected string PresentationStyle3D {
            get {
                if (comboBox3dPresentationStyles.SelectedItem is DrawingRuleItem b)
                    return b.RelativeDisplayName;

                return comboBox3dPresentationStyles.Text;
            }

            // Each assignment clears and reloads the whole list, so the combo shows the drawing
            // rules configured when the value is assigned.
            set { FillDrawingStyles(comboBox3dPresentationStyles, DrawingRuleType.View3d, value); }
        }

        protected bool AutoOpen3D {
            get { return checkBox3dAutoOpen.Checked; }
            set { checkBox3dAutoOpen.Checked = value; }
        }

        protected int BackgroundColourPlan {
            get { return buttonPlanBackgroundColour.BackColor.ToArgb(); }
            set { SetSelectedColour(value, buttonPlanBackgroundColour, labelPlanBackgroundColour); }
        }

        protected string PresentationStylePlan {
            get {
                if (comboBoxPlanPresentationStyles.SelectedItem is DrawingRuleItem b)
                    return b.RelativeDisplayName;

                return comboBoxPlanPresentationStyles.Text;
            }

            set { FillDrawingStyles(comboBoxPlanPresentationStyles, DrawingRuleType.ViewPlan, value); }
        }

        protected bool AutoOpenPlan {
            get { return checkBoxPlanAutoOpen.Checked; }
            set { checkBoxPlanAutoOpen.Checked = value; }
        }

        /// <summary>
        /// Sets the swatch colour and labels it with the colour's name when the Color is a named
        /// one, or with "Custom" otherwise.
        /// </summary>
        static void SetSelectedColour(int argb, Control colouredControl, Control colournameControl) {
            var colour = System.Drawing.Color.FromArgb(argb);
            colouredControl.BackColor = colour;
            colournameControl.Text = colour.IsNamedColor ? colour.Name : "Custom";
        }

        /// <summary>
        /// Refills the combo box with every rule of the given type and selects the one whose
        /// RelativeDisplayName matches drawingStyle, ignoring case.
        /// </summary>
        static void FillDrawingStyles(ComboBox comboBox, DrawingRuleType drawingRuleType, string drawingStyle) {
            comboBox.Items.Clear();
            DrawingRuleItem selecteditem = null;
            foreach (var style in NovapointConfiguration.GetAllDrawingRules(drawingRuleType)) {
                comboBox.Items.Add(style);
                // The comparison ignores case, and a later match replaces an earlier one, so with
                // duplicate names the last one in the sequence is selected.
                if (string.Compare(style.RelativeDisplayName, drawingStyle, true) == 0)
                    selecteditem = style;
            }

            if (comboBox.Items.Count > 0) {
                var index = 0;
                // The combos are Sorted, so Add can put items in a different order, and the item's
                // final position has to be looked up rather than counted in the loop.
                if (selecteditem != null)
                    index = comboBox.Items.IndexOf(selecteditem);

                // With no match, the first item in sorted order is selected.
                comboBox.SelectedIndex = index >= 0 ? index : 0;
                comboBox.Enabled = true;
                return;
            }
            // An empty list disables the combo, and the PresentationStyle getters then fall back
            // to its Text.
            comboBox.Enabled = false;
        }

        void buttonPlanBackgroundColour_Click(object sender, EventArgs e) {
            SelectColour(buttonPlanBackgroundColour, labelPlanBackgroundColour);
        }

        void button3dBackgroundColour_Click(object sender, EventArgs e) {
            SelectColour(button3dBackgroundColour, label3dBackgroundColour);
        }

        /// <summary>
        /// Opens the dialog owned by the control's form and seeded with its current colour; Cancel
        /// leaves the colour and label as they were.
        /// </summary>
        static void SelectColour(Control colouredControl, Control colournameControl = null) {
            using (var dialog = new ColorDialog {
                AnyColor = true,
                Color = colouredControl.BackColor,
                AllowFullOpen = true
            }) {
                if (dialog.ShowDialog(colouredControl.FindForm()) == DialogResult.OK)
                    SetSelectedColour(dialog.Color.ToArgb(), colouredControl, colournameControl);
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds an 11-row table whose rows are scaled from 32 units; row index 5 holds no control
        /// and is a third-height gap between the 3D group and the plan group.
        /// </summary>
        private void InitializeComponent() {
            const int controlHeight = 32;
            int rowHeight = ScaleHelper.ScaleValue(controlHeight, this);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DefaultDrawingRulesServerActivities));
            primaryTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            flowLayoutPanelAsRow1 = new System.Windows.Forms.FlowLayoutPanel();
            flowLayoutPanelAsRow2 = new System.Windows.Forms.FlowLayoutPanel();
            flowLayoutPanelAsRow3 = new System.Windows.Forms.FlowLayoutPanel();
            flowLayoutPanelAsRow4 = new System.Windows.Forms.FlowLayoutPanel();
            flowLayoutPanelAsRow5 = new System.Windows.Forms.FlowLayoutPanel();
            flowLayoutPanelAsRow6 = new System.Windows.Forms.FlowLayoutPanel();
            flowLayoutPanelAsRow7 = new System.Windows.Forms.FlowLayoutPanel();
            flowLayoutPanelAsRow8 = new System.Windows.Forms.FlowLayoutPanel();
            flowLayoutPanelAsRow9 = new System.Windows.Forms.FlowLayoutPanel();
            flowLayoutPanelAsRow10 = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.checkBox3dAutoOpen = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.checkBoxPlanAutoOpen = new System.Windows.Forms.CheckBox();
            this.comboBox3dPresentationStyles = new System.Windows.Forms.ComboBox();
            this.comboBoxPlanPresentationStyles = new System.Windows.Forms.ComboBox();
            this.labelPlanBackgroundColour = new System.Windows.Forms.Label();
            this.label3dBackgroundColour = new System.Windows.Forms.Label();
            this.buttonPlanBackgroundColour = new System.Windows.Forms.Button();
            this.button3dBackgroundColour = new System.Windows.Forms.Button();
            this.checkBox3dZoomChanges = new System.Windows.Forms.CheckBox();
            this.checkBoxPlanZoomChanges = new System.Windows.Forms.CheckBox();
            primaryTableLayoutPanel.SuspendLayout();
            flowLayoutPanelAsRow1.SuspendLayout();
            flowLayoutPanelAsRow2.SuspendLayout();
            flowLayoutPanelAsRow3.SuspendLayout();
            flowLayoutPanelAsRow4.SuspendLayout();
            flowLayoutPanelAsRow5.SuspendLayout();
            flowLayoutPanelAsRow6.SuspendLayout();
            flowLayoutPanelAsRow7.SuspendLayout();
            flowLayoutPanelAsRow8.SuspendLayout();
            flowLayoutPanelAsRow9.SuspendLayout();
            flowLayoutPanelAsRow10.SuspendLayout();
            this.SuspendLayout();
            // 
            // primaryTableLayoutPanel
            // 
            primaryTableLayoutPanel.AutoSize = true;
            primaryTableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            primaryTableLayoutPanel.ColumnCount = 1;
            primaryTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100.0F));
            primaryTableLayoutPanel.Controls.Add(flowLayoutPanelAsRow1, 0, 0);
            primaryTableLayoutPanel.Controls.Add(flowLayoutPanelAsRow2, 0, 1);
            primaryTableLayoutPanel.Controls.Add(flowLayoutPanelAsRow3, 0, 2);
            primaryTableLayoutPanel.Controls.Add(flowLayoutPanelAsRow4, 0, 3);
            primaryTableLayoutPanel.Controls.Add(flowLayoutPanelAsRow5, 0, 4);
            primaryTableLayoutPanel.Controls.Add(flowLayoutPanelAsRow6, 0, 6);
            primaryTableLayoutPanel.Controls.Add(flowLayoutPanelAsRow7, 0, 7);
            primaryTableLayoutPanel.Controls.Add(flowLayoutPanelAsRow8, 0, 8);
            primaryTableLayoutPanel.Controls.Add(flowLayoutPanelAsRow9, 0, 9);
            primaryTableLayoutPanel.Controls.Add(flowLayoutPanelAsRow10, 0, 10);
            primaryTableLayoutPanel.Dock = DockStyle.Fill;
            primaryTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            primaryTableLayoutPanel.Name = "tableLayoutPanel1";
            primaryTableLayoutPanel.RowCount = 11;
            primaryTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, rowHeight));
            primaryTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, rowHeight));
            primaryTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, rowHeight));
            primaryTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, rowHeight));
            primaryTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, rowHeight));
            primaryTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, rowHeight / 3));
            primaryTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, rowHeight));
            primaryTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, rowHeight));
            primaryTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, rowHeight));
            primaryTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, rowHeight));
            primaryTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, rowHeight));
            primaryTableLayoutPanel.Size = new System.Drawing.Size(800, 450);
            primaryTableLayoutPanel.TabIndex = 0;
            // 
            // flowLayoutPanelAsRow1
            // 
            flowLayoutPanelAsRow1.Controls.Add(this.label1);
            flowLayoutPanelAsRow1.Dock = DockStyle.Fill;
            flowLayoutPanelAsRow1.Location = new System.Drawing.Point(3, 3);
            flowLayoutPanelAsRow1.Name = "flowLayoutPanelAsRow1";
            flowLayoutPanelAsRow1.Size = new System.Drawing.Size(794, rowHeight);
            flowLayoutPanelAsRow1.TabIndex = 2;
            // 
            // flowLayoutPanelAsRow2
            // 
            flowLayoutPanelAsRow2.Controls.Add(this.label4);
            flowLayoutPanelAsRow2.Controls.Add(this.button3dBackgroundColour);
            flowLayoutPanelAsRow2.Controls.Add(this.label3dBackgroundColour);
            flowLayoutPanelAsRow2.Dock = DockStyle.Fill;
            flowLayoutPanelAsRow2.Location = new System.Drawing.Point(3, 43);
            flowLayoutPanelAsRow2.Name = "flowLayoutPanelAsRow2";
            flowLayoutPanelAsRow2.Size = new System.Drawing.Size(794, rowHeight);
            flowLayoutPanelAsRow2.TabIndex = 3;
            // 
            // flowLayoutPanelAsRow3
            // 
            flowLayoutPanelAsRow3.Controls.Add(this.label3);
            flowLayoutPanelAsRow3.Controls.Add(this.comboBox3dPresentationStyles);
            flowLayoutPanelAsRow3.Dock = DockStyle.Fill;
            flowLayoutPanelAsRow3.Location = new System.Drawing.Point(3, 83);
            flowLayoutPanelAsRow3.Name = "flowLayoutPanelAsRow3";
            flowLayoutPanelAsRow3.Size = new System.Drawing.Size(794, rowHeight);
            flowLayoutPanelAsRow3.TabIndex = 4;
            // 
            // flowLayoutPanelAsRow4
            // 
            flowLayoutPanelAsRow4.Controls.Add(this.checkBox3dAutoOpen);
            flowLayoutPanelAsRow4.Dock = DockStyle.Fill;
            flowLayoutPanelAsRow4.Location = new System.Drawing.Point(3, 123);
            flowLayoutPanelAsRow4.Name = "flowLayoutPanelAsRow4";
            flowLayoutPanelAsRow4.Size = new System.Drawing.Size(794, rowHeight);
            flowLayoutPanelAsRow4.TabIndex = 5;
            // 
            // flowLayoutPanelAsRow5
            // 
            flowLayoutPanelAsRow5.Controls.Add(this.checkBox3dZoomChanges);
            flowLayoutPanelAsRow5.Dock = DockStyle.Fill;
            flowLayoutPanelAsRow5.Location = new System.Drawing.Point(3, 163);
            flowLayoutPanelAsRow5.Name = "flowLayoutPanelAsRow5";
            flowLayoutPanelAsRow5.Size = new System.Drawing.Size(794, rowHeight);
            flowLayoutPanelAsRow5.TabIndex = 6;
            // 
            // flowLayoutPanelAsRow6
            // 
            flowLayoutPanelAsRow6.Controls.Add(this.label2);
            flowLayoutPanelAsRow6.Dock = DockStyle.Fill;
            flowLayoutPanelAsRow6.Location = new System.Drawing.Point(3, 203);
            flowLayoutPanelAsRow6.Name = "flowLayoutPanelAsRow6";
            flowLayoutPanelAsRow6.Size = new System.Drawing.Size(794, rowHeight);
            flowLayoutPanelAsRow6.TabIndex = 7;
            // 
            // flowLayoutPanelAsRow7
            // 
            flowLayoutPanelAsRow7.Controls.Add(this.label6);
            flowLayoutPanelAsRow7.Controls.Add(this.buttonPlanBackgroundColour);
            flowLayoutPanelAsRow7.Controls.Add(this.labelPlanBackgroundColour);
            flowLayoutPanelAsRow7.Dock = DockStyle.Fill;
            flowLayoutPanelAsRow7.Location = new System.Drawing.Point(3, 243);
            flowLayoutPanelAsRow7.Name = "flowLayoutPanelAsRow7";
            flowLayoutPanelAsRow7.Size = new System.Drawing.Size(794, rowHeight);
            flowLayoutPanelAsRow7.TabIndex = 8;
            // 
            // flowLayoutPanelAsRow8
            // 
            flowLayoutPanelAsRow8.Controls.Add(this.label5);
            flowLayoutPanelAsRow8.Controls.Add(this.comboBoxPlanPresentationStyles);
            flowLayoutPanelAsRow8.Dock = DockStyle.Fill;
            flowLayoutPanelAsRow8.Location = new System.Drawing.Point(3, 283);
            flowLayoutPanelAsRow8.Name = "flowLayoutPanelAsRow8";
            flowLayoutPanelAsRow8.Size = new System.Drawing.Size(794, rowHeight);
            flowLayoutPanelAsRow8.TabIndex = 9;
            // 
            // flowLayoutPanelAsRow9
            // 
            flowLayoutPanelAsRow9.Controls.Add(this.checkBoxPlanAutoOpen);
            flowLayoutPanelAsRow9.Dock = DockStyle.Fill;
            flowLayoutPanelAsRow9.Location = new System.Drawing.Point(3, 323);
            flowLayoutPanelAsRow9.Name = "flowLayoutPanelAsRow9";
            flowLayoutPanelAsRow9.Size = new System.Drawing.Size(794, rowHeight);
            flowLayoutPanelAsRow9.TabIndex = 10;
            // 
            // flowLayoutPanelAsRow10
            // 
            flowLayoutPanelAsRow10.Controls.Add(this.checkBoxPlanZoomChanges);
            flowLayoutPanelAsRow10.Dock = DockStyle.Fill;
            flowLayoutPanelAsRow10.Location = new System.Drawing.Point(3, 363);
            flowLayoutPanelAsRow10.Name = "flowLayoutPanelAsRow10";
            flowLayoutPanelAsRow10.Size = new System.Drawing.Size(794, 84);
            flowLayoutPanelAsRow10.TabIndex = 11;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.Font = new System.Drawing.Font(this.label1.Font, FontStyle.Bold);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.label2.Font = new System.Drawing.Font(this.label2.Font, FontStyle.Bold);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // checkBox3dAutoOpen
            // 
            resources.ApplyResources(this.checkBox3dAutoOpen, "checkBox3dAutoOpen");
            this.checkBox3dAutoOpen.Name = "checkBox3dAutoOpen";
            this.checkBox3dAutoOpen.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // checkBoxPlanAutoOpen
            // 
            resources.ApplyResources(this.checkBoxPlanAutoOpen, "checkBoxPlanAutoOpen");
            this.checkBoxPlanAutoOpen.Name = "checkBoxPlanAutoOpen";
            this.checkBoxPlanAutoOpen.UseVisualStyleBackColor = true;
            // 
            // comboBox3dPresentationStyles
            // 
            this.comboBox3dPresentationStyles.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox3dPresentationStyles.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox3dPresentationStyles, "comboBox3dPresentationStyles");
            this.comboBox3dPresentationStyles.Name = "comboBox3dPresentationStyles";
            this.comboBox3dPresentationStyles.Sorted = true;
            this.comboBox3dPresentationStyles.Dock = DockStyle.Fill;
            this.comboBox3dPresentationStyles.Margin = new Padding(0, 0, 0, 0);
            // 
            // comboBoxPlanPresentationStyles
            // 
            this.comboBoxPlanPresentationStyles.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPlanPresentationStyles.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxPlanPresentationStyles, "comboBoxPlanPresentationStyles");
            this.comboBoxPlanPresentationStyles.Name = "comboBoxPlanPresentationStyles";
            this.comboBoxPlanPresentationStyles.Sorted = true;
            this.comboBoxPlanPresentationStyles.Margin = new Padding(0, 0, 0, 0);
            this.comboBoxPlanPresentationStyles.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left);
            // 
            // labelPlanBackgroundColour
            // 
            resources.ApplyResources(this.labelPlanBackgroundColour, "labelPlanBackgroundColour");
            this.labelPlanBackgroundColour.Name = "labelPlanBackgroundColour";
            // 
            // label3dBackgroundColour
            // 
            resources.ApplyResources(this.label3dBackgroundColour, "label3dBackgroundColour");
            this.label3dBackgroundColour.Name = "label3dBackgroundColour";
            // 
            // buttonPlanBackgroundColour
            // 
            this.buttonPlanBackgroundColour.BackColor = SystemColors.Control;
            resources.ApplyResources(this.buttonPlanBackgroundColour, "buttonPlanBackgroundColour");
            this.buttonPlanBackgroundColour.Name = "buttonPlanBackgroundColour";
            this.buttonPlanBackgroundColour.UseVisualStyleBackColor = false;
            this.buttonPlanBackgroundColour.Padding = new Padding(0);
            this.buttonPlanBackgroundColour.Margin = new Padding(0);
            this.buttonPlanBackgroundColour.Click += new System.EventHandler(this.buttonPlanBackgroundColour_Click);
            // 
            // button3dBackgroundColour
            // 
            this.button3dBackgroundColour.BackColor = SystemColors.Control;
            resources.ApplyResources(this.button3dBackgroundColour, "button3dBackgroundColour");
            this.button3dBackgroundColour.Name = "button3dBackgroundColour";
            this.button3dBackgroundColour.UseVisualStyleBackColor = false;
            this.button3dBackgroundColour.Padding = new Padding(0);
            this.button3dBackgroundColour.Margin = new Padding(0);
            this.button3dBackgroundColour.Click += new System.EventHandler(this.button3dBackgroundColour_Click);
            // 
            // checkBox3dZoomChanges
            // 
            resources.ApplyResources(this.checkBox3dZoomChanges, "checkBox3dZoomChanges");
            this.checkBox3dZoomChanges.Name = "checkBox3dZoomChanges";
            this.checkBox3dZoomChanges.UseVisualStyleBackColor = true;
            // 
            // checkBoxPlanZoomChanges
            // 
            resources.ApplyResources(this.checkBoxPlanZoomChanges, "checkBoxPlanZoomChanges");
            this.checkBoxPlanZoomChanges.Name = "checkBoxPlanZoomChanges";
            this.checkBoxPlanZoomChanges.UseVisualStyleBackColor = true;
            // 
            // DefaultDrawingRulesServerActivities
            //
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(primaryTableLayoutPanel);
            resources.ApplyResources(this, "$this");
            HeaderText = Cyvovo.Novapoint.Properties.Resources.HeaderText_DefaultDrawingRulesServerActions;
            MenuText = Cyvovo.Novapoint.Properties.Resources.MenuText_Server;
            this.MinimumSize = new System.Drawing.Size(300, 250);
            this.Name = "DefaultDrawingRulesServerActivities";
            primaryTableLayoutPanel.ResumeLayout(false);
            primaryTableLayoutPanel.PerformLayout();
            flowLayoutPanelAsRow1.ResumeLayout(false);
            flowLayoutPanelAsRow1.PerformLayout();
            flowLayoutPanelAsRow2.ResumeLayout(false);
            flowLayoutPanelAsRow2.PerformLayout();
            flowLayoutPanelAsRow3.ResumeLayout(false);
            flowLayoutPanelAsRow3.PerformLayout();
            flowLayoutPanelAsRow4.ResumeLayout(false);
            flowLayoutPanelAsRow4.PerformLayout();
            flowLayoutPanelAsRow5.ResumeLayout(false);
            flowLayoutPanelAsRow5.PerformLayout();
            flowLayoutPanelAsRow6.ResumeLayout(false);
            flowLayoutPanelAsRow6.PerformLayout();
            flowLayoutPanelAsRow7.ResumeLayout(false);
            flowLayoutPanelAsRow7.PerformLayout();
            flowLayoutPanelAsRow8.ResumeLayout(false);
            flowLayoutPanelAsRow8.PerformLayout();
            flowLayoutPanelAsRow9.ResumeLayout(false);
            flowLayoutPanelAsRow9.PerformLayout();
            flowLayoutPanelAsRow10.ResumeLayout(false);
            flowLayoutPanelAsRow10.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// These are protected so that derived panels can read, scale and set them directly.
        /// </summary>
        protected TableLayoutPanel primaryTableLayoutPanel;
        protected FlowLayoutPanel flowLayoutPanelAsRow1;
        protected FlowLayoutPanel flowLayoutPanelAsRow2;
        protected FlowLayoutPanel flowLayoutPanelAsRow3;
        protected FlowLayoutPanel flowLayoutPanelAsRow4;
        protected FlowLayoutPanel flowLayoutPanelAsRow5;
        protected FlowLayoutPanel flowLayoutPanelAsRow6;
        protected FlowLayoutPanel flowLayoutPanelAsRow7;
        protected FlowLayoutPanel flowLayoutPanelAsRow8;
        protected FlowLayoutPanel flowLayoutPanelAsRow9;
        protected FlowLayoutPanel flowLayoutPanelAsRow10;

        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private CheckBox checkBox3dAutoOpen;
        private Label label5;
        private Label label6;
        private CheckBox checkBoxPlanAutoOpen;
        protected ComboBox comboBox3dPresentationStyles;
        protected ComboBox comboBoxPlanPresentationStyles;
        private Label labelPlanBackgroundColour;
        private Label label3dBackgroundColour;
        protected Button buttonPlanBackgroundColour;
        protected Button button3dBackgroundColour;
        protected CheckBox checkBoxPlanZoomChanges;
        protected CheckBox checkBox3dZoomChanges;
    }
}

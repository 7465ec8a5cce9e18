/*
 * Lets the user pick the separator of a DelimitedSeparatorCommand with five radio buttons and a
 * one-character box for the Other case. The SeparatorType and Separator properties read and write
 * the controls, not the command. NotifyChanged copies both values into the command whenever a
 * radio button's CheckedChanged fires, and OnCommandChanged copies the command back into the
 * controls.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Core.IO
{
    public class DelimitedSeparatorCommandControl : FormatCommandControl
    {
        private System.ComponentModel.IContainer? components;

        public DelimitedSeparatorCommandControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the choice from the radio buttons. When none is checked, the result falls back to
        /// Tab.
        /// </summary>
        public SeparatorType SeparatorType
        {
            get
            {
                SeparatorType result = SeparatorType.Tab;
                if (m_TabRadioButton.Checked)
                {
                    result = SeparatorType.Tab;
                }
                else if (m_SemicolonRadioButton.Checked)
                {
                    result = SeparatorType.Semicolon;
                }
                else if (m_CommaRadioButton.Checked)
                {
                    result = SeparatorType.Comma;
                }
                else if (m_SpaceRadioButton.Checked)
                {
                    result = SeparatorType.Space;
                }
                else if (m_OtherRadioButton.Checked)
                {
                    result = SeparatorType.Other;
                }
                return result;
            }
            set
            {
                // A value outside the five cases leaves every button as it was.
                switch (value)
                {
                    case SeparatorType.Tab:
                        m_TabRadioButton.Checked = true;
                        break;
                    case SeparatorType.Semicolon:
                        m_SemicolonRadioButton.Checked = true;
                        break;
                    case SeparatorType.Comma:
                        m_CommaRadioButton.Checked = true;
                        break;
                    case SeparatorType.Space:
                        m_SpaceRadioButton.Checked = true;
                        break;
                    case SeparatorType.Other:
                        m_OtherRadioButton.Checked = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the first character of the Other box, or a space when the box is empty. The
        /// box's MaxLength of 1 limits typing to one character.
        /// </summary>
        public char Separator
        {
            get
            {
                if (m_OtherTextBox.Text.Length > 0)
                {
                    return m_OtherTextBox.Text[0];
                }
                else
                {
                    return ' ';
                }
            }
            set
            {
                m_OtherTextBox.Text = value.ToString();
            }
        }

        /// <summary>
        /// Called only from the radio buttons' CheckedChanged handlers, so the command picks up a
        /// changed Other character the next time a radio button changes.
        /// </summary>
        private void NotifyChanged()
        {
            if (Command is DelimitedSeparatorCommand c)
            {
                c.SeparatorType = SeparatorType;
                c.Separator = Separator;
            }
        }

        /// <summary>
        /// Keeps the Other box editable only while Other is selected.
        /// </summary>
        private void UpdateEnabledOtherSeparatorBox()
        {
            m_OtherTextBox.Enabled = m_OtherRadioButton.Checked;
        }

        private void m_OtherRadioButton_CheckedChanged(object? sender, System.EventArgs e)
        {
            UpdateEnabledOtherSeparatorBox();
            NotifyChanged();
        }

        private void m_TabRadioButton_CheckedChanged(object? sender, System.EventArgs e)
        {
            UpdateEnabledOtherSeparatorBox();
            NotifyChanged();
        }

        private void m_SemicolonRadioButton_CheckedChanged(object? sender, System.EventArgs e)
        {
            UpdateEnabledOtherSeparatorBox();
            NotifyChanged();
        }

        private void m_CommaRadioButton_CheckedChanged(object? sender, System.EventArgs e)
        {
            UpdateEnabledOtherSeparatorBox();
            NotifyChanged();
        }

        private void m_SpaceRadioButton_CheckedChanged(object? sender, System.EventArgs e)
        {
            UpdateEnabledOtherSeparatorBox();
            NotifyChanged();
        }

        public override System.Type CommandType
        {
            get
            {
                return typeof(DelimitedSeparatorCommand);
            }
        }

        /// <summary>
        /// Separator must be set before SeparatorType, because checking a button raises
        /// CheckedChanged, whose NotifyChanged reads Separator from the box. Take a command holding
        /// Other and ';' loaded over a box holding ',' with Tab checked: in the reverse order, ','
        /// would be written into the command. If the button is already checked, no event fires and
        /// the command is not touched.
        /// </summary>
        public override void OnCommandChanged()
        {
            base.OnCommandChanged();

            if (Command is DelimitedSeparatorCommand s)
            {
                Separator = s.Separator;
                SeparatorType = s.SeparatorType;
            }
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
        /// The five radio buttons share this control as parent, so checking one unchecks the
        /// others.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(DelimitedSeparatorCommandControl));
            this.m_TabRadioButton = new System.Windows.Forms.RadioButton();
            this.m_SemicolonRadioButton = new System.Windows.Forms.RadioButton();
            this.m_CommaRadioButton = new System.Windows.Forms.RadioButton();
            this.m_SpaceRadioButton = new System.Windows.Forms.RadioButton();
            this.m_OtherRadioButton = new System.Windows.Forms.RadioButton();
            this.m_OtherTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // m_TabRadioButton
            // 
            resources.ApplyResources(this.m_TabRadioButton, "m_TabRadioButton");
            this.m_TabRadioButton.AutoSize = true;
            this.m_TabRadioButton.Location = new System.Drawing.Point(3, 3);
            this.m_TabRadioButton.Name = "m_TabRadioButton";
            this.m_TabRadioButton.Size = new System.Drawing.Size(54, 21);
            this.m_TabRadioButton.TabIndex = 0;
            this.m_TabRadioButton.TabStop = true;
            this.m_TabRadioButton.UseVisualStyleBackColor = true;
            this.m_TabRadioButton.CheckedChanged += new System.EventHandler(this.m_TabRadioButton_CheckedChanged);
            // 
            // m_SemicolonRadioButton
            // 
            resources.ApplyResources(this.m_SemicolonRadioButton, "m_SemicolonRadioButton");
            this.m_SemicolonRadioButton.AutoSize = true;
            this.m_SemicolonRadioButton.Location = new System.Drawing.Point(3, 30);
            this.m_SemicolonRadioButton.Name = "m_SemicolonRadioButton";
            this.m_SemicolonRadioButton.Size = new System.Drawing.Size(94, 21);
            this.m_SemicolonRadioButton.TabIndex = 1;
            this.m_SemicolonRadioButton.TabStop = true;
            this.m_SemicolonRadioButton.UseVisualStyleBackColor = true;
            this.m_SemicolonRadioButton.CheckedChanged += new System.EventHandler(this.m_SemicolonRadioButton_CheckedChanged);
            // 
            // m_CommaRadioButton
            // 
            resources.ApplyResources(this.m_CommaRadioButton, "m_CommaRadioButton");
            this.m_CommaRadioButton.AutoSize = true;
            this.m_CommaRadioButton.Location = new System.Drawing.Point(3, 57);
            this.m_CommaRadioButton.Name = "m_CommaRadioButton";
            this.m_CommaRadioButton.Size = new System.Drawing.Size(76, 21);
            this.m_CommaRadioButton.TabIndex = 2;
            this.m_CommaRadioButton.TabStop = true;
            this.m_CommaRadioButton.UseVisualStyleBackColor = true;
            this.m_CommaRadioButton.CheckedChanged += new System.EventHandler(this.m_CommaRadioButton_CheckedChanged);
            // 
            // m_SpaceRadioButton
            // 
            resources.ApplyResources(this.m_SpaceRadioButton, "m_SpaceRadioButton");
            this.m_SpaceRadioButton.AutoSize = true;
            this.m_SpaceRadioButton.Location = new System.Drawing.Point(3, 84);
            this.m_SpaceRadioButton.Name = "m_SpaceRadioButton";
            this.m_SpaceRadioButton.Size = new System.Drawing.Size(69, 21);
            this.m_SpaceRadioButton.TabIndex = 3;
            this.m_SpaceRadioButton.TabStop = true;
            this.m_SpaceRadioButton.UseVisualStyleBackColor = true;
            this.m_SpaceRadioButton.CheckedChanged += new System.EventHandler(this.m_SpaceRadioButton_CheckedChanged);
            // 
            // m_OtherRadioButton
            // 
            resources.ApplyResources(this.m_OtherRadioButton, "m_OtherRadioButton");
            this.m_OtherRadioButton.AutoSize = true;
            this.m_OtherRadioButton.Location = new System.Drawing.Point(3, 111);
            this.m_OtherRadioButton.Name = "m_OtherRadioButton";
            this.m_OtherRadioButton.Size = new System.Drawing.Size(65, 21);
            this.m_OtherRadioButton.TabIndex = 4;
            this.m_OtherRadioButton.TabStop = true;
            this.m_OtherRadioButton.UseVisualStyleBackColor = true;
            this.m_OtherRadioButton.CheckedChanged += new System.EventHandler(this.m_OtherRadioButton_CheckedChanged);
            // 
            // m_OtherTextBox
            // 
            resources.ApplyResources(this.m_OtherTextBox, "m_OtherTextBox");
            this.m_OtherTextBox.Location = new System.Drawing.Point(103, 110);
            this.m_OtherTextBox.MaxLength = 1;
            this.m_OtherTextBox.Name = "m_OtherTextBox";
            this.m_OtherTextBox.Size = new System.Drawing.Size(32, 22);
            this.m_OtherTextBox.TabIndex = 5;
            // 
            // DelimitedSeparatorCommandControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_OtherTextBox);
            this.Controls.Add(this.m_OtherRadioButton);
            this.Controls.Add(this.m_SpaceRadioButton);
            this.Controls.Add(this.m_CommaRadioButton);
            this.Controls.Add(this.m_SemicolonRadioButton);
            this.Controls.Add(this.m_TabRadioButton);
            this.Name = "SeparatorControl";
            this.Size = new System.Drawing.Size(163, 149);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RadioButton m_TabRadioButton;
        private System.Windows.Forms.RadioButton m_SemicolonRadioButton;
        private System.Windows.Forms.RadioButton m_CommaRadioButton;
        private System.Windows.Forms.RadioButton m_SpaceRadioButton;
        private System.Windows.Forms.RadioButton m_OtherRadioButton;
        private System.Windows.Forms.TextBox m_OtherTextBox;
    }
}

namespace Cyvovo.Novapoint.Core.UI
{
    partial class AccountPanel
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_signInButton = new System.Windows.Forms.Button();
            this.m_logoPictureBox = new System.Windows.Forms.PictureBox();
            this.m_pageHeadingLabel = new System.Windows.Forms.Label();
            this.m_subHeadingLabel = new System.Windows.Forms.Label();
            this.m_textLabel = new System.Windows.Forms.Label();
            this.m_linkLabel = new System.Windows.Forms.LinkLabel();
            this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_leftPanel = new System.Windows.Forms.Panel();
            this.m_linkLabelSubs = new System.Windows.Forms.LinkLabel();
            this.m_signOutDisabledLabel = new System.Windows.Forms.Label();
            this.m_signOutButton = new System.Windows.Forms.Button();
            this.m_switchUserButton = new System.Windows.Forms.Button();
            this.m_pictureBox = new System.Windows.Forms.PictureBox();
            this.m_signInExplanationLabel = new System.Windows.Forms.Label();
            this.m_cleanupOldWorksetsLinkLabel = new System.Windows.Forms.LinkLabel();
            this.m_rightPanel = new System.Windows.Forms.Panel();
            this.m_licenseDaysRemainingValueLabel = new System.Windows.Forms.Label();
            this.m_licenseDaysRemainingLabel = new System.Windows.Forms.Label();
            this.m_licenseSystemValueLabel = new System.Windows.Forms.Label();
            this.m_licenseStatusValueLabel = new System.Windows.Forms.Label();
            this.m_changeLicenseSystemLinkLabel = new System.Windows.Forms.LinkLabel();
            this.m_licenseSystemLabel = new System.Windows.Forms.Label();
            this.m_licenseStatusLabel = new System.Windows.Forms.Label();
            this.m_productInfoSubHeadingLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_logoPictureBox)).BeginInit();
            this.m_tableLayoutPanel.SuspendLayout();
            this.m_leftPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).BeginInit();
            this.m_rightPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_signInButton
            // 
            this.m_signInButton.AutoSize = true;
            this.m_signInButton.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.m_signInButton.Location = new System.Drawing.Point(82, 379);
            this.m_signInButton.Name = "m_signInButton";
            this.m_signInButton.Size = new System.Drawing.Size(68, 31);
            this.m_signInButton.TabIndex = 0;
            this.m_signInButton.Text = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.SignInText;
            this.m_signInButton.UseVisualStyleBackColor = true;
            this.m_signInButton.Click += new System.EventHandler(this.m_signInButton_Click);
            // 
            // m_logoPictureBox
            // 
            this.m_logoPictureBox.Image = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.Quadri_Logo_RGB_Horizontal_60;
            this.m_logoPictureBox.Location = new System.Drawing.Point(82, 39);
            this.m_logoPictureBox.Name = "m_logoPictureBox";
            this.m_logoPictureBox.Size = new System.Drawing.Size(264, 65);
            this.m_logoPictureBox.TabIndex = 1;
            this.m_logoPictureBox.TabStop = false;
            // 
            // m_pageHeadingLabel
            // 
            this.m_pageHeadingLabel.AutoSize = true;
            this.m_pageHeadingLabel.Font = new System.Drawing.Font("Segoe UI", 28F);
            this.m_pageHeadingLabel.Location = new System.Drawing.Point(74, 152);
            this.m_pageHeadingLabel.Name = "m_pageHeadingLabel";
            this.m_pageHeadingLabel.Size = new System.Drawing.Size(162, 51);
            this.m_pageHeadingLabel.TabIndex = 2;
            this.m_pageHeadingLabel.Text = "Account";
            // 
            // m_subHeadingLabel
            // 
            this.m_subHeadingLabel.AutoSize = true;
            this.m_subHeadingLabel.Font = new System.Drawing.Font("Segoe UI", 14F);
            this.m_subHeadingLabel.Location = new System.Drawing.Point(160, 218);
            this.m_subHeadingLabel.Name = "m_subHeadingLabel";
            this.m_subHeadingLabel.Size = new System.Drawing.Size(155, 25);
            this.m_subHeadingLabel.TabIndex = 3;
            this.m_subHeadingLabel.Text = "Sign in to Quadri";
            // 
            // m_textLabel
            // 
            this.m_textLabel.AutoSize = true;
            this.m_textLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.m_textLabel.Location = new System.Drawing.Point(163, 249);
            this.m_textLabel.Name = "m_textLabel";
            this.m_textLabel.Size = new System.Drawing.Size(646, 21);
            this.m_textLabel.TabIndex = 4;
            this.m_textLabel.Text = "To start using Quadri and access Quadri resources you have to sign in using your T" +
    "rimble ID.";
            // 
            // m_linkLabel
            // 
            this.m_linkLabel.AutoSize = true;
            this.m_linkLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.m_linkLabel.LinkColor = System.Drawing.SystemColors.ControlText;
            this.m_linkLabel.Location = new System.Drawing.Point(80, 302);
            this.m_linkLabel.Name = "m_linkLabel";
            this.m_linkLabel.Size = new System.Drawing.Size(69, 21);
            this.m_linkLabel.TabIndex = 5;
            this.m_linkLabel.TabStop = true;
            this.m_linkLabel.Text = "My Page";
            this.m_linkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_linkLabel_LinkClicked);
            // 
            // m_tableLayoutPanel
            // 
            this.m_tableLayoutPanel.ColumnCount = 2;
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_tableLayoutPanel.Controls.Add(this.m_leftPanel, 0, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_rightPanel, 1, 0);
            this.m_tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.m_tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            this.m_tableLayoutPanel.RowCount = 1;
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tableLayoutPanel.Size = new System.Drawing.Size(1168, 608);
            this.m_tableLayoutPanel.TabIndex = 6;
            // 
            // m_leftPanel
            // 
            this.m_leftPanel.AutoSize = true;
            this.m_leftPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_leftPanel.Controls.Add(this.m_linkLabelSubs);
            this.m_leftPanel.Controls.Add(this.m_signOutDisabledLabel);
            this.m_leftPanel.Controls.Add(this.m_signOutButton);
            this.m_leftPanel.Controls.Add(this.m_switchUserButton);
            this.m_leftPanel.Controls.Add(this.m_pictureBox);
            this.m_leftPanel.Controls.Add(this.m_signInExplanationLabel);
            this.m_leftPanel.Controls.Add(this.m_cleanupOldWorksetsLinkLabel);
            this.m_leftPanel.Controls.Add(this.m_logoPictureBox);
            this.m_leftPanel.Controls.Add(this.m_signInButton);
            this.m_leftPanel.Controls.Add(this.m_linkLabel);
            this.m_leftPanel.Controls.Add(this.m_pageHeadingLabel);
            this.m_leftPanel.Controls.Add(this.m_textLabel);
            this.m_leftPanel.Controls.Add(this.m_subHeadingLabel);
            this.m_leftPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_leftPanel.Location = new System.Drawing.Point(0, 0);
            this.m_leftPanel.Margin = new System.Windows.Forms.Padding(0);
            this.m_leftPanel.Name = "m_leftPanel";
            this.m_leftPanel.Size = new System.Drawing.Size(812, 608);
            this.m_leftPanel.TabIndex = 0;
            // 
            // m_linkLabelSubs
            // 
            this.m_linkLabelSubs.AutoSize = true;
            this.m_linkLabelSubs.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.m_linkLabelSubs.LinkColor = System.Drawing.SystemColors.ControlText;
            this.m_linkLabelSubs.Location = new System.Drawing.Point(80, 323);
            this.m_linkLabelSubs.Name = "m_linkLabelSubs";
            this.m_linkLabelSubs.Size = new System.Drawing.Size(186, 21);
            this.m_linkLabelSubs.TabIndex = 15;
            this.m_linkLabelSubs.TabStop = true;
            this.m_linkLabelSubs.Text = "My Brimeto Subscriptions";
            this.m_linkLabelSubs.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_linkLabel_LinkClicked);
            // 
            // m_signOutDisabledLabel
            // 
            this.m_signOutDisabledLabel.AutoSize = true;
            this.m_signOutDisabledLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.m_signOutDisabledLabel.Location = new System.Drawing.Point(80, 431);
            this.m_signOutDisabledLabel.Name = "m_signOutDisabledLabel";
            this.m_signOutDisabledLabel.Size = new System.Drawing.Size(461, 21);
            this.m_signOutDisabledLabel.TabIndex = 14;
            this.m_signOutDisabledLabel.Text = "It is not possible to sign out or switch user when a binder is open.";
            // 
            // m_signOutButton
            // 
            this.m_signOutButton.AutoSize = true;
            this.m_signOutButton.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.m_signOutButton.Location = new System.Drawing.Point(196, 379);
            this.m_signOutButton.Name = "m_signOutButton";
            this.m_signOutButton.Size = new System.Drawing.Size(81, 31);
            this.m_signOutButton.TabIndex = 13;
            this.m_signOutButton.Text = "Sign Out";
            this.m_signOutButton.UseVisualStyleBackColor = true;
            this.m_signOutButton.Click += new System.EventHandler(this.m_signOutButton_Click);
            // 
            // m_switchUserButton
            // 
            this.m_switchUserButton.AutoSize = true;
            this.m_switchUserButton.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.m_switchUserButton.Location = new System.Drawing.Point(308, 379);
            this.m_switchUserButton.Name = "m_switchUserButton";
            this.m_switchUserButton.Size = new System.Drawing.Size(102, 31);
            this.m_switchUserButton.TabIndex = 12;
            this.m_switchUserButton.Text = "Switch User";
            this.m_switchUserButton.UseVisualStyleBackColor = true;
            this.m_switchUserButton.Click += new System.EventHandler(this.m_switchUserButton_Click);
            // 
            // m_pictureBox
            // 
            this.m_pictureBox.Location = new System.Drawing.Point(82, 223);
            this.m_pictureBox.Name = "m_pictureBox";
            this.m_pictureBox.Size = new System.Drawing.Size(70, 70);
            this.m_pictureBox.TabIndex = 11;
            this.m_pictureBox.TabStop = false;
            // 
            // m_signInExplanationLabel
            // 
            this.m_signInExplanationLabel.AutoSize = true;
            this.m_signInExplanationLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.m_signInExplanationLabel.Location = new System.Drawing.Point(80, 431);
            this.m_signInExplanationLabel.Name = "m_signInExplanationLabel";
            this.m_signInExplanationLabel.Size = new System.Drawing.Size(398, 21);
            this.m_signInExplanationLabel.TabIndex = 10;
            this.m_signInExplanationLabel.Text = "Button opens the default browser and uses it for sign-in.";
            // 
            // m_cleanupOldWorksetsLinkLabel
            // 
            this.m_cleanupOldWorksetsLinkLabel.AutoSize = true;
            this.m_cleanupOldWorksetsLinkLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.m_cleanupOldWorksetsLinkLabel.LinkColor = System.Drawing.SystemColors.ControlText;
            this.m_cleanupOldWorksetsLinkLabel.Location = new System.Drawing.Point(80, 481);
            this.m_cleanupOldWorksetsLinkLabel.Name = "m_cleanupOldWorksetsLinkLabel";
            this.m_cleanupOldWorksetsLinkLabel.Size = new System.Drawing.Size(218, 21);
            this.m_cleanupOldWorksetsLinkLabel.TabIndex = 6;
            this.m_cleanupOldWorksetsLinkLabel.TabStop = true;
            this.m_cleanupOldWorksetsLinkLabel.Text = "You have XX inactive worksets";
            this.m_cleanupOldWorksetsLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_cleanupOldWorksetsLinkLabel_LinkClicked);
            // 
            // m_rightPanel
            // 
            this.m_rightPanel.AutoSize = true;
            this.m_rightPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_rightPanel.Controls.Add(this.m_licenseDaysRemainingValueLabel);
            this.m_rightPanel.Controls.Add(this.m_licenseDaysRemainingLabel);
            this.m_rightPanel.Controls.Add(this.m_licenseSystemValueLabel);
            this.m_rightPanel.Controls.Add(this.m_licenseStatusValueLabel);
            this.m_rightPanel.Controls.Add(this.m_changeLicenseSystemLinkLabel);
            this.m_rightPanel.Controls.Add(this.m_licenseSystemLabel);
            this.m_rightPanel.Controls.Add(this.m_licenseStatusLabel);
            this.m_rightPanel.Controls.Add(this.m_productInfoSubHeadingLabel);
            this.m_rightPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_rightPanel.Location = new System.Drawing.Point(812, 0);
            this.m_rightPanel.Margin = new System.Windows.Forms.Padding(0);
            this.m_rightPanel.Name = "m_rightPanel";
            this.m_rightPanel.Size = new System.Drawing.Size(356, 608);
            this.m_rightPanel.TabIndex = 1;
            // 
            // m_licenseDaysRemainingValueLabel
            // 
            this.m_licenseDaysRemainingValueLabel.AutoSize = true;
            this.m_licenseDaysRemainingValueLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.m_licenseDaysRemainingValueLabel.Location = new System.Drawing.Point(143, 291);
            this.m_licenseDaysRemainingValueLabel.Name = "m_licenseDaysRemainingValueLabel";
            this.m_licenseDaysRemainingValueLabel.Size = new System.Drawing.Size(19, 21);
            this.m_licenseDaysRemainingValueLabel.TabIndex = 11;
            this.m_licenseDaysRemainingValueLabel.Text = "7";
            // 
            // m_licenseDaysRemainingLabel
            // 
            this.m_licenseDaysRemainingLabel.AutoSize = true;
            this.m_licenseDaysRemainingLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.m_licenseDaysRemainingLabel.Location = new System.Drawing.Point(22, 291);
            this.m_licenseDaysRemainingLabel.Name = "m_licenseDaysRemainingLabel";
            this.m_licenseDaysRemainingLabel.Size = new System.Drawing.Size(126, 21);
            this.m_licenseDaysRemainingLabel.TabIndex = 10;
            this.m_licenseDaysRemainingLabel.Text = "Days Remaining:";
            // 
            // m_licenseSystemValueLabel
            // 
            this.m_licenseSystemValueLabel.AutoSize = true;
            this.m_licenseSystemValueLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.m_licenseSystemValueLabel.Location = new System.Drawing.Point(143, 270);
            this.m_licenseSystemValueLabel.Name = "m_licenseSystemValueLabel";
            this.m_licenseSystemValueLabel.Size = new System.Drawing.Size(152, 21);
            this.m_licenseSystemValueLabel.TabIndex = 9;
            this.m_licenseSystemValueLabel.Text = "Named User License";
            // 
            // m_licenseStatusValueLabel
            // 
            this.m_licenseStatusValueLabel.AutoSize = true;
            this.m_licenseStatusValueLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.m_licenseStatusValueLabel.Location = new System.Drawing.Point(143, 249);
            this.m_licenseStatusValueLabel.Name = "m_licenseStatusValueLabel";
            this.m_licenseStatusValueLabel.Size = new System.Drawing.Size(44, 21);
            this.m_licenseStatusValueLabel.TabIndex = 8;
            this.m_licenseStatusValueLabel.Text = "Valid";
            // 
            // m_changeLicenseSystemLinkLabel
            // 
            this.m_changeLicenseSystemLinkLabel.AutoSize = true;
            this.m_changeLicenseSystemLinkLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.m_changeLicenseSystemLinkLabel.LinkColor = System.Drawing.SystemColors.ControlText;
            this.m_changeLicenseSystemLinkLabel.Location = new System.Drawing.Point(22, 337);
            this.m_changeLicenseSystemLinkLabel.Name = "m_changeLicenseSystemLinkLabel";
            this.m_changeLicenseSystemLinkLabel.Size = new System.Drawing.Size(173, 21);
            this.m_changeLicenseSystemLinkLabel.TabIndex = 6;
            this.m_changeLicenseSystemLinkLabel.TabStop = true;
            this.m_changeLicenseSystemLinkLabel.Text = "Change License System";
            this.m_changeLicenseSystemLinkLabel.Visible = false;
            // 
            // m_licenseSystemLabel
            // 
            this.m_licenseSystemLabel.AutoSize = true;
            this.m_licenseSystemLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.m_licenseSystemLabel.Location = new System.Drawing.Point(22, 270);
            this.m_licenseSystemLabel.Name = "m_licenseSystemLabel";
            this.m_licenseSystemLabel.Size = new System.Drawing.Size(119, 21);
            this.m_licenseSystemLabel.TabIndex = 7;
            this.m_licenseSystemLabel.Text = "License System:";
            // 
            // m_licenseStatusLabel
            // 
            this.m_licenseStatusLabel.AutoSize = true;
            this.m_licenseStatusLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.m_licenseStatusLabel.Location = new System.Drawing.Point(22, 249);
            this.m_licenseStatusLabel.Name = "m_licenseStatusLabel";
            this.m_licenseStatusLabel.Size = new System.Drawing.Size(110, 21);
            this.m_licenseStatusLabel.TabIndex = 6;
            this.m_licenseStatusLabel.Text = "License Status:";
            // 
            // m_productInfoSubHeadingLabel
            // 
            this.m_productInfoSubHeadingLabel.AutoSize = true;
            this.m_productInfoSubHeadingLabel.Font = new System.Drawing.Font("Segoe UI", 14F);
            this.m_productInfoSubHeadingLabel.Location = new System.Drawing.Point(20, 219);
            this.m_productInfoSubHeadingLabel.Name = "m_productInfoSubHeadingLabel";
            this.m_productInfoSubHeadingLabel.Size = new System.Drawing.Size(182, 25);
            this.m_productInfoSubHeadingLabel.TabIndex = 6;
            this.m_productInfoSubHeadingLabel.Text = "Product Information";
            // 
            // AccountPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tableLayoutPanel);
            this.Name = "AccountPanel";
            this.Size = new System.Drawing.Size(1168, 608);
            ((System.ComponentModel.ISupportInitialize)(this.m_logoPictureBox)).EndInit();
            this.m_tableLayoutPanel.ResumeLayout(false);
            this.m_tableLayoutPanel.PerformLayout();
            this.m_leftPanel.ResumeLayout(false);
            this.m_leftPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).EndInit();
            this.m_rightPanel.ResumeLayout(false);
            this.m_rightPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button m_signInButton;
        private System.Windows.Forms.PictureBox m_logoPictureBox;
        private System.Windows.Forms.Label m_pageHeadingLabel;
        private System.Windows.Forms.Label m_subHeadingLabel;
        private System.Windows.Forms.Label m_textLabel;
        private System.Windows.Forms.LinkLabel m_linkLabel;
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
        private System.Windows.Forms.Panel m_leftPanel;
        private System.Windows.Forms.Panel m_rightPanel;
        private System.Windows.Forms.Label m_productInfoSubHeadingLabel;
        private System.Windows.Forms.Label m_licenseSystemValueLabel;
        private System.Windows.Forms.Label m_licenseStatusValueLabel;
        private System.Windows.Forms.LinkLabel m_changeLicenseSystemLinkLabel;
        private System.Windows.Forms.Label m_licenseSystemLabel;
        private System.Windows.Forms.Label m_licenseStatusLabel;
        private System.Windows.Forms.LinkLabel m_cleanupOldWorksetsLinkLabel;
        private System.Windows.Forms.Label m_signInExplanationLabel;
        private System.Windows.Forms.Label m_licenseDaysRemainingValueLabel;
        private System.Windows.Forms.Label m_licenseDaysRemainingLabel;
        private System.Windows.Forms.PictureBox m_pictureBox;
        private System.Windows.Forms.Button m_switchUserButton;
        private System.Windows.Forms.Button m_signOutButton;
        private System.Windows.Forms.Label m_signOutDisabledLabel;
        private System.Windows.Forms.LinkLabel m_linkLabelSubs;
    }
}

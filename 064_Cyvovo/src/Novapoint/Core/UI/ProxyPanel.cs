/*
 * Shows the stored proxy configuration and writes each edit straight to NovapointConfiguration as
 * the user leaves a field, ticks the checkbox or picks a proxy mode. InitPanel fills the controls
 * with m_isInInit set, so the combo box handler does not write the loaded mode back.
 * EnableDisableSettings makes the host, port and credential fields usable only in the third proxy
 * mode, and the credentials only when authentication is ticked. The Validating handlers keep focus
 * on a host name or port that fails its check.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.Core.UI
{
	public class ProxyPanel : OptionsPanel
    {
        /// <summary>
        /// True only while InitPanel copies values into the controls; during that time the combo
        /// box handler skips its write-back.
        /// </summary>
        private bool m_isInInit = false;
        private IContainer components;
		private System.Windows.Forms.Label ProxyNameLabel;
		private System.Windows.Forms.TextBox ProxyNameTextBox;
		private System.Windows.Forms.Label ProxyPortLabel;
		private System.Windows.Forms.TextBox ProxyPortTextBox;
		private System.Windows.Forms.Label ProxySettingsLabel;
		private System.Windows.Forms.ComboBox ProxySettingsComboBox;
		private System.Windows.Forms.TextBox UsernameTextBox;
		private System.Windows.Forms.CheckBox UseAuthenticationCheckBox;
		private System.Windows.Forms.TextBox PasswordTextBox;
        private System.Windows.Forms.Label UsernameLabel;
        private System.Windows.Forms.Label PasswordLabel;
		private System.Windows.Forms.Label m_restartLabel;

		public ProxyPanel() : base(Settings.Default)
        {
            InitializeComponent();
        }

        public override bool StartupInit()
        {
            InitPanel();

            return true;
        }

        public override bool Reset()
        {
            InitPanel();
            return base.Reset();
        }

        private void InitPanel()
        {
            m_isInInit = true;
            // Setting SelectedIndex raises SelectedIndexChanged, which refreshes the enabled
            // state. The stored value must be a valid index from -1 to 2, or the ComboBox setter
            // throws.
            ProxySettingsComboBox.SelectedIndex = NovapointConfiguration.ProxySetting;
            ProxyNameTextBox.Text = NovapointConfiguration.ProxyName;
            ProxyPortTextBox.Text = NovapointConfiguration.ProxyPort.ToString();
            // Setting Checked raises CheckedChanged, which m_isInInit does not guard, so the
            // handler writes this same value back.
            UseAuthenticationCheckBox.Checked = NovapointConfiguration.ProxyUseAuthentication;
            UsernameTextBox.Text = NovapointConfiguration.ProxyUsername;
            PasswordTextBox.Text = NovapointConfiguration.ProxyPassword;

            m_isInInit = false;
        }

        private void EnableDisableSettings()
        {
            // Indices 0 and 1 disable the manual fields; only index 2, the last of the three
            // items, enables them.
            bool enable = ProxySettingsComboBox.SelectedIndex > 1;

            ProxyNameLabel.Enabled = enable;
            ProxyNameTextBox.Enabled = enable;
            ProxyPortLabel.Enabled = enable;
            ProxyPortTextBox.Enabled = enable;
            UseAuthenticationCheckBox.Enabled = enable;

            // The credential fields need both the manual mode and the ticked checkbox; for
            // example, index 2 with the box unticked leaves them disabled.
            bool enableAuthentication = enable && UseAuthenticationCheckBox.Checked;

            UsernameLabel.Enabled = enableAuthentication;
            UsernameTextBox.Enabled = enableAuthentication;
            PasswordLabel.Enabled = enableAuthentication;
            PasswordTextBox.Enabled = enableAuthentication;
        }

        private void ProxySettingsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableDisableSettings();
            if (m_isInInit == false)
				NovapointConfiguration.ProxySetting = this.ProxySettingsComboBox.SelectedIndex;
        }

		private void ProxyNameTextBox_Leave(object sender, EventArgs e)
		{
			NovapointConfiguration.ProxyName = ProxyNameTextBox.Text;
		}

		private void ProxyNameTextBox_Validating(object sender, CancelEventArgs e)
		{
			// Uri.CheckHostName returns Unknown for an empty string or for text that is neither a
			// DNS name nor an IP address, and cancelling keeps focus in the box.
			System.UriHostNameType type = System.Uri.CheckHostName(ProxyNameTextBox.Text);
			if (type == System.UriHostNameType.Unknown)
			{
				System.Windows.Forms.MessageBox.Show(Resources.InvalidProxyHostName, ApplicationBase.Instance.Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				e.Cancel = true;
			}
		}

		private void ProxyPortTextBox_Validating(object sender, CancelEventArgs e)
		{
			int number;
			// A failed parse leaves number at 0, which passes the range test, so the false result
			// from TryParse is kept. For example, "abc" fails on parsing and "70000" fails on the
			// range.
			bool validPort = int.TryParse(ProxyPortTextBox.Text, out number);
			if (number < 0 || number > 65535)
			{
				validPort = false;
			}
			if (!validPort)
			{
				System.Windows.Forms.MessageBox.Show(Resources.InvalidPortNumber, ApplicationBase.Instance.Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				e.Cancel = true;
			}
		}

		private void ProxyPortTextBox_Leave(object sender, EventArgs e)
		{
			int Port;
			// Stores any integer that parses; the 0 to 65535 range is checked by the Validating
			// handler.
			if (int.TryParse(ProxyPortTextBox.Text, out Port))
			{
				NovapointConfiguration.ProxyPort = Port;
			}
		}

		private void UseAuthenticationCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			NovapointConfiguration.ProxyUseAuthentication = UseAuthenticationCheckBox.Checked;
			EnableDisableSettings();
		}

		private void UsernameTextBox_Leave(object sender, EventArgs e)
		{
			NovapointConfiguration.ProxyUsername = UsernameTextBox.Text;
		}

		private void PasswordTextBox_Leave(object sender, EventArgs e)
		{
			NovapointConfiguration.ProxyPassword = PasswordTextBox.Text;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProxyPanel));
			this.ProxyNameLabel = new System.Windows.Forms.Label();
			this.ProxyNameTextBox = new System.Windows.Forms.TextBox();
			this.ProxyPortLabel = new System.Windows.Forms.Label();
			this.ProxyPortTextBox = new System.Windows.Forms.TextBox();
			this.ProxySettingsLabel = new System.Windows.Forms.Label();
			this.ProxySettingsComboBox = new System.Windows.Forms.ComboBox();
			this.UsernameTextBox = new System.Windows.Forms.TextBox();
			this.UseAuthenticationCheckBox = new System.Windows.Forms.CheckBox();
			this.PasswordTextBox = new System.Windows.Forms.TextBox();
            this.UsernameLabel = new System.Windows.Forms.Label();
            this.PasswordLabel = new System.Windows.Forms.Label();
			this.m_restartLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();

            resources.ApplyResources(this.ProxyNameLabel, "ProxyNameLabel");
            this.ProxyNameLabel.Name = "ProxyNameLabel";
            // 
            // ProxyNameTextBox
            // 
            resources.ApplyResources(this.ProxyNameTextBox, "ProxyNameTextBox");
            this.ProxyNameTextBox.Name = "ProxyNameTextBox";
            this.ProxyNameTextBox.Leave += new System.EventHandler(this.ProxyNameTextBox_Leave);
			this.ProxyNameTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.ProxyNameTextBox_Validating);

            resources.ApplyResources(this.ProxyPortLabel, "ProxyPortLabel");
            this.ProxyPortLabel.Name = "ProxyPortLabel";
            // 
            // ProxyPortTextBox
            // 
            resources.ApplyResources(this.ProxyPortTextBox, "ProxyPortTextBox");
            this.ProxyPortTextBox.Name = "ProxyPortTextBox";
            this.ProxyPortTextBox.Leave += new System.EventHandler(this.ProxyPortTextBox_Leave);
			this.ProxyPortTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.ProxyPortTextBox_Validating);

            resources.ApplyResources(this.ProxySettingsLabel, "ProxySettingsLabel");
            this.ProxySettingsLabel.Name = "ProxySettingsLabel";
            // 
            // ProxySettingsComboBox
            // 
            resources.ApplyResources(this.ProxySettingsComboBox, "ProxySettingsComboBox");
            this.ProxySettingsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ProxySettingsComboBox.FormattingEnabled = true;
            this.ProxySettingsComboBox.Items.AddRange(new object[] {
            resources.GetString("ProxySettingsComboBox.Items"),
            resources.GetString("ProxySettingsComboBox.Items1"),
            resources.GetString("ProxySettingsComboBox.Items2")});
            this.ProxySettingsComboBox.Name = "ProxySettingsComboBox";
            this.ProxySettingsComboBox.SelectedIndexChanged += new System.EventHandler(this.ProxySettingsComboBox_SelectedIndexChanged);
            // 
            // UsernameTextBox
            // 
            resources.ApplyResources(this.UsernameTextBox, "UsernameTextBox");
            this.UsernameTextBox.Name = "UsernameTextBox";
            this.UsernameTextBox.Leave += new System.EventHandler(this.UsernameTextBox_Leave);
            // 
            // UseAuthenticationCheckBox
            // 
            resources.ApplyResources(this.UseAuthenticationCheckBox, "UseAuthenticationCheckBox");
            this.UseAuthenticationCheckBox.Name = "UseAuthenticationCheckBox";
            this.UseAuthenticationCheckBox.UseVisualStyleBackColor = true;
            this.UseAuthenticationCheckBox.CheckedChanged += new System.EventHandler(this.UseAuthenticationCheckBox_CheckedChanged);
            // 
            // PasswordTextBox
            // 
            resources.ApplyResources(this.PasswordTextBox, "PasswordTextBox");
            this.PasswordTextBox.Name = "PasswordTextBox";
            this.PasswordTextBox.UseSystemPasswordChar = true;
            this.PasswordTextBox.Leave += new System.EventHandler(this.PasswordTextBox_Leave);

            resources.ApplyResources(this.UsernameLabel, "UsernameLabel");
            this.UsernameLabel.Name = "UsernameLabel";
            resources.ApplyResources(this.PasswordLabel, "PasswordLabel");
            this.PasswordLabel.Name = "PasswordLabel";
			resources.ApplyResources(this.m_restartLabel, "m_restartLabel");
			this.m_restartLabel.Name = "m_restartLabel";
			// 
			// ProxyPanel
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_restartLabel);
            this.Controls.Add(this.PasswordLabel);
            this.Controls.Add(this.UsernameLabel);
			this.Controls.Add(this.PasswordTextBox);
			this.Controls.Add(this.UseAuthenticationCheckBox);
			this.Controls.Add(this.UsernameTextBox);
			this.Controls.Add(this.ProxySettingsComboBox);
			this.Controls.Add(this.ProxySettingsLabel);
			this.Controls.Add(this.ProxyPortTextBox);
			this.Controls.Add(this.ProxyPortLabel);
			this.Controls.Add(this.ProxyNameTextBox);
			this.Controls.Add(this.ProxyNameLabel);
			this.HeaderText = Cyvovo.Novapoint.Properties.Resources.HeaderText_Proxy_Panel;
			this.MenuText = Cyvovo.Novapoint.Properties.Resources.MenuText_Network;
			this.Name = "ProxyPanel";
			this.ResumeLayout(false);
            this.PerformLayout();

		}
        #endregion
    }
}

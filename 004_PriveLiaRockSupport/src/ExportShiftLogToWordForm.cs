/*
 * Shows a fixed dialog that gathers a date range and one on/off option, then closes with OK from
 * the export button, or with Cancel from the cancel button or Escape. The two date pickers bound
 * each other so the start cannot pass the end: changing one picker moves the other's minimum or
 * maximum. The option is kept per user in the registry as a DWORD of 1 or 0. RestoreDefaults loads
 * it into the checkbox, and SaveDefaults writes the checkbox state back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Novapoint.Environment.Wrapper;
using Microsoft.Win32;
using PriveLia.RockSupport.Properties;

namespace PriveLia.RockSupport
{
	public class ExportShiftLogToWordForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.DateTimePicker m_ToDatePicker;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.DateTimePicker m_FromDatePicker;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button m_ExportButton;
		private System.Windows.Forms.Button m_CancelButton;
        private CheckBox m_IncludeBlastingInformation;
		public ExportShiftLogToWordForm()
		{
			InitializeComponent();
		}

		public DateTime FromDate
		{
			get
			{
				return m_FromDatePicker.Value;
			}
			set
			{
				// The new start becomes the lower bound of both pickers, so no earlier date can be
				// picked in either one.
				m_ToDatePicker.MinDate = m_FromDatePicker.MinDate = value;
				m_FromDatePicker.Value = value < m_FromDatePicker.MinDate ? m_FromDatePicker.MinDate : value;
			}
		}

		public DateTime ToDate
		{
			get
			{
				return m_ToDatePicker.Value;
			}
			set
			{
				// The start picker may not go past the new end date.
				m_ToDatePicker.Value = m_FromDatePicker.MaxDate = value;
			}
		}

		public DateTime MinDate
		{
			get
			{
				return m_FromDatePicker.MinDate;
			}
			set
			{
				m_FromDatePicker.MinDate = m_ToDatePicker.MinDate = value;
			}
		}

		public DateTime MaxDate
		{
			get
			{
				return m_ToDatePicker.MaxDate;
			}
			set
			{
				m_FromDatePicker.MaxDate = m_ToDatePicker.MaxDate = value;
			}
		}

		public bool IncludeBlastingInformation
		{
			get
			{
				return m_IncludeBlastingInformation.Checked;
			}
			set
			{
				m_IncludeBlastingInformation.Checked = value;
			}
		}

		#region Registry

		private static string RegistryKey
		{
			get
			{
				return NpEnviro.GetRegistryKey() + "\\Tunnel";
			}
		}

		private static string RegistryValue
		{
			get
			{
				return "IncludeBlastingInformation";
			}
		}

		/// <summary>
		/// A missing key or value yields the default. Otherwise the result is true only when the
		/// stored data equals the int 1, so a stored 0 or any other value reads as false.
		/// </summary>
		private bool GetRegistryValue(string key, string valueName, bool defaultValue)
		{
			RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(RegistryKey, true);
			if (registryKey == null)
				return defaultValue;
			Object data = registryKey.GetValue(valueName);
			if (data == null)
				return defaultValue;
			return Object.Equals(data, 1);
		}

		private bool SetRegistryValue(string key, string valueName, bool value, bool defaultValue)
		{
			RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(RegistryKey, true);
			// With no key and a value equal to the default, nothing is written, because the absent
			// key already reads back as that default.
			if (registryKey == null && value == defaultValue)
				return true;
			if (registryKey == null)
				registryKey = Registry.CurrentUser.CreateSubKey(RegistryKey);
			if (registryKey == null)
				return false;
			// The value is written only when the stored one differs, and an absent value counts as
			// the default. For example, with default true and new value false, an absent value
			// reads as 1, so 0 is written.
			Object data = registryKey.GetValue(valueName, defaultValue ? 1 : 0);
			if (!Object.Equals(value ? 1 : 0, data))
				registryKey.SetValue(valueName, value ? 1 : 0, RegistryValueKind.DWord);
			return true;
		}

		public void RestoreDefaults()
		{
			this.IncludeBlastingInformation = this.GetRegistryValue(RegistryKey, RegistryValue, true);
		}

		public void SaveDefaults()
		{
			this.SetRegistryValue(RegistryKey, RegistryValue, this.IncludeBlastingInformation, true);
		}

		#endregion

		/// <summary>
		/// Keeps the end no earlier than the start.
		/// </summary>
		private void FromDatePicker_ValueChanged(object sender, System.EventArgs e)
		{
			m_ToDatePicker.MinDate = m_FromDatePicker.Value;
		}

		private void ToDatePicker_ValueChanged(object sender, System.EventArgs e)
		{
			// Keeps the start no later than the end.
			m_FromDatePicker.MaxDate = m_ToDatePicker.Value;
		}

		private void m_ExportButton_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportShiftLogToWordForm));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.m_IncludeBlastingInformation = new System.Windows.Forms.CheckBox();
			this.m_ToDatePicker = new System.Windows.Forms.DateTimePicker();
			this.label2 = new System.Windows.Forms.Label();
			this.m_FromDatePicker = new System.Windows.Forms.DateTimePicker();
			this.label1 = new System.Windows.Forms.Label();
			this.m_ExportButton = new System.Windows.Forms.Button();
			this.m_CancelButton = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this.m_IncludeBlastingInformation);
			this.groupBox1.Controls.Add(this.m_ToDatePicker);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.m_FromDatePicker);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// m_IncludeBlastingInformation
			// 
			resources.ApplyResources(this.m_IncludeBlastingInformation, "m_IncludeBlastingInformation");
			this.m_IncludeBlastingInformation.Name = "m_IncludeBlastingInformation";
			this.m_IncludeBlastingInformation.Text = Resource.strIncludeBlastingInformation;
			this.m_IncludeBlastingInformation.UseVisualStyleBackColor = true;
			// 
			// m_ToDatePicker
			// 
			this.m_ToDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			resources.ApplyResources(this.m_ToDatePicker, "m_ToDatePicker");
			this.m_ToDatePicker.Name = "m_ToDatePicker";
			this.m_ToDatePicker.ValueChanged += new System.EventHandler(this.ToDatePicker_ValueChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// m_FromDatePicker
			// 
			this.m_FromDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			resources.ApplyResources(this.m_FromDatePicker, "m_FromDatePicker");
			this.m_FromDatePicker.Name = "m_FromDatePicker";
			this.m_FromDatePicker.ValueChanged += new System.EventHandler(this.FromDatePicker_ValueChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// m_ExportButton
			// 
			resources.ApplyResources(this.m_ExportButton, "m_ExportButton");
			this.m_ExportButton.Name = "m_ExportButton";
			this.m_ExportButton.Text = Resource.strExportButtonText;
			this.m_ExportButton.UseVisualStyleBackColor = true;
			this.m_ExportButton.Click += new System.EventHandler(this.m_ExportButton_Click);
			// 
			// m_CancelButton
			// 
			resources.ApplyResources(this.m_CancelButton, "m_CancelButton");
			this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_CancelButton.Name = "m_CancelButton";
			this.m_CancelButton.Text = Resource.strCancelButtonText;
			this.m_CancelButton.UseVisualStyleBackColor = true;
			// 
			// ExportShiftLogToWordForm
			// 
			this.AcceptButton = this.m_ExportButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_CancelButton;
			this.ControlBox = false;
			this.Controls.Add(this.m_CancelButton);
			this.Controls.Add(this.m_ExportButton);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExportShiftLogToWordForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}

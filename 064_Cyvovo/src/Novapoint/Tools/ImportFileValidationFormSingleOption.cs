/*
 * Modal warning shown before an import. It lists the name, path, size and last-modified time of
 * the file being imported next to those of the file already contained, with one large cancel
 * control as its action. The constructor runs the designer code first, then builds the cancel
 * control, places it in m_CancelPanel and fills the labels from the two FileCompareProperties
 * arguments. Clicking the control sets DialogResult to Cancel, which closes the dialog.
 * MakeMultiline wraps the control's description text into lines of at most 70 characters.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.Properties;
using GradientBackgroundUserControl2 = Cyvovo.Novapoint.GradientBackgroundUserControl3;

namespace Cyvovo.Novapoint.Tools
{
	public class ImportFileValidationFormSingleOption : Form, IContextHelp
	{
		GradientBackgroundUserControl2 m_CancelBigButton;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel m_FormPanel;
		private Label label1;
		private Label m_ContainedFileDate;
		private Label m_ContainedFileSize;
		private Label m_ContainedFilePath;
		private Label m_ImportingFromDate;
		private Label m_ImportingFromSize;
		private Label m_ImportingFromPath;
		private Label label4;
		private Label label3;
		private Label m_FileName;
		private Label label5;
		private Label label6;
		private Label label7;
		private Label label8;
		private Label label9;
		private Label label10;
		private Panel m_CancelPanel;
		private DialogResult m_Result;
		private Label label2;
		private Panel panel2;

		/// <summary>
		/// Both arguments are dereferenced without checks and must be non-null; sizes are shown
		/// with a " bytes" suffix.
		/// </summary>
		public ImportFileValidationFormSingleOption(FileCompareProperties newFileProperties, FileCompareProperties readFileProperties)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			StartPosition = FormStartPosition.CenterParent;

			// Created after InitializeComponent because its host, m_CancelPanel, is created there.
			m_CancelBigButton = new GradientBackgroundUserControl2();
			m_CancelBigButton.HeadingText = Resources.FileValidationCancelButtonHeader;
			m_CancelBigButton.Description1Text = MakeMultiline(Resources.FileValidationCancelButtonDescription);

			m_CancelBigButton.Dock = DockStyle.Fill;
			m_CancelPanel.Controls.Add(m_CancelBigButton);
			m_CancelBigButton.Click += new EventHandler(m_CancelBigButton_Click);

			m_FileName.Text = newFileProperties.FileName;

			m_ImportingFromPath.Text = newFileProperties.FilePath;
			m_ImportingFromSize.Text = newFileProperties.FileSize + " bytes";
			m_ImportingFromDate.Text = newFileProperties.FileLastModified;

			m_ContainedFilePath.Text = readFileProperties.FilePath;
			m_ContainedFileSize.Text = readFileProperties.FileSize + " bytes";
			m_ContainedFileDate.Text = readFileProperties.FileLastModified;

		}

		public DialogResult Result
		{
			get { return m_Result; }
		}


		private void F1Clicked(object sender, HelpEventArgs hlpevent)
		{
		}


		void m_CancelBigButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}


		#region IContextHelp Members

		/// <summary>
		/// Also raised by base.OnHelpButtonClicked below, so a help click logs this error through
		/// the user logger before HelpUtility handles the request.
		/// </summary>
		private void FileValidationHelpRequested(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ApplicationBase.GetUserLogger(MethodInfo.GetCurrentMethod().DeclaringType).Error("Help is not yet implemented.");
		}

		#endregion

		/// <summary>
		/// Greedy word wrap: while more than 70 characters remain, it scans back from index 70 to
		/// the nearest space, appends the text before that space as a line and drops the space. The
		/// final remainder of 70 or fewer characters is appended after a newline. Example: 100
		/// characters with a space at index 65 give the first 65 characters, a newline, then the
		/// last 34. Input of 70 or fewer characters comes back with a leading newline, and empty
		/// input returns an empty string.
		/// </summary>
		private string MakeMultiline(string line)
		{

			string line_to_break = line;

			int max_line_length = 70;

			string ml_line = "";

			bool first_line = true;

			while (line_to_break.Length > 0)
			{
				if (line_to_break.Length <= max_line_length)
				{
					return ml_line + Environment.NewLine + line_to_break;
				}

				int break_ix = max_line_length;

				// The scan starts at index 70, so a space at the 71st character still allows a
				// full 70-character line.
				while (line_to_break[break_ix] != ' ')
				{
					break_ix--;
				}

				if (first_line)
				{
					first_line = false;
				}
				else
				{
					ml_line += Environment.NewLine;
				}

				ml_line += line_to_break.Substring(0, break_ix);

				line_to_break = line_to_break.Substring(break_ix + 1);

				break_ix = 0;

			}

			return ml_line;
		}


		#region IContextHelp Members

		public string ContextHelpID
		{
			get { return GetType().FullName; }
		}

		#endregion

		protected override void OnHelpButtonClicked(CancelEventArgs e)
		{
			// Cancelling before base stops the default help mode, so the click is handled by the
			// event handler and HelpUtility only.
			e.Cancel = true;
			base.OnHelpButtonClicked(e);
			HelpUtility.ProcessHelpRequest(this);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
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
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportFileValidationFormSingleOption));
			this.m_FormPanel = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.m_CancelPanel = new System.Windows.Forms.Panel();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.m_ContainedFileDate = new System.Windows.Forms.Label();
			this.m_ContainedFileSize = new System.Windows.Forms.Label();
			this.m_ContainedFilePath = new System.Windows.Forms.Label();
			this.m_ImportingFromDate = new System.Windows.Forms.Label();
			this.m_ImportingFromSize = new System.Windows.Forms.Label();
			this.m_ImportingFromPath = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.m_FileName = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.m_FormPanel.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_FormPanel
			// 
			resources.ApplyResources(this.m_FormPanel, "m_FormPanel");
			this.m_FormPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.m_FormPanel.Controls.Add(this.panel2);
			this.m_FormPanel.Controls.Add(this.m_CancelPanel);
			this.m_FormPanel.Controls.Add(this.label5);
			this.m_FormPanel.Controls.Add(this.label6);
			this.m_FormPanel.Controls.Add(this.label7);
			this.m_FormPanel.Controls.Add(this.label8);
			this.m_FormPanel.Controls.Add(this.label9);
			this.m_FormPanel.Controls.Add(this.label10);
			this.m_FormPanel.Controls.Add(this.m_ContainedFileDate);
			this.m_FormPanel.Controls.Add(this.m_ContainedFileSize);
			this.m_FormPanel.Controls.Add(this.m_ContainedFilePath);
			this.m_FormPanel.Controls.Add(this.m_ImportingFromDate);
			this.m_FormPanel.Controls.Add(this.m_ImportingFromSize);
			this.m_FormPanel.Controls.Add(this.m_ImportingFromPath);
			this.m_FormPanel.Controls.Add(this.label4);
			this.m_FormPanel.Controls.Add(this.label3);
			this.m_FormPanel.Controls.Add(this.m_FileName);
			this.m_FormPanel.Controls.Add(this.label1);
			this.m_FormPanel.Name = "m_FormPanel";
			// 
			// panel2
			// 
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.panel2.Controls.Add(this.label2);
			this.panel2.Name = "panel2";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Name = "label2";
			// 
			// m_CancelPanel
			// 
			resources.ApplyResources(this.m_CancelPanel, "m_CancelPanel");
			this.m_CancelPanel.Name = "m_CancelPanel";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.BackColor = System.Drawing.Color.Transparent;
			this.label5.Name = "label5";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.BackColor = System.Drawing.Color.Transparent;
			this.label6.Name = "label6";
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.BackColor = System.Drawing.Color.Transparent;
			this.label7.Name = "label7";
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.BackColor = System.Drawing.Color.Transparent;
			this.label8.Name = "label8";
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.BackColor = System.Drawing.Color.Transparent;
			this.label9.Name = "label9";
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.BackColor = System.Drawing.Color.Transparent;
			this.label10.Name = "label10";
			// 
			// m_ContainedFileDate
			// 
			resources.ApplyResources(this.m_ContainedFileDate, "m_ContainedFileDate");
			this.m_ContainedFileDate.BackColor = System.Drawing.Color.Transparent;
			this.m_ContainedFileDate.Name = "m_ContainedFileDate";
			// 
			// m_ContainedFileSize
			// 
			resources.ApplyResources(this.m_ContainedFileSize, "m_ContainedFileSize");
			this.m_ContainedFileSize.BackColor = System.Drawing.Color.Transparent;
			this.m_ContainedFileSize.Name = "m_ContainedFileSize";
			// 
			// m_ContainedFilePath
			// 
			resources.ApplyResources(this.m_ContainedFilePath, "m_ContainedFilePath");
			this.m_ContainedFilePath.BackColor = System.Drawing.Color.Transparent;
			this.m_ContainedFilePath.Name = "m_ContainedFilePath";
			// 
			// m_ImportingFromDate
			// 
			resources.ApplyResources(this.m_ImportingFromDate, "m_ImportingFromDate");
			this.m_ImportingFromDate.BackColor = System.Drawing.Color.Transparent;
			this.m_ImportingFromDate.Name = "m_ImportingFromDate";
			// 
			// m_ImportingFromSize
			// 
			resources.ApplyResources(this.m_ImportingFromSize, "m_ImportingFromSize");
			this.m_ImportingFromSize.BackColor = System.Drawing.Color.Transparent;
			this.m_ImportingFromSize.Name = "m_ImportingFromSize";
			// 
			// m_ImportingFromPath
			// 
			resources.ApplyResources(this.m_ImportingFromPath, "m_ImportingFromPath");
			this.m_ImportingFromPath.BackColor = System.Drawing.Color.Transparent;
			this.m_ImportingFromPath.Name = "m_ImportingFromPath";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Name = "label4";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Name = "label3";
			// 
			// m_FileName
			// 
			resources.ApplyResources(this.m_FileName, "m_FileName");
			this.m_FileName.BackColor = System.Drawing.Color.Transparent;
			this.m_FileName.Name = "m_FileName";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Name = "label1";
			// 
			// ImportFileValidationFormSingleOption
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_FormPanel);
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ImportFileValidationFormSingleOption";
			this.ShowIcon = false;
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.FileValidationHelpRequested);
			this.m_FormPanel.ResumeLayout(false);
			this.m_FormPanel.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
	partial class RegularExpControl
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegularExpControl));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.m_txtPosition = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.m_txtMinusChar = new System.Windows.Forms.TextBox();
			this.m_lblChars = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.m_txtVal = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.m_results = new System.Windows.Forms.ListView();
			this.testString = new System.Windows.Forms.ColumnHeader();
			this.testResult = new System.Windows.Forms.ColumnHeader();
			this.matchResult = new System.Windows.Forms.ColumnHeader();
			this.m_cbMethods = new System.Windows.Forms.ComboBox();
			this.m_txtDelimiter = new System.Windows.Forms.TextBox();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.m_txtPosition, 3, 2);
			this.tableLayoutPanel1.Controls.Add(this.label6, 2, 2);
			this.tableLayoutPanel1.Controls.Add(this.label5, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.m_txtMinusChar, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.m_lblChars, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.label3, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.m_txtVal, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.label2, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.m_results, 0, 5);
			this.tableLayoutPanel1.Controls.Add(this.m_cbMethods, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.m_txtDelimiter, 1, 2);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// m_txtPosition
			// 
			resources.ApplyResources(this.m_txtPosition, "m_txtPosition");
			this.m_txtPosition.Name = "m_txtPosition";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// m_txtMinusChar
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.m_txtMinusChar, 3);
			resources.ApplyResources(this.m_txtMinusChar, "m_txtMinusChar");
			this.m_txtMinusChar.Name = "m_txtMinusChar";
			// 
			// m_lblChars
			// 
			resources.ApplyResources(this.m_lblChars, "m_lblChars");
			this.m_lblChars.Name = "m_lblChars";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// m_txtVal
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.m_txtVal, 3);
			resources.ApplyResources(this.m_txtVal, "m_txtVal");
			this.m_txtVal.Name = "m_txtVal";
			this.m_txtVal.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidateValue);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// m_results
			// 
			this.m_results.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.testString,
			this.testResult,
			this.matchResult});
			this.tableLayoutPanel1.SetColumnSpan(this.m_results, 4);
			resources.ApplyResources(this.m_results, "m_results");
			this.m_results.GridLines = true;
			this.m_results.LabelEdit = true;
			this.m_results.Name = "m_results";
			this.m_results.UseCompatibleStateImageBehavior = false;
			this.m_results.View = System.Windows.Forms.View.Details;
			this.m_results.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.OnAfterLabelEdit);
			this.m_results.Click += new System.EventHandler(this.OnClickOnResult);
			// 
			// testString
			// 
			resources.ApplyResources(this.testString, "testString");
			// 
			// testResult
			// 
			resources.ApplyResources(this.testResult, "testResult");
			// 
			// matchResult
			// 
			resources.ApplyResources(this.matchResult, "matchResult");
			// 
			// m_cbMethods
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.m_cbMethods, 3);
			resources.ApplyResources(this.m_cbMethods, "m_cbMethods");
			this.m_cbMethods.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cbMethods.FormattingEnabled = true;
			this.m_cbMethods.Name = "m_cbMethods";
			this.m_cbMethods.SelectedIndexChanged += new System.EventHandler(this.OnEditMethodChanged);
			// 
			// m_txtDelimiter
			// 
			resources.ApplyResources(this.m_txtDelimiter, "m_txtDelimiter");
			this.m_txtDelimiter.Name = "m_txtDelimiter";
			// 
			// RegularExpControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "RegularExpControl";
			this.Leave += new System.EventHandler(this.RegularExpControl_Leave);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ColumnHeader testString;
		private System.Windows.Forms.ColumnHeader testResult;
		private System.Windows.Forms.ColumnHeader matchResult;
		internal System.Windows.Forms.TextBox m_txtMinusChar;
		internal System.Windows.Forms.ComboBox m_cbMethods;
		internal System.Windows.Forms.TextBox m_txtPosition;
		internal System.Windows.Forms.TextBox m_txtVal;
		internal System.Windows.Forms.ListView m_results;
		internal System.Windows.Forms.TextBox m_txtDelimiter;
		public System.Windows.Forms.Label m_lblChars;
	}
}

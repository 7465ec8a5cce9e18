using Cyvovo.Beldalio.Core.UI.SegmentEditor;
namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
	partial class SelectAttributeTypesForm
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

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectAttributeTypesForm));
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btCancel = new System.Windows.Forms.Button();
			this.btOK = new System.Windows.Forms.Button();
			this.listViewAttributes = new TriCheckStateListView();
			this.panel2 = new System.Windows.Forms.Panel();
			this.lbFilter = new System.Windows.Forms.Label();
			this.textFilterStr = new System.Windows.Forms.TextBox();
			this.tableLayoutPanel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel2
			// 
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this.panel1, 0, 2);
			this.tableLayoutPanel2.Controls.Add(this.listViewAttributes, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.panel2, 0, 0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btCancel);
			this.panel1.Controls.Add(this.btOK);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// btCancel
			// 
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Close16;
			resources.ApplyResources(this.btCancel, "btCancel");
			this.btCancel.Name = "btCancel";
			this.btCancel.UseVisualStyleBackColor = true;
			this.btCancel.Click += new System.EventHandler(this.OnCancelCkicked);
			// 
			// btOK
			// 
			this.btOK.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.OK16;
			resources.ApplyResources(this.btOK, "btOK");
			this.btOK.Name = "btOK";
			this.btOK.UseVisualStyleBackColor = true;
			this.btOK.Click += new System.EventHandler(this.OnOkClicked);
			// 
			// listViewAttributes
			// 
			resources.ApplyResources(this.listViewAttributes, "listViewAttributes");
			this.listViewAttributes.FullRowSelect = true;
			this.listViewAttributes.GridLines = true;
			this.listViewAttributes.HideSelection = false;
			this.listViewAttributes.Name = "listViewAttributes";
			this.listViewAttributes.OwnerDraw = true;
			this.listViewAttributes.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.listViewAttributes.UseCompatibleStateImageBehavior = false;
			this.listViewAttributes.View = System.Windows.Forms.View.Details;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.textFilterStr);
			this.panel2.Controls.Add(this.lbFilter);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// lbFilter
			// 
			resources.ApplyResources(this.lbFilter, "lbFilter");
			this.lbFilter.Name = "lbFilter";
			// 
			// textFilterStr
			// 
			resources.ApplyResources(this.textFilterStr, "textFilterStr");
			this.textFilterStr.Name = "textFilterStr";
			this.textFilterStr.TextChanged += new System.EventHandler(this.OnChangeFilterString);
			// 
			// SelectAttributeTypesForm
			// 
			this.AcceptButton = this.btOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btCancel;
			this.Controls.Add(this.tableLayoutPanel2);
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectAttributeTypesForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.LoadForm);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.Button btOK;
		private TriCheckStateListView listViewAttributes;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.TextBox textFilterStr;
		private System.Windows.Forms.Label lbFilter;
	}
}

using Cyvovo.Beldalio.Core.UI.SegmentEditor;
namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
	partial class SelectFeatureTypesForm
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectFeatureTypesForm));
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btCancel = new System.Windows.Forms.Button();
			this.btOK = new System.Windows.Forms.Button();
			this.listViewFeatureTypes = new TriCheckStateListView();
			this.tableLayoutPanel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel2
			// 
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this.panel1, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.listViewFeatureTypes, 0, 0);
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
			// listViewFeatureTypes
			// 
			resources.ApplyResources(this.listViewFeatureTypes, "listViewFeatureTypes");
			this.listViewFeatureTypes.FullRowSelect = true;
			this.listViewFeatureTypes.GridLines = true;
			this.listViewFeatureTypes.HideSelection = false;
			this.listViewFeatureTypes.Name = "listViewFeatureTypes";
			this.listViewFeatureTypes.OwnerDraw = true;
			this.listViewFeatureTypes.UseCompatibleStateImageBehavior = false;
			this.listViewFeatureTypes.View = System.Windows.Forms.View.Details;
			// 
			// SelectFeatureTypesForm
			// 
			this.AcceptButton = this.btOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btCancel;
			this.Controls.Add(this.tableLayoutPanel2);
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectFeatureTypesForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.LoadForm);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.Button btOK;
		private TriCheckStateListView listViewFeatureTypes;
	}
}

/*
 * Lets the user reorder the coordinate operation adapters in a list box and stores that order as a
 * semicolon-separated string of adapter names. InitPanel fills the list from
 * CoordinateOperationsManager.Instance().Adapters on StartupInit or Reset, and the up and down
 * buttons move the selected entry one place. UpdateAppSettings writes the names to the settings
 * and then passes Novapoint.CoordinateOperationsLibrariesInOrder to the manager's
 * SetAdapterSearchOrder. The Load handler resizes the controls through ScaleHelper once per
 * instance.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.Core.UI
{
	public class CoordinateOperationsLibrariesOrderPanel : OptionsPanel
	{
		/// <summary>
		/// Set after the first Load, so later Load events skip the ScaleHelper pass instead of
		/// applying it again to sizes it has already processed.
		/// </summary>
		private bool m_HasScaledPanel = false;
		private Label label4;
		private ListBox listBox1;
		private TableLayoutPanel tableLayoutPanel1;
		private FlowLayoutPanel flowLayoutPanel1;
		private Button buttonMoveUp;
		private Button buttonMoveDown;
		private Label label1;
		private IContainer components;

		public CoordinateOperationsLibrariesOrderPanel() : base(Cyvovo.Novapoint.Properties.Settings.Default)
		{
			this.InitializeComponent();

			CoordinateOperationsManager.Instance().SetAdapterSearchOrder(Novapoint.CoordinateOperationsLibrariesInOrder);

			this.Load += CoordinateOperationsLibrariesOrderPanel_Load;
		}
		
		private void CoordinateOperationsLibrariesOrderPanel_Load(object sender, EventArgs e)
		{
			// Both buttons get the wider of the two widths, so they show the same width whatever
			// their texts.
			if (buttonMoveUp.Width > buttonMoveDown.Width)
				buttonMoveDown.Width = buttonMoveUp.Width;
			else
				buttonMoveUp.Width = buttonMoveDown.Width;

			if (m_HasScaledPanel)
				return;

			Cyvovo.Core.UI.ScaleHelper.ScaleSize(this);

			Height = Cyvovo.Core.UI.ScaleHelper.ScaleValue(Height, this);
			tableLayoutPanel1.Height = Cyvovo.Core.UI.ScaleHelper.ScaleValue(tableLayoutPanel1.Height, this);
			label1.Height = Cyvovo.Core.UI.ScaleHelper.ScaleValue(label1.Height,this);
			label4.Height = Cyvovo.Core.UI.ScaleHelper.ScaleValue(label4.Height,this);

			// RowStyle heights are floats, so each is converted to int for ScaleValue, and the
			// result is stored back as the row height.
			tableLayoutPanel1.RowStyles[0].Height =
				Cyvovo.Core.UI.ScaleHelper.ScaleValue(Convert.ToInt32(tableLayoutPanel1.RowStyles[0].Height), this);
			tableLayoutPanel1.RowStyles[1].Height =
				Cyvovo.Core.UI.ScaleHelper.ScaleValue(Convert.ToInt32(tableLayoutPanel1.RowStyles[1].Height), this);
			tableLayoutPanel1.RowStyles[2].Height =
				Cyvovo.Core.UI.ScaleHelper.ScaleValue(Convert.ToInt32(tableLayoutPanel1.RowStyles[2].Height), this);

			buttonMoveUp.Width = Cyvovo.Core.UI.ScaleHelper.ScaleValue(buttonMoveUp.Width, this);
			buttonMoveDown.Width = Cyvovo.Core.UI.ScaleHelper.ScaleValue(buttonMoveDown.Width, this);

			m_HasScaledPanel = true;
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
			// Clearing first keeps repeated StartupInit or Reset calls from duplicating entries,
			// and each adapter is wrapped so the list shows its Name through ToString.
			listBox1.Items.Clear();
			foreach (CoordinateOperationsAdapter coordinateOperationsAdapter in 
				CoordinateOperationsManager.Instance().Adapters)
			{
				listBox1.Items.Add(new CoordinateOperationAdapterItem(coordinateOperationsAdapter));
			}

			if (listBox1.Items.Count > 0)
				listBox1.SelectedIndex = 0;
			else
			{
				// With no adapters, a placeholder text stands in and the list and both buttons are
				// disabled; the listBox1.Enabled checks in listBox1_SelectedIndexChanged keep them
				// that way.
				listBox1.Items.Add(Resources.NoLibrariesAvailable_ListItem);
				buttonMoveUp.Enabled = buttonMoveDown.Enabled = listBox1.Enabled = false;
			}
		}

		public override bool UpdateAppSettings()
		{
			// Joins each entry's text with semicolons in display order; for example, entries A, B
			// and C give "A;B;C".
			string order = "";
			foreach (var item in listBox1.Items)
			{
				if (order.Length > 0)
					order += ";";
				order += item.ToString();
			}

			Cyvovo.Novapoint.Properties.Settings.Default.CoordinateAdaptersUsageSequence = order;

			CoordinateOperationsManager.Instance().SetAdapterSearchOrder(Novapoint.CoordinateOperationsLibrariesInOrder);

			return true;
		}

		private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Up needs an entry above the selection and down needs one below; with 3 entries and
			// index 2 selected, up is enabled and down is disabled.
			buttonMoveUp.Enabled = listBox1.Enabled && listBox1.SelectedIndex > 0;
			buttonMoveDown.Enabled = listBox1.Enabled && listBox1.SelectedIndex >= 0 && listBox1.SelectedIndex < listBox1.Items.Count - 1;
		}

		private void buttonMoveUp_Click(object sender, EventArgs e)
		{
			int index = listBox1.SelectedIndex;
			if (index > 0)
			{
				// Removing the entry and inserting it one place higher swaps it with its upper
				// neighbour, so index 2 moves to 1. Reselecting it raises SelectedIndexChanged,
				// which refreshes the buttons.
				object tmpItem = listBox1.SelectedItem;
				listBox1.Items.RemoveAt(index);
				listBox1.Items.Insert(index - 1, tmpItem);
				listBox1.SelectedIndex = index - 1;
			}
		}

		private void buttonMoveDown_Click(object sender, EventArgs e)
		{
			int index = listBox1.SelectedIndex;
			if (index < listBox1.Items.Count - 1)
			{
				// Mirror of the move up: the entry is reinserted one place lower and stays
				// selected.
				object tmpItem = listBox1.SelectedItem;
				listBox1.Items.RemoveAt(index);
				listBox1.Items.Insert(index + 1, tmpItem);
				listBox1.SelectedIndex = index + 1;
			}
		}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CoordinateOperationsLibrariesOrderPanel));
			this.label4 = new System.Windows.Forms.Label();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.buttonMoveUp = new System.Windows.Forms.Button();
			this.buttonMoveDown = new System.Windows.Forms.Button();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.tableLayoutPanel1.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.BackColor = System.Drawing.SystemColors.Window;
			this.tableLayoutPanel1.SetColumnSpan(this.label4, 2);
			this.label4.Name = "label4";
			// 
			// listBox1
			// 
			resources.ApplyResources(this.listBox1, "listBox1");
			this.listBox1.FormattingEnabled = true;
			this.listBox1.Name = "listBox1";
			this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
			// 
			// buttonMoveUp
			// 
			resources.ApplyResources(this.buttonMoveUp, "buttonMoveUp");
			this.buttonMoveUp.Name = "buttonMoveUp";
			this.buttonMoveUp.UseVisualStyleBackColor = true;
			this.buttonMoveUp.Click += new System.EventHandler(this.buttonMoveUp_Click);
			// 
			// buttonMoveDown
			// 
			resources.ApplyResources(this.buttonMoveDown, "buttonMoveDown");
			this.buttonMoveDown.Name = "buttonMoveDown";
			this.buttonMoveDown.UseVisualStyleBackColor = true;
			this.buttonMoveDown.Click += new System.EventHandler(this.buttonMoveDown_Click);
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.listBox1, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.label4, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 2);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// flowLayoutPanel1
			// 
			resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Controls.Add(this.buttonMoveUp);
			this.flowLayoutPanel1.Controls.Add(this.buttonMoveDown);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.BackColor = System.Drawing.SystemColors.Window;
			this.tableLayoutPanel1.SetColumnSpan(this.label1, 2);
			this.label1.Name = "label1";
			// 
			// CoordinateOperationsLibrariesOrderPanel
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.tableLayoutPanel1);
			this.HeaderText = Cyvovo.Novapoint.Properties.Resources.HeaderText_Coordinate_Operations;
			this.MenuText = Cyvovo.Novapoint.Properties.Resources.OptionsCategory_SpatialReferenceSystem;
			this.Name = "CoordinateOperationsLibrariesOrderPanel";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

    #endregion
	}
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.Grid;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller;
using Cyvovo.Beldalio.Core.UI.Grid;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
	/// <summary>
	/// Dialog for automatic order number of the selected grid cells
	/// </summary>
	public class AutomaticOrderNumber : Form, IContextHelp
	{
		#region Private Methods

		/// <summary>
		/// Online help
		/// </summary>
		public string ContextHelpID
		{
			get { return this.GetType().FullName; }
		}

		/// <summary>
		/// Online help
		/// </summary>
		/// <param name="e">The event data</param>
		protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
		{
			// Cancelling stops the default help cursor mode, so only the context help below is
			// shown.
			e.Cancel = true;
			base.OnHelpButtonClicked(e);

			HelpUtility.ProcessHelpRequest(this);
		}

		/// <summary>
		/// When user clicks ok
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnOk(object sender, System.EventArgs e)
		{
			int startNumber = 0;
			int step = 0;

			if (!Int32.TryParse(m_txtStartNumber.Text, out startNumber))
			{
				m_txtStartNumber.Focus();
				MessageBox.Show(Properties.Resources.EnterValidStartNumber);
			}
			else if (!Int32.TryParse(m_txtStep.Text, out step))
			{
				m_txtStep.Focus();
				MessageBox.Show(Properties.Resources.EnterValidStartNumber);
			}
			else
			{
				// The statics change only when both fields parse; setting DialogResult then closes
				// the modal dialog.
				StartNumber = startNumber;
				Step = step;
				this.DialogResult = DialogResult.OK;
			}
		}

		#endregion

		#region ctor

		/// <summary>
		/// Auto number the selected cells in the grid.
		/// The methodrequires that the selected cells is of an attribute of type integer.
		/// The startNumber is the number of the first selected cell.
		/// </summary>
		/// <param name="beginAttrCol">The first column witht he attribute information</param>
		/// <param name="numHeaderRow">The first row with data</param>
		/// <param name="grid">The parent grid</param>
		/// <param name="view">The parent view (window). Used for owner parameter</param>
		/// <param name="apply2Feature">True if the value shall be set in the feature also</param>
		public static void AutoNumber(int beginAttrCol, int numHeaderRow, DataGridView grid, Control view, bool apply2Feature)
		{
			// Get the active point attribute
			DataGridViewCell selectedCell = grid.CurrentCell;
			if (selectedCell == null || selectedCell.ColumnIndex < beginAttrCol)
			{
				MessageBox.Show(Properties.Resources.SelectAttrCol, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			int selectedCol = selectedCell.ColumnIndex;
			// The row just above the first data row holds the attribute header, so numHeaderRow
			// must be at least 1.
			DataGridViewCell attrHeader = grid[selectedCol, numHeaderRow - 1];
			QuadriAttributeType at = FeatureAttributeHeaderCellController.GetAttrType(attrHeader);
			if (at == null || (at.ValueType != QuadriAttributeValueType.Integer))
			{
				MessageBox.Show(Properties.Resources.SelectIntAttrCol, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			// Get start number
			int startOrderNumber = Int32.MaxValue;
			SortedList<int, CellController> cellControllers = new SortedList<int, CellController>();
			// With a multi-cell selection, only those cells are numbered and all must be in one
			// column. Otherwise every editable row of the column is numbered.
			if (grid.SelectedCells.Count > 1)
			{
				foreach (DataGridViewCell c in grid.SelectedCells)
				{
					if (c.ColumnIndex != selectedCol)
					{
						MessageBox.Show(Properties.Resources.SelectOnlyOneCol, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return;
					}

					if (c.RowIndex >= numHeaderRow && c is MergedCell == false)
					{
						CellController controller = c.Tag as CellController;
						if (controller != null && controller.CanEdit)
						{
							int minRowIdx = controller.GetMinRowIndex();
							// Keyed by the controller's first row, so a controller spanning
							// several rows is numbered once. The SortedList also makes numbering
							// follow row order rather than selection order.
							if (!cellControllers.ContainsKey(minRowIdx))
							{
								cellControllers.Add(minRowIdx, controller);

								object o = c.Value;
								if (o != null)
								{
									Int32 orderNumber = Convert.ToInt32(o);
									startOrderNumber = System.Math.Min(startOrderNumber, orderNumber);
								}
							}
						}
					}
				}
			}
			else
			{
				for (int i = numHeaderRow; i < grid.Rows.Count; ++i)
				{
					DataGridViewCell c = grid.Rows[i].Cells[selectedCol];
					if (c.RowIndex >= numHeaderRow && c is MergedCell == false)
					{
						CellController controller = c.Tag as CellController;
						if (controller != null && controller.CanEdit)
						{
							int minRowIdx = controller.GetMinRowIndex();
							if (!cellControllers.ContainsKey(minRowIdx))
							{
								cellControllers.Add(minRowIdx, controller);

								object o = c.Value;
								if (o != null)
								{
									Int32 orderNumber = Convert.ToInt32(o);
									startOrderNumber = System.Math.Min(startOrderNumber, orderNumber);
								}
							}
						}
					}
				}
			}

			// Check
			if (cellControllers.Count < 2)
			{
				MessageBox.Show(Properties.Resources.OrderNumberNeedMoreRows);
				return;
			}

			// MaxValue means no selected cell had a value, so numbering proposes 0.
			if (startOrderNumber == Int32.MaxValue)
				startOrderNumber = 0;

			// Get info
			AutomaticOrderNumber dlg = new AutomaticOrderNumber(startOrderNumber);
			if (dlg.ShowDialog(view) != DialogResult.OK)
				return;

			// Order numbering
			int orderNumber2Set = AutomaticOrderNumber.StartNumber;

			grid.SuspendLayout();

			// When applying to the features, update the active model in one batch
			QuadriModel activeModel = null;
			if (apply2Feature)
			{
				activeModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
				if (activeModel != null) activeModel.BeginUpdate();
			}
			try
			{
				foreach (KeyValuePair<int, CellController> pair in cellControllers)
				{
					CellController controller = pair.Value;
					if (controller.Validate(controller[0], orderNumber2Set))
					{
						controller.SetCellValue(orderNumber2Set);
						if (apply2Feature)
							controller.Apply(controller[0]);
						// The number advances only after a row passes validation, so rejected rows
						// are skipped without leaving a gap. With start 0 and step 100, three
						// accepted rows get 0, 100 and 200. The addition is unchecked and wraps
						// past Int32.MaxValue.
						orderNumber2Set += Step;
					}
				}
			}
			finally
			{
				// EndUpdate runs in finally so the model batch is closed even if applying a value
				// throws.
				if (activeModel != null) activeModel.EndUpdate();
			}

			grid.ResumeLayout();
		}

		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="startNumber"></param>
		public AutomaticOrderNumber(int startNumber)
		{
			InitializeComponent();
			// StartNumber and Step are static, so AutoNumber reads the values back after the
			// dialog closes. Step keeps the last accepted value (100 at first) for the next
			// dialog.
			AutomaticOrderNumber.StartNumber = startNumber;
			m_txtStartNumber.Text = AutomaticOrderNumber.StartNumber.ToString();
			m_txtStep.Text = Step.ToString();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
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
			ComponentResourceManager components = new System.ComponentModel.ComponentResourceManager(typeof(AutomaticOrderNumber));
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.m_btnOk = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.m_txtStartNumber = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.m_txtStep = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// _m_btnCancel
			// 
			this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			components.ApplyResources(this.m_btnCancel, "m_btnCancel");
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.UseVisualStyleBackColor = true;
			// 
			// _m_btnOk
			// 
			components.ApplyResources(this.m_btnOk, "m_btnOk");
			this.m_btnOk.Name = "m_btnOk";
			this.m_btnOk.UseVisualStyleBackColor = true;
			this.m_btnOk.Click += new System.EventHandler(this.OnOk);
			// 
			// label1
			// 
			components.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// _m_txtStartNumber
			// 
			components.ApplyResources(this.m_txtStartNumber, "m_txtStartNumber");
			this.m_txtStartNumber.Name = "m_txtStartNumber";
			// 
			// label2
			// 
			components.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// _m_txtStep
			// 
			components.ApplyResources(this.m_txtStep, "m_txtStep");
			this.m_txtStep.Name = "m_txtStep";
			// 
			// AutomaticOrderNumber
			// 
			this.AcceptButton = this.m_btnOk;
			components.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_btnCancel;
			this.Controls.Add(this.m_txtStep);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.m_txtStartNumber);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.m_btnOk);
			this.Controls.Add(this.m_btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AutomaticOrderNumber";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private Button m_btnCancel;
		private Button m_btnOk;
		private Label label1;
		private TextBox m_txtStartNumber;
		private Label label2;
		private TextBox m_txtStep;
		private System.ComponentModel.IContainer components = null;
		#endregion

		// public members
		public static int StartNumber = 0;
		public static int Step = 100;
	}
}

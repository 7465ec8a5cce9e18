using System.Collections.Generic;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
	/// <summary>
	/// Lets the user pick attribute type groups of the feature catalogue, for the columns of the feature table.
	/// </summary>
	public class SelectAttributeTypeGroupsForm : Form
	{
		private readonly CheckedListBox m_groups = new CheckedListBox();
		private readonly List<QuadriAttributeTypeGroup> m_selected = new List<QuadriAttributeTypeGroup>();

		/// <summary>
		/// The form offers <paramref name="groups"/>, none of them picked.
		/// </summary>
		public SelectAttributeTypeGroupsForm(List<QuadriAttributeTypeGroup> groups)
		{
			Text = "Select attribute type groups";
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			ClientSize = new System.Drawing.Size(320, 360);
			m_groups.Dock = DockStyle.Fill;
			m_groups.CheckOnClick = true;
			foreach (QuadriAttributeTypeGroup group in groups)
				m_groups.Items.Add(group);
			m_groups.ItemCheck += OnItemCheck;

			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttons.AutoSize = true;
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			buttons.Controls.Add(cancel);
			buttons.Controls.Add(ok);
			AcceptButton = ok;
			CancelButton = cancel;

			Controls.Add(m_groups);
			Controls.Add(buttons);
		}

		/// <summary>
		/// The groups the user picked, in the order picked.
		/// </summary>
		public List<QuadriAttributeTypeGroup> ListAttributeTypeGroupsSelected
		{
			get { return m_selected; }
		}

		private void OnItemCheck(object sender, ItemCheckEventArgs e)
		{
			QuadriAttributeTypeGroup group = (QuadriAttributeTypeGroup)m_groups.Items[e.Index];
			if (e.NewValue == CheckState.Checked)
			{
				if (!m_selected.Contains(group))
					m_selected.Add(group);
			}
			else
				m_selected.Remove(group);
		}
	}
}

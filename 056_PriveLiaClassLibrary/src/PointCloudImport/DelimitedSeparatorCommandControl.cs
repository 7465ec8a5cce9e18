using System;
using System.Windows.Forms;

namespace PriveLiaClassLibrary.PointCloudImport
{
	/// <summary>
	/// Edits the separator of a DelimitedSeparatorCommand: one of the named separators, or any
	/// other character typed in the box beside them.
	/// </summary>
	public class DelimitedSeparatorCommandControl : FormatCommandControl
	{
		private readonly Label m_Label = new Label();
		private readonly ComboBox m_Type = new ComboBox();
		private readonly TextBox m_Other = new TextBox();
		private bool m_Updating;

		public DelimitedSeparatorCommandControl()
		{
			m_Label.Text = "Separator:";
			m_Label.AutoSize = true;
			m_Label.Location = new System.Drawing.Point(3, 6);
			m_Type.DropDownStyle = ComboBoxStyle.DropDownList;
			m_Type.Location = new System.Drawing.Point(120, 3);
			foreach (SeparatorType type in Enum.GetValues(typeof(SeparatorType)))
				m_Type.Items.Add(type);
			m_Type.SelectedIndexChanged += new EventHandler(m_Type_SelectedIndexChanged);
			m_Other.MaxLength = 1;
			m_Other.Width = 30;
			m_Other.Location = new System.Drawing.Point(250, 3);
			m_Other.TextChanged += new EventHandler(m_Other_TextChanged);
			this.Controls.Add(m_Label);
			this.Controls.Add(m_Type);
			this.Controls.Add(m_Other);
			this.Height = 30;
		}

		public override Type CommandType
		{
			get { return typeof(DelimitedSeparatorCommand); }
		}

		public override void OnCommandChanged()
		{
			DelimitedSeparatorCommand command = this.Command as DelimitedSeparatorCommand;
			m_Type.Enabled = command != null;
			m_Other.Enabled = command != null && command.SeparatorType == SeparatorType.Other;
			if (command == null)
				return;
			m_Updating = true;
			m_Type.SelectedItem = command.SeparatorType;
			m_Other.Text = command.Separator.ToString();
			m_Updating = false;
		}

		private void m_Type_SelectedIndexChanged(object sender, EventArgs e)
		{
			DelimitedSeparatorCommand command = this.Command as DelimitedSeparatorCommand;
			if (m_Updating || command == null || m_Type.SelectedItem == null)
				return;
			command.SeparatorType = (SeparatorType)m_Type.SelectedItem;
			OnCommandChanged();
		}

		private void m_Other_TextChanged(object sender, EventArgs e)
		{
			DelimitedSeparatorCommand command = this.Command as DelimitedSeparatorCommand;
			if (m_Updating || command == null || m_Other.Text.Length == 0)
				return;
			command.Separator = m_Other.Text[0];
		}
	}
}

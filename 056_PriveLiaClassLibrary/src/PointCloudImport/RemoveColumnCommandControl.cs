using System;
using System.Windows.Forms;

namespace PriveLiaClassLibrary.PointCloudImport
{
	/// <summary>
	/// Edits the column to remove of a RemoveColumnCommand.
	/// </summary>
	public class RemoveColumnCommandControl : FormatCommandControl
	{
		private readonly Label m_Label = new Label();
		private readonly NumericUpDown m_Value = new NumericUpDown();

		public RemoveColumnCommandControl()
		{
			m_Label.Text = "Column:";
			m_Label.AutoSize = true;
			m_Label.Location = new System.Drawing.Point(3, 6);
			m_Value.Location = new System.Drawing.Point(120, 3);
			m_Value.Minimum = 0;
			m_Value.Maximum = 100000;
			m_Value.ValueChanged += new EventHandler(m_Value_ValueChanged);
			this.Controls.Add(m_Label);
			this.Controls.Add(m_Value);
			this.Height = 30;
		}

		public override Type CommandType
		{
			get { return typeof(RemoveColumnCommand); }
		}

		public override void OnCommandChanged()
		{
			RemoveColumnCommand command = this.Command as RemoveColumnCommand;
			m_Value.Enabled = command != null;
			if (command != null)
				m_Value.Value = Math.Max(m_Value.Minimum, Math.Min(m_Value.Maximum, command.Column));
		}

		private void m_Value_ValueChanged(object sender, EventArgs e)
		{
			RemoveColumnCommand command = this.Command as RemoveColumnCommand;
			if (command != null)
				command.Column = (int)m_Value.Value;
		}
	}
}

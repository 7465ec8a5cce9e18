using System;
using System.Windows.Forms;

namespace PriveLiaClassLibrary.PointCloudImport
{
	/// <summary>
	/// Edits the number of leading lines to remove of a RemoveLeadingLinesCommand.
	/// </summary>
	public class RemoveLeadingLinesCommandControl : FormatCommandControl
	{
		private readonly Label m_Label = new Label();
		private readonly NumericUpDown m_Value = new NumericUpDown();

		public RemoveLeadingLinesCommandControl()
		{
			m_Label.Text = "Leading lines:";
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
			get { return typeof(RemoveLeadingLinesCommand); }
		}

		public override void OnCommandChanged()
		{
			RemoveLeadingLinesCommand command = this.Command as RemoveLeadingLinesCommand;
			m_Value.Enabled = command != null;
			if (command != null)
				m_Value.Value = Math.Max(m_Value.Minimum, Math.Min(m_Value.Maximum, command.NumLines));
		}

		private void m_Value_ValueChanged(object sender, EventArgs e)
		{
			RemoveLeadingLinesCommand command = this.Command as RemoveLeadingLinesCommand;
			if (command != null)
				command.NumLines = (int)m_Value.Value;
		}
	}
}

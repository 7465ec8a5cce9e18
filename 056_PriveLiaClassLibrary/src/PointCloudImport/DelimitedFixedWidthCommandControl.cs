using System;
using System.Windows.Forms;

namespace PriveLiaClassLibrary.PointCloudImport
{
	/// <summary>
	/// Edits the column width that splits fixed-width lines of a DelimitedFixedWidthCommand.
	/// </summary>
	public class DelimitedFixedWidthCommandControl : FormatCommandControl
	{
		private readonly Label m_Label = new Label();
		private readonly NumericUpDown m_Value = new NumericUpDown();

		public DelimitedFixedWidthCommandControl()
		{
			m_Label.Text = "Column width:";
			m_Label.AutoSize = true;
			m_Label.Location = new System.Drawing.Point(3, 6);
			m_Value.Location = new System.Drawing.Point(120, 3);
			m_Value.Minimum = 1;
			m_Value.Maximum = 100000;
			m_Value.ValueChanged += new EventHandler(m_Value_ValueChanged);
			this.Controls.Add(m_Label);
			this.Controls.Add(m_Value);
			this.Height = 30;
		}

		public override Type CommandType
		{
			get { return typeof(DelimitedFixedWidthCommand); }
		}

		public override void OnCommandChanged()
		{
			DelimitedFixedWidthCommand command = this.Command as DelimitedFixedWidthCommand;
			m_Value.Enabled = command != null;
			if (command != null)
				m_Value.Value = Math.Max(m_Value.Minimum, Math.Min(m_Value.Maximum, command.Width));
		}

		private void m_Value_ValueChanged(object sender, EventArgs e)
		{
			DelimitedFixedWidthCommand command = this.Command as DelimitedFixedWidthCommand;
			if (command != null)
				command.Width = (int)m_Value.Value;
		}
	}
}

using System;
using System.Drawing;
using System.Windows.Forms;
using structure;

namespace PriveLia.RockSupport
{
	/// <summary>
	/// Asks the chainage interval of the line a report is exported to Excel for (the line's whole
	/// range at first), then shows the report the headline names: the Q values report
	/// (QValueReport.xlt) for the Q values headline, else the discontinuity report
	/// (DiscontinuityReport.xlt).
	/// </summary>
	public class SpecifyIntervalForExportToExcel : Form
	{
		private readonly RefLine m_refLine;
		private readonly NumericUpDown m_from = new NumericUpDown();
		private readonly NumericUpDown m_to = new NumericUpDown();

		public SpecifyIntervalForExportToExcel(string headline, RefLine refLine)
		{
			m_refLine = refLine;
			Text = headline;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(300, 130);
			foreach (NumericUpDown box in new[] { m_from, m_to })
			{
				box.DecimalPlaces = 3;
				box.Minimum = -1000000;
				box.Maximum = 1000000;
			}
			if (refLine != null)
			{
				m_from.Value = (decimal)refLine.GetFromChainage();
				m_to.Value = (decimal)refLine.GetToChainage();
			}
			Controls.Add(new Label { Text = "From chainage:", Bounds = new Rectangle(10, 12, 110, 20) });
			Controls.Add(new Label { Text = "To chainage:", Bounds = new Rectangle(10, 46, 110, 20) });
			m_from.SetBounds(130, 10, 160, 22);
			m_to.SetBounds(130, 44, 160, 22);
			Button ok = new Button { Text = "Export", Bounds = new Rectangle(110, 90, 85, 28) };
			Button cancel = new Button { Text = "Cancel", Bounds = new Rectangle(205, 90, 85, 28), DialogResult = DialogResult.Cancel };
			ok.Click += delegate { Export(); };
			Controls.AddRange(new Control[] { m_from, m_to, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}

		private void Export()
		{
			if (Text == Properties.Resource.strExportQValuesHeadline)
				new QvalueReport(m_refLine, (double)m_from.Value, (double)m_to.Value, "QValueReport.xlt").Show();
			else
				new DiscontinunityReport(m_refLine, (double)m_from.Value, (double)m_to.Value, "DiscontinuityReport.xlt").Show();
			DialogResult = DialogResult.OK;
		}
	}
}

using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace PriveLiaClassLibrary.Forms
{
    /// <summary>
    /// Where a click on the designed base hits several section points, asks which one is meant:
    /// the alternatives are listed by their x, the chosen one's index is ChosenPointIndex; Cancel
    /// or closing the window leaves it negative.
    /// </summary>
    public class SelectBaseDesignEdge : Form
    {
        private ListBox m_lstAlternatives;
        private Button m_btnOK;
        private Button m_btnCancel;
        private int m_iChosenPointIndex = -1;

        public SelectBaseDesignEdge()
        {
            m_lstAlternatives = new ListBox();
            m_btnOK = new Button();
            m_btnCancel = new Button();
            SuspendLayout();
            m_lstAlternatives.Location = new Point(12, 12);
            m_lstAlternatives.Size = new Size(200, 95);
            m_lstAlternatives.DoubleClick += (sender, e) => m_btnOK.PerformClick();
            m_btnOK.Text = "OK";
            m_btnOK.Location = new Point(56, 116);
            m_btnOK.Click += (sender, e) => { m_iChosenPointIndex = m_lstAlternatives.SelectedIndex; DialogResult = DialogResult.OK; };
            m_btnCancel.Text = "Cancel";
            m_btnCancel.DialogResult = DialogResult.Cancel;
            m_btnCancel.Location = new Point(137, 116);
            m_btnCancel.Click += (sender, e) => m_iChosenPointIndex = -1;
            ClientSize = new Size(224, 151);
            Controls.AddRange(new Control[] { m_lstAlternatives, m_btnOK, m_btnCancel });
            AcceptButton = m_btnOK;
            CancelButton = m_btnCancel;
            Text = "Select base design edge";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.Manual;
            ResumeLayout(false);
        }

        /// <summary>
        /// The x of each section point hit, in the order the designed base gave them.
        /// </summary>
        public void SetAlternatives(ArrayList alternatives)
        {
            m_lstAlternatives.Items.Clear();
            foreach (object alternative in alternatives)
                m_lstAlternatives.Items.Add("X = " + System.Convert.ToDouble(alternative).ToString("0.000", CultureInfo.CurrentCulture));
            if (m_lstAlternatives.Items.Count > 0)
                m_lstAlternatives.SelectedIndex = 0;
        }

        public int ChosenPointIndex
        {
            get { return m_iChosenPointIndex; }
        }
    }
}

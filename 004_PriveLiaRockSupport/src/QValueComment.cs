/*
 * Wraps a single text box, resized to fill the control on every resize, and keeps Value in step
 * with its text in both directions.
 */
using System;
using System.Windows.Forms;

namespace PriveLia.RockSupport
{
    public partial class QValueComment : UserControl
    {
        private string m_value;
        private int m_MinWid;

        public QValueComment()
        {
            InitializeComponent();

            // Fixed at 50; nothing in this class changes it.
            m_MinWid = 50;

        }

        public int MinimumWidth
        {
            get { return m_MinWid; }
        }

        public string Value
        {
            get
            {
                return m_value;
            }
            set 
            {
                m_value = value;
                // Setting the text raises TextChanged, which stores the same string back into
                // m_value.
                m_TxtComment.Text = value;
            }
        }

        private void QValueComment_Resize(object sender, EventArgs e)
        {
            m_TxtComment.Size = this.Size;
        }

        private void m_TxtComment_TextChanged(object sender, EventArgs e)
        {
            m_value = m_TxtComment.Text;
        }
    }
}

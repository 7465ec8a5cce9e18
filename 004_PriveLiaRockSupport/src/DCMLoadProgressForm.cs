using System;
using System.Windows.Forms;

namespace PriveLia.RockSupport.Forms
{
    /// <summary>
    /// Shows how far a task of the model has been read (its structure, diary or scanner data) while
    /// the editor opens: a status text and a bar the loader's progress callback moves.
    /// </summary>
    public class DCMLoadProgressForm : Form
    {
        private Label m_lblStatusMessage;
        private ProgressBar m_prgShow;

        public DCMLoadProgressForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            m_lblStatusMessage = new Label();
            m_prgShow = new ProgressBar();
            SuspendLayout();
            m_lblStatusMessage.AutoEllipsis = true;
            m_lblStatusMessage.Location = new System.Drawing.Point(12, 12);
            m_lblStatusMessage.Size = new System.Drawing.Size(400, 34);
            m_lblStatusMessage.Text = Properties.Resource.strLoadingDesignElements;
            m_prgShow.Location = new System.Drawing.Point(12, 52);
            m_prgShow.Size = new System.Drawing.Size(400, 20);
            ClientSize = new System.Drawing.Size(424, 84);
            Controls.Add(m_lblStatusMessage);
            Controls.Add(m_prgShow);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
        }

        public Label LblStatusMessage
        {
            get { return m_lblStatusMessage; }
        }

        public ProgressBar PrgShow
        {
            get { return m_prgShow; }
        }

        /// <summary>
        /// The loader's progress callback: shows step current of total and returns the percentage
        /// reached.
        /// </summary>
        public int Update(int current, int total)
        {
            int percent = total > 0 ? Math.Max(0, Math.Min(100, current * 100 / total)) : 0;
            m_prgShow.Value = percent;
            Refresh();
            return percent;
        }
    }
}

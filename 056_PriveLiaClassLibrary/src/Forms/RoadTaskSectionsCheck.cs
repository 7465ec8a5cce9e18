using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PriveLiaClassLibrary.Forms
{
    /// <summary>
    /// Lists the lines of a road model analysis (the road task's sections, as the reference line
    /// dumps them) for the user to read.
    /// </summary>
    public class RoadTaskSectionsCheck : Form
    {
        private TextBox m_txtData;

        public RoadTaskSectionsCheck()
        {
            m_txtData = new TextBox();
            SuspendLayout();
            m_txtData.Dock = DockStyle.Fill;
            m_txtData.Multiline = true;
            m_txtData.ReadOnly = true;
            m_txtData.ScrollBars = ScrollBars.Both;
            m_txtData.WordWrap = false;
            m_txtData.Font = new Font(FontFamily.GenericMonospace, 9f);
            ClientSize = new Size(640, 480);
            Controls.Add(m_txtData);
            Text = "Road task sections";
            ResumeLayout(false);
        }

        /// <summary>
        /// The lines shown, one a row.
        /// </summary>
        public List<string> RoadDocData
        {
            get { return new List<string>(m_txtData.Lines); }
            set { m_txtData.Lines = value == null ? new string[0] : value.ToArray(); }
        }
    }
}

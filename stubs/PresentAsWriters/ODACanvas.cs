// Stand-in for the native DWG viewer canvas (ODACanvas, C++/CLI over the Teigha DWG view, which cannot be built
// here): it shows the text of the drawing file it opens (the DWG writer stand-in writes drawings as plain text).
using System.IO;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.UI.ODA
{
    /// <summary>
    /// Shows a drawing file's text, read-only.
    /// </summary>
    public class ODACanvas : UserControl
    {
        private readonly TextBox m_text = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill };

        public ODACanvas(bool setQuadriPointer)
        {
            Controls.Add(m_text);
        }

        /// <summary>The properties panel of the selected entity.</summary>
        public ODAProperties Properties { get; set; }

        /// <summary>
        /// Shows the drawing of the file.
        /// </summary>
        public void OpenDWGFile(string dwgFile)
        {
            m_text.Text = File.ReadAllText(dwgFile).Replace("\n", "\r\n");
        }
    }
}

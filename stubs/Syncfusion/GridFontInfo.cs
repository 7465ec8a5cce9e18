// Stand-in for the Syncfusion Windows Forms grid: GridFontInfo (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System.Drawing;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// The font of a cell; parts left unset come from the base styles and the grid's font.
    /// </summary>
    public class GridFontInfo
    {
        private bool? m_Bold;
        private bool? m_Italic;
        private string m_Facename;
        private float? m_Size;

        public bool Bold { get { return m_Bold ?? false; } set { m_Bold = value; } }

        public bool Italic { get { return m_Italic ?? false; } set { m_Italic = value; } }

        public string Facename { get { return m_Facename; } set { m_Facename = value; } }

        public float Size { get { return m_Size ?? 0f; } set { m_Size = value; } }

        internal void MergeFrom(GridFontInfo other)
        {
            m_Bold = other.m_Bold ?? m_Bold;
            m_Italic = other.m_Italic ?? m_Italic;
            m_Facename = other.m_Facename ?? m_Facename;
            m_Size = other.m_Size ?? m_Size;
        }

        /// <summary>
        /// The font these settings give on top of <paramref name="baseFont"/>.
        /// </summary>
        public Font GetFont(Font baseFont)
        {
            FontStyle style = (Bold ? FontStyle.Bold : FontStyle.Regular) | (Italic ? FontStyle.Italic : FontStyle.Regular);
            return new Font(m_Facename ?? baseFont.FontFamily.Name, m_Size ?? baseFont.Size, style);
        }
    }
}

/*
 * Draws a small label box showing a chainage value just above a screen point, but only when
 * enabled. The caller sets Chainage, Position and Show, then calls Draw with a Graphics. The box
 * grows with the measured width of the text and has a fixed height.
 */
using System.Drawing;

namespace PriveLia.Source
{
    /// <summary>
    /// Information about specific point in selected fig.
    /// </summary>
    internal class ChainageCue
    {
        #region Constants

        private const int C_Height = 20;
        private const int C_Margin = 5;

        #endregion

        private Color C_Frame = Color.Black;
        private Color C_Fill = Color.LightYellow;
        private Color C_Print = Color.DarkBlue;
        private Font C_Font = new Font("Arial", 10.0f);

        /// <summary>
        /// Built once in the constructor from the colour fields above and reused by every Draw.
        /// </summary>
        private Brush C_FillBrush;
        private Brush C_PrintBrush;
        private Pen C_Pen;

        private bool m_Editable = false;
        private bool m_Show = false;
        private double m_Chainage = 0.0;
        private Point m_Pos;

        public ChainageCue()
        {
            C_FillBrush = new SolidBrush(C_Fill);
            C_PrintBrush = new SolidBrush(C_Print);
            C_Pen = new Pen(C_Frame);
        }

        public double Chainage
        {
            get
            {
                return m_Chainage;
            }
            set
            {
                m_Chainage = value;
            }
        }

        public int Height
        {
            get
            {
                return C_Height;
            }
        }

        public bool Editable
        {
            get
            {
                return m_Editable;
            }
            set
            {
                m_Editable = value;
            }
        }

        public Point Position
        {
            get
            {
                return m_Pos;
            }
            set
            {
                m_Pos = value;
            }
        }

        public bool Show
        {
            get
            {
                return m_Show;
            }
            set
            {
                m_Show = value;
            }
        }

        public void Draw(int iFlags, Graphics gGraph)
        {
            if (!m_Show) return;
            // Bit 1 of iFlags selects three decimals padded to at least five characters; otherwise
            // the value is rounded to a whole number. For example, 123.4567 prints as 123.457 or
            // as 123.
            string strChainage = (iFlags & 1) > 0
                ? string.Format("{0,5:0.000}", m_Chainage)
                : string.Format("{0,1:0}", m_Chainage);
            Rectangle rCue;
            SizeF fSizeText = gGraph.MeasureString(strChainage, C_Font);
            // Width is the text width plus a 5-pixel margin on each side, so 60.4 pixels of text
            // gives a box 70 wide; the height stays 20.
            Size sSizeCue = new Size((int)fSizeText.Width + C_Margin * 2, this.Height);
            rCue = new Rectangle(m_Pos, sSizeCue);
            // Moves the box up by its height so that Position becomes its bottom-left corner and
            // the cue sits above the point.
            rCue.Y -= this.Height;

            gGraph.FillRectangle(C_FillBrush, rCue);
            gGraph.DrawRectangle(C_Pen, rCue);
            gGraph.DrawString(strChainage, C_Font, C_PrintBrush, rCue.Left + C_Margin, rCue.Y);
        }
    }
}

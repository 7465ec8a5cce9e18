// Stands in for DevExpress: the colours, font and text layout a control part is drawn with.
using System.Drawing;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils
{
    public class AppearanceObject
    {
        private Font m_font;

        public AppearanceObject()
        {
            Options = new AppearanceOptions();
            TextOptions = new TextOptions();
        }

        /// <summary>The font used where an appearance sets none.</summary>
        public static Font DefaultFont { get; set; } = SystemFonts.DefaultFont;

        public Color BackColor { get; set; }

        public Color BackColor2 { get; set; }

        public Color ForeColor { get; set; }

        public Color BorderColor { get; set; }

        public Font Font
        {
            get { return m_font ?? DefaultFont; }
            set { m_font = value; }
        }

        /// <summary>Styles added to the font.</summary>
        public FontStyle FontStyleDelta
        {
            get { return Font.Style; }
            set { m_font = new Font(Font, Font.Style | value); }
        }

        /// <summary>True when the appearance sets its own font.</summary>
        public bool HasFont
        {
            get { return m_font != null; }
        }

        public AppearanceOptions Options { get; private set; }

        public TextOptions TextOptions { get; private set; }

        /// <summary>Copies every setting of another appearance.</summary>
        public void Assign(AppearanceObject other)
        {
            BackColor = other.BackColor;
            BackColor2 = other.BackColor2;
            ForeColor = other.ForeColor;
            BorderColor = other.BorderColor;
            m_font = other.m_font;
            TextOptions.HAlignment = other.TextOptions.HAlignment;
            TextOptions.VAlignment = other.TextOptions.VAlignment;
        }

        /// <summary>Draws the text in the bounds with this appearance's font and colour.</summary>
        public void DrawString(GraphicsCache cache, string text, Rectangle bounds)
        {
            using (var brush = new SolidBrush(ForeColor.IsEmpty ? SystemColors.ControlText : ForeColor))
                cache.Graphics.DrawString(text, Font, brush, bounds);
        }
    }
}

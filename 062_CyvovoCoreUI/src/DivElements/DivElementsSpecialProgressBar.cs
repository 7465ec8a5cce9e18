/*
 * A ribbon label that draws a progress bar in its content area, styled by Mode. In Regular mode,
 * Value (clamped to 0–100) sets the width of a lit bar, and the text shows the percentage. In
 * Marquee mode the text is hidden, and a timer started by the Mode setter bounces a block back and
 * forth, redrawing on each tick. Marquee position and length are percentages of the content width,
 * turned into pixels only when drawing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Divelements.SandRibbon;
using Divelements.SandRibbon.Rendering;

namespace Cyvovo.Core.UI.DivElements
{
    /// <summary>
    /// Represents a ProgressBarV2 as a widget in SanRibbon library.
    /// </summary>
    public class DivElementsSpecialProgressBar : Divelements.SandRibbon.Label
    {
        private Size m_contentSize = new Size(100, 17);
        private ProgressBarMode m_mode;
        private bool m_lerpOpacity = false;
        /// <summary>
        /// This is the opacity of the lit bar, kept within 0 to 1 by its setter; with LerpOpacity
        /// it is scaled to between half and most of this value.
        /// </summary>
        private float m_maxOpacity = 0.80f;
        private int m_value = 0;

        public DivElementsSpecialProgressBar()
        {
            this.Text = "0%";
            m_timer = new Timer();
            // The timer starts out stopped, and only setting Mode to Marquee starts it.
            m_timer.Interval = m_marqueeTick;
            m_timer.Tick += new EventHandler(m_timer_Tick);
        }

        ~DivElementsSpecialProgressBar()
        {
            m_timer.Dispose();
        }

        private void m_timer_Tick(object sender, EventArgs e)
        {
            // Position is a percentage of the bar width. With length 25 and step 5, position 70
            // moves to 75 (75 + 25 = 100, still inside), then to 80, which overflows. It is then
            // pinned to 75 and the step becomes -5. At the other end it is pinned at 0 and the
            // step flips back.
            m_marqueePos = m_marqueePos + m_marqueePixelsPerTick; // Change this to make the animation faster or slower

            if (m_marqueePos + m_marqueeLenght > 100) // Bounce
            {
                m_marqueePos = 100 - m_marqueeLenght;
                m_marqueePixelsPerTick = -m_marqueePixelsPerTick;
            }
            else if (m_marqueePos < 0) // Bounce
            {
                m_marqueePos = 0;
                m_marqueePixelsPerTick = -m_marqueePixelsPerTick;
            }

            this.InvalidateDrawing(); // Redraw animation at new position
        }

        /// <summary>
        /// Gets or sets the size of the content (typically the bar itself).
        /// </summary>
        public Size ContentSize
        {
            get
            {
                return m_contentSize;
            }
            set
            {
                // The size is clamped to at least 3 by 5 pixels.
                if (value.Width < 3)
                    value.Width = 3;
                if (value.Height < 5)
                    value.Height = 5;
                m_contentSize = value;
                InvalidateDrawing();
            }
        }

        public float MaxOpacity
        {
            get
            {
                return m_maxOpacity;
            }
            set
            {
                if (value < 0f)
                    value = 0f;
                if (value > 1f)
                    value = 1f;
                m_maxOpacity = value;
                InvalidateDrawing();
            }
        }

        public bool LerpOpacity
        {
            get
            {
                return m_lerpOpacity;
            }
            set
            {
                m_lerpOpacity = value;
                InvalidateDrawing();
            }
        }

        /// <summary>
        /// Gets or sets the mode of the progress bar when rendering.
        /// </summary>
        public ProgressBarMode Mode
        {
            get
            {
                return m_mode;
            }
            set
            {
                m_mode = value;

                // Experiment: Add simple animation
                if (m_mode == ProgressBarMode.Marquee)
                    m_timer.Start();
                else
                    m_timer.Stop();
            }
        }

        /// <summary>
        /// Gets or sets the value of the progress bar. Normal range of 0 to 100.
        /// </summary>
        public int Value
        {
            get
            {
                return m_value;
            }
            set
            {
                if (value < 0)
                    value = 0;

                if (value > 100)
                    value = 100;

                m_value = value;

                // The text follows the clamped value, so setting 150 stores 100 and shows "100%".
                this.Text = value.ToString() + "%";

                InvalidateDrawing();
            }
        }

        public int MarqueeLenght
        {
            get
            {
                return m_marqueeLenght;
            }
            set
            {
                // Length is a percentage of the content width, so 25 covers a quarter of the bar;
                // this setter does not redraw.
                if (value < 0)
                    value = 0;

                if (value > 100)
                    value = 100;

                m_marqueeLenght = value;
            }
        }

        public int MarqueeTick
        {
            get
            {
                return m_marqueeTick;
            }
            set
            {
                // The interval is kept at 5 ms or more and is applied to the timer at once.
                if (value < 5)
                    value = 5;

                m_marqueeTick = value;
                m_timer.Interval = value;
            }
        }

        public int MarqueePixelsPerTick
        {
            get
            {
                return m_marqueePixelsPerTick;
            }
            set
            {
                // The step is stored positive, and the tick handler flips its sign at each end, so
                // setting it mid-animation sends the block forward.
                if (value < 1)
                    value = 1;

                m_marqueePixelsPerTick = value;
            }
        }



        /// <summary>
        /// Measures the space required for the content (typically the bar itself).
        /// </summary>
        /// <returns>Size as a Size structure.</returns>
        protected override Size MeasureContent()
        {
            return m_contentSize;
        }

        /// <summary>
        /// Measures the space required for the specified text.
        /// </summary>
        /// <param name="graphics">Graphics to measure on.</param>
        /// <param name="text">Text to measure.</param>
        /// <param name="font">Font to measure.</param>
        /// <param name="textFormat">Text format.</param>
        /// <returns>Size as a Size structure.</returns>
        protected override Size MeasureText(Graphics graphics, string text, Font font, TextFormattingInformation textFormat)
        {
            // Only Regular mode shows text, and other modes reserve no text space. Measuring
            // "100%" rather than the current text keeps the width fixed as the value changes.
            if (this.Mode != ProgressBarMode.Regular)
                return new Size();
            return base.MeasureText(graphics, "100%", font, textFormat);
        }

        protected override void DrawForeground(RenderingContext context)
        {
            base.DrawForeground(context);

            if (this.Mode == ProgressBarMode.Regular)
            {
                context.Renderer.DrawStandaloneHighlight(
                    context, this.ContentBounds, 0.15, 0, DrawState.Raised);
                if (this.Value > 0)
                {
                    // The inner rectangle is inset by 1 pixel on every side of the content bounds.
                    Rectangle drawBounds = new Rectangle(
                    this.ContentBounds.X + 1,
                    this.ContentBounds.Y + 1,
                    this.ContentBounds.Width - 2,
                    this.ContentBounds.Height - 2);

                    // The bar is 3 pixels plus the value's share of the rest. With a 100-pixel
                    // content width the inner width is 98, and Value 40 gives 3 + round(0.4 × 95)
                    // = 41.
                    drawBounds.Width = 3 +
                         (int)System.Math.Round(0.01f * this.Value *
                        (drawBounds.Width - 3));

                    // Value / 2 is integer division, so Value 51 gives 25 and an opacity of
                    // MaxOpacity × 0.75.
                    double opacity = m_lerpOpacity
                        ? this.MaxOpacity * (0.5f + this.Value / 2 * 0.01f) : this.MaxOpacity;

                    context.Renderer.DrawStandaloneHighlight(
                        context, drawBounds, opacity, 0, DrawState.Lit);
                }
            }
            else
            {
                context.Renderer.DrawStandaloneHighlight(
                    context, this.ContentBounds, 0.15, 0, DrawState.Raised);
                // Position and length are percentages of the full content width. For example,
                // width 200, position 20 and length 25 give X = left + 40 and a 50-pixel block.
                Rectangle drawBounds = new Rectangle(
                    this.ContentBounds.X + m_marqueePos * this.ContentBounds.Width / 100,
                    this.ContentBounds.Y + 1,
                    m_marqueeLenght * this.ContentBounds.Width / 100,
                    this.ContentBounds.Height - 2);
                // With LerpOpacity the block is brightest mid-bar: position 50 gives MaxOpacity ×
                // 0.75, and position 0 or 100 gives MaxOpacity × 0.5.
                double opacity = m_lerpOpacity ? this.MaxOpacity * (0.5f + ((50 - System.Math.Abs(50 - m_marqueePos)) / 100f * 0.5f)) : this.MaxOpacity;

                context.Renderer.DrawStandaloneHighlight(
                    context, drawBounds, opacity, 0, DrawState.Lit);
            }
		}

        protected override void DrawText(RenderingContext context, Rectangle bounds, string text, Font font, TextFormattingInformation textFormat, DrawState state, Color color)
        {
            // Text is drawn only in Regular mode, matching MeasureText.
            if (this.Mode == ProgressBarMode.Regular)
                base.DrawText(context, bounds, text, font, textFormat, state, color);
        }

        private Timer m_timer;
        private int m_marqueePos = 0;
        private int m_marqueeLenght = 25;
        private int m_marqueeTick = 50;
        private int m_marqueePixelsPerTick = 5;
    }


}

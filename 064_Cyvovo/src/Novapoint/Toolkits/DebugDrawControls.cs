/*
 * Debug aid that outlines the controls of the active form directly on the screen and labels each
 * outline with the control's name. It then copies the form's screen area to the clipboard as a
 * bitmap. Draw collects controls recursively and writes the form's type name near its caption.
 * Each control is drawn with the next colour and dash offset from two static cycling counters.
 * Labels go to the first free corner of each control, checked against a static list of used
 * positions that Draw resets at its start, so calls must not overlap. After the capture the method
 * blocks for three seconds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace Cyvovo.Novapoint.Toolkits
{
    internal class DebugDrawControls
    {
        /// <summary>
        /// Seven outline and label colours, handed out in turn by GetColor.
        /// </summary>
        static string[] m_colors = new[] { "#E10000", "#4CAE00", "#0000FF", "#B200FF", "#AD7F2B", "#438989", "#7F7F7F" };
        static int m_colorIndex = 0;

        /// <summary>
        /// Current dash offset, cycled from 0 to 7 by GetRectanglePen.
        /// </summary>
        static int m_dashOffset = 0;

        /// <summary>
        /// Label anchors drawn so far in the current Draw call; TextPositionsHasBeenUsed compares
        /// new labels against them.
        /// </summary>
        static List<Point> m_usedTextPositions;

        public static void Draw(bool includePanels, bool includeOtherControls)
        {
            m_usedTextPositions = new List<Point>();

            var controlsToDraw = GetAllControls(Form.ActiveForm, includePanels, includeOtherControls);
            // Graphics for window handle zero draws in screen coordinates, which is why control
            // positions are converted with PointToScreen.
            using (var graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                DrawFormInfo(graphics, Form.ActiveForm);
                
                Font textFont = new Font("Arial", 10, FontStyle.Bold, GraphicsUnit.Pixel);
                foreach (var control in controlsToDraw)
                {
                    Draw(graphics, control, textFont);
                }
                // The capture runs after drawing, so the outlines and labels end up in the
                // clipboard image.
                CopyToClipboard(Form.ActiveForm);
                // Blocks the calling thread for three seconds before returning.
                Thread.Sleep(3000);
            }
        }

        private static void DrawFormInfo(Graphics g, Form form)
        {
            var font = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel);
            var brush = new SolidBrush(ColorTranslator.FromHtml("#FFAE00"));
            // The anchor is the form's horizontal centre, half the caption height below its top;
            // with centre alignment the type name lands in the title bar area.
            var textPos = form.DesktopLocation;
            textPos.X += form.Width / 2;
            textPos.Y += SystemInformation.CaptionHeight / 2;
            string text = form.GetType().ToString();
            var sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            DrawString(g, text, font, brush, textPos, sf);
        }

        /// <summary>
        /// Outlines one control and writes its name at the first of four corners that is not within
        /// 6 pixels of an earlier label: top left, top right, bottom left, then bottom right. If
        /// all four are taken, the name is centred horizontally on the bottom edge. Far alignment
        /// makes text at right or bottom corners grow inward.
        /// </summary>
        private static void Draw(Graphics g, Control control, Font font)
        {
            var brush = new SolidBrush(ColorTranslator.FromHtml(GetColor()));
            var pen = GetRectanglePen(brush);
            var leftTop = control.PointToScreen(new Point());
            g.DrawRectangle(pen, leftTop.X, leftTop.Y, control.Width, control.Height);

            // Text starts one pixel inside the outline.
            var textPos = new Point(leftTop.X + 1, leftTop.Y + 1);

            if (TextPositionsHasBeenUsed(textPos))
            {
                // Right top
                textPos.X = leftTop.X + control.Width - 1;

                if (TextPositionsHasBeenUsed(textPos))
                {
                    // Left bottom
                    textPos.X = leftTop.X + 1;
                    textPos.Y = leftTop.Y + control.Height - 1;
                    if (TextPositionsHasBeenUsed(textPos))
                    {
                        // Right bottom
                        textPos.X = leftTop.X + control.Width - 1;
                        textPos.Y = leftTop.Y + control.Height - 1;

                        if (TextPositionsHasBeenUsed(textPos))
                        {
                            var sf = new StringFormat();
                            sf.Alignment = StringAlignment.Center;
                            textPos.X = leftTop.X + control.Width / 2;
                            DrawString(g, control.Name, font, brush, textPos, sf);
                        }
                        else
                        {
                            var sf = new StringFormat();
                            sf.Alignment = StringAlignment.Far;
                            sf.LineAlignment = StringAlignment.Far;
                            DrawString(g, control.Name, font, brush, textPos, sf);
                        }
                    }
                    else
                    {
                        var sf = new StringFormat();
                        sf.LineAlignment = StringAlignment.Far;
                        DrawString(g, control.Name, font, brush, textPos, sf);
                    }
                }
                else
                {
                    var sf = new StringFormat();
                    sf.Alignment = StringAlignment.Far;
                    DrawString(g, control.Name, font, brush, textPos, sf);
                }
            }
            else
            {
                DrawString(g, control.Name, font, brush, textPos);
            }
            // The chosen anchor is stored even for the centred fallback, so later labels avoid it
            // as well.
            m_usedTextPositions.Add(textPos);
        }

        /// <summary>
        /// Draws the text four times, offset by one pixel, in translucent white (alpha 140) to form
        /// a halo, then once in the real colour.
        /// </summary>
        private static void DrawString(Graphics g, string text, Font font, Brush brush,
            Point textPos, StringFormat sf = null)
        {
            Brush shadowBrush = new SolidBrush(Color.FromArgb(140, Color.White));
            g.DrawString(text, font, shadowBrush, textPos.X + 1, textPos.Y, sf);
            g.DrawString(text, font, shadowBrush, textPos.X - 1, textPos.Y, sf);
            g.DrawString(text, font, shadowBrush, textPos.X, textPos.Y + 1, sf);
            g.DrawString(text, font, shadowBrush, textPos.X, textPos.Y - 1, sf);
            g.DrawString(text, font, brush, textPos.X, textPos.Y, sf);
        }

        /// <summary>
        /// Each call returns a 4-on, 4-off dashed pen whose offset is one more than the last,
        /// wrapping from 7 back to 0, so neighbouring outlines have shifted dashes.
        /// </summary>
        private static Pen GetRectanglePen(Brush brush)
        {
            var p = new Pen(brush, 1);
            float[] dashValues = new float[] { 4, 4 };
            int maxOffset = 8;
            p.DashPattern = dashValues;
            p.DashOffset = m_dashOffset;
            m_dashOffset++;
            if (m_dashOffset >= maxOffset)
            {
                m_dashOffset = 0;
            }
            return p;
        }

        /// <summary>
        /// Depth-first walk in which each control's descendants are added before the control
        /// itself. includePanels selects Panel and SplitContainer instances and
        /// includeOtherControls selects everything else. A container excluded by the flags still
        /// has its children searched.
        /// </summary>
        private static List<Control> GetAllControls(Control container, bool includePanels, bool includeOtherControls)
        {
            List<Control> controlList = new List<Control>();

            foreach (Control c in container.Controls)
            {
                controlList.AddRange(GetAllControls(c, includePanels, includeOtherControls));
                bool isTabControl = c is Panel || c is SplitContainer;
                if (includePanels && isTabControl)
                {
                    controlList.Add(c);
                }
                else if (includeOtherControls && !isTabControl)
                {
                    controlList.Add(c);
                }
            }
            return controlList;
        }

        /// <summary>
        /// Returns the colours in order and wraps after the seventh, so the eighth control gets the
        /// first colour again.
        /// </summary>
        private static string GetColor()
        {
            string color = m_colors[m_colorIndex];
            m_colorIndex++;
            if (m_colorIndex >= m_colors.Length)
            {
                m_colorIndex = 0;
            }

            return color;
        }

        /// <summary>
        /// A position counts as used when both axis distances to a stored position are at most 6.
        /// For example, (104,55) against (100,50) gives 4 and 5, so it is used.
        /// </summary>
        private static bool TextPositionsHasBeenUsed(Point textPos)
        {
            int minDist = 6;
            foreach (var usedTextPos in m_usedTextPositions)
            {
                int distX = Math.Abs(usedTextPos.X - textPos.X);
                int distY = Math.Abs(usedTextPos.Y - textPos.Y);
                if (distX <= minDist && distY <= minDist)
                {
                    return true;
                }
            }
            return false;
        }

        private static void CopyToClipboard(Form form)
        {
            // The bitmap is the size of the form's desktop bounds, and CopyFromScreen fills it
            // from that rectangle's top left corner.
            var bounds = form.DesktopBounds;
            using (var bmp = new Bitmap(bounds.Width, bounds.Height))
            {
                using (var gr = Graphics.FromImage(bmp))
                {
                    gr.CopyFromScreen(new Point(bounds.Left, bounds.Top), Point.Empty, bounds.Size);
                }
                Clipboard.SetImage(bmp);
            }
        }
    }
}

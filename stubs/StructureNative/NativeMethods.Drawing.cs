// Stand-in for the native tunnel structure library's drawing: a plain renderer, not the native
// one. It maps the world onto the canvas (fitting what is drawn, or keeping the zoom the canvas set
// with a zoom window, moved by the scroll ratios the canvas pans with), keeps that mapping in the
// drawing attributes for the canvas's conversions, and draws what the line holds in plain lines:
// in the cross-section (drawing mode 0) the road surface, the reference line's point and the
// chainage; in the plan drawing (mode 1) the items (selected ones red), the item being drawn and
// the chainage marks.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public static unsafe partial class NativeMethods
    {
        [System.Runtime.InteropServices.DllImport("gdiplus")]
        private static extern int GdipReleaseDC(IntPtr graphics, IntPtr hdc);

        /// <summary>
        /// Gives back the device context the canvas lent for a drawing (its graphics stays busy
        /// till then): under Mono the device context of an image's graphics is that graphics.
        /// </summary>
        public static void ReleaseDeviceContext(IntPtr hdc)
        {
            if (hdc != IntPtr.Zero)
                GdipReleaseDC(hdc, hdc);
        }

        /// <summary>
        /// Draws the line at the chainage onto the canvas's image (width by height pixels); a zoom
        /// window (pixels) zooms to it.
        /// </summary>
        public static void CBaseRefLine_DrawMe(CBaseRefLine* line, Graphics graphics, CBaseDrawAtt* att, int width, int height, Rectangle? zoomWindow, double chainage)
        {
            bool plan = att->GetDrawingMode() == 1;
            RectangleF extents = plan ? PlanExtents(line) : CrossSectionExtents(line, chainage);
            MapWorld(att, width, height, zoomWindow, extents);
            graphics.Clear(Color.White);
            if (att->GetShowGrid())
                DrawGrid(graphics, att, width, height);
            if (plan)
                DrawPlan(line, graphics, att, width, height);
            else
                DrawCrossSection(line, graphics, att, chainage);
        }

        /// <summary>
        /// Sets the world window: fitted to the extents (with the margin) unless zoomed; a zoom
        /// window's world rectangle fitted instead; the pan (scroll ratios of twice the height) moves it.
        /// </summary>
        private static void MapWorld(CBaseDrawAtt* att, int width, int height, Rectangle? zoomWindow, RectangleF extents)
        {
            double ratio = att->GetRatio();
            double left = NativeRecord.Get<double>(att, "WorldLeft"), top = NativeRecord.Get<double>(att, "WorldTop");
            bool zoomed = NativeRecord.Get<double>(att, "ZoomSizeFac") != 1.0 && ratio != 0;
            RectangleF world = extents;
            if (zoomWindow.HasValue && ratio != 0 && zoomWindow.Value.Width > 0 && zoomWindow.Value.Height > 0)
            {
                Rectangle z = zoomWindow.Value;
                world = new RectangleF((float)(left + z.Left / ratio), (float)(top - z.Bottom / ratio), (float)(z.Width / ratio), (float)(z.Height / ratio));
                double pan = 2.0 * height / ratio;
                world.Offset((float)(att->GetHorScroll() * pan), (float)(-att->GetVertScroll() * pan));
                att->SetHorScroll(0, 0);
                att->SetVertScroll(0, 0);
                zoomed = true;
            }
            else if (zoomed)
            {
                att->SetWorldWindow(left, top, ratio);
                return;
            }
            double margin = zoomed ? 1.0 : Math.Max(0.1, att->GetMarginFactor());
            double fit = Math.Min(width * margin / Math.Max(world.Width, 1e-6), height * margin / Math.Max(world.Height, 1e-6));
            double centreX = world.Left + world.Width / 2.0, centreY = world.Top + world.Height / 2.0;
            att->SetWorldWindow(centreX - width / 2.0 / fit, centreY + height / 2.0 / fit, fit);
            // A zoom is kept until the zoom is reset (size factor 1 again).
            att->SetZoomSizeFac(zoomed ? extents.Width / Math.Max(world.Width, 1e-6) + 1e-9 : 1.0);
        }

        private static PointF Screen(CBaseDrawAtt* att, double x, double y)
        {
            att->ConvertToScreenCoordinate(ref x, ref y);
            return new PointF((float)x, (float)y);
        }

        private static void DrawGrid(Graphics graphics, CBaseDrawAtt* att, int width, int height)
        {
            double ratio = att->GetRatio();
            double step = Math.Pow(10, Math.Ceiling(Math.Log10(40.0 / ratio)));
            double left = NativeRecord.Get<double>(att, "WorldLeft"), top = NativeRecord.Get<double>(att, "WorldTop");
            Color colour = att->GetGridColor() == 0 ? Color.Gainsboro : Color.FromArgb((int)(att->GetGridColor() & 255), (int)(att->GetGridColor() >> 8 & 255), (int)(att->GetGridColor() >> 16 & 255));
            using (Pen pen = new Pen(colour))
            {
                for (double x = Math.Ceiling(left / step) * step; x < left + width / ratio; x += step)
                    graphics.DrawLine(pen, Screen(att, x, top).X, 0, Screen(att, x, top).X, height);
                for (double y = Math.Floor(top / step) * step; y > top - height / ratio; y -= step)
                    graphics.DrawLine(pen, 0, Screen(att, left, y).Y, width, Screen(att, left, y).Y);
            }
        }

        /// <summary>The road surface points of the profile in force at the chainage, as {x, y}.</summary>
        private static List<double[]> RoadSurfaceAt(CBaseRefLine* line, double chainage)
        {
            CBaseRoadProfile* profile = CBaseRefLine_GetRoadProfile(line, chainage);
            if (profile == null)
                return new List<double[]>();
            return RoadPoints(profile, "RoadSurface").ConvertAll(p => new[] { global::Module1.kro((CBaseSectPoint*)p, 0.0), NativeRecord.Get<double>((void*)p, "Y") });
        }

        private static RectangleF CrossSectionExtents(CBaseRefLine* line, double chainage)
        {
            // The tunnel's room round the reference line, widened to the road surface.
            double left = -6, right = 6, bottom = -1, top = 8;
            foreach (double[] p in RoadSurfaceAt(line, chainage))
            {
                left = Math.Min(left, p[0] - 1);
                right = Math.Max(right, p[0] + 1);
                bottom = Math.Min(bottom, p[1] - 1);
            }
            return new RectangleF((float)left, (float)bottom, (float)(right - left), (float)(top - bottom));
        }

        private static void DrawCrossSection(CBaseRefLine* line, Graphics graphics, CBaseDrawAtt* att, double chainage)
        {
            List<double[]> surface = RoadSurfaceAt(line, chainage);
            if (surface.Count > 1)
                using (Pen pen = new Pen(Color.DimGray, 2))
                    graphics.DrawLines(pen, surface.Select(p => Screen(att, p[0], p[1])).ToArray());
            if (att->GetShowReferenceLine())
            {
                PointF origin = Screen(att, 0, 0);
                using (Pen pen = new Pen(Color.Blue))
                {
                    graphics.DrawLine(pen, origin.X - 6, origin.Y, origin.X + 6, origin.Y);
                    graphics.DrawLine(pen, origin.X, origin.Y - 6, origin.X, origin.Y + 6);
                }
            }
            using (Font font = new Font(FontFamily.GenericSansSerif, 9f * (float)CBaseDrawAtt.GetGlobalTextSizeAdjustment()))
                graphics.DrawString("Chainage " + chainage.ToString("0.000", CultureInfo.CurrentCulture), font, Brushes.Black, 4, 4);
        }

        private static RectangleF PlanExtents(CBaseRefLine* line)
        {
            double from = CBaseRefLine_GetFromChainage(line), to = CBaseRefLine_GetToChainage(line);
            if (to <= from)
                to = from + 100;
            return new RectangleF(-180f, (float)from, 360f, (float)(to - from));
        }

        private static void DrawPlan(CBaseRefLine* line, Graphics graphics, CBaseDrawAtt* att, int width, int height)
        {
            using (Pen normal = new Pen(Color.Black), selected = new Pen(Color.Red, 2), drawing = new Pen(Color.Blue) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash })
            {
                foreach (KeyValuePair<string, IntPtr> item in PlanItems(line, ~0))
                {
                    Pen pen = IsSelected(item.Value) ? selected : normal;
                    List<double[]> points = PointsOf(item.Value);
                    if (points.Count == 0)
                    {
                        double[] range = RangeOf(item.Value);
                        PointF a = Screen(att, -180, range[1]), b = Screen(att, 180, range[0]);
                        graphics.DrawRectangle(pen, Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Abs(b.X - a.X), Math.Max(1, Math.Abs(b.Y - a.Y)));
                    }
                    else if (points.Count == 1)
                    {
                        PointF p = Screen(att, points[0][0], points[0][1]);
                        graphics.DrawEllipse(pen, p.X - 4, p.Y - 4, 8, 8);
                    }
                    else
                        graphics.DrawLines(pen, points.Select(p => Screen(att, p[0], p[1])).ToArray());
                }
                // A blast symbol: its round's chainages across the drawing, with its number.
                using (Font font = new Font(FontFamily.GenericSansSerif, 8f * (float)CBaseDrawAtt.GetGlobalTextSizeAdjustment()))
                    foreach (IntPtr round in Rounds(line))
                    {
                        double[] range = RangeOf(round);
                        PointF a = Screen(att, -180, range[1]), b = Screen(att, 180, range[0]);
                        using (Pen pen = new Pen(IsSelected(round) ? Color.Red : Color.Orange) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot })
                            graphics.DrawRectangle(pen, Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Abs(b.X - a.X), Math.Max(1, Math.Abs(b.Y - a.Y)));
                        graphics.DrawString(NativeRecord.Get<string>((void*)round, "RoundNumber") ?? "", font, Brushes.Orange, Math.Min(a.X, b.X) + 2, Math.Min(a.Y, b.Y) + 2);
                    }
                List<double[]> interactive = Interactive(line);
                if (interactive.Count > 1)
                    graphics.DrawLines(drawing, interactive.Select(p => Screen(att, p[0], p[1])).ToArray());
            }
        }

        /// <summary>
        /// Draws a pavement (in the plain renderer): its road connection, curb stone and inclination
        /// as text at the chainage.
        /// </summary>
        public static void CBasePavement_DrawMe(CBasePavement* pavement, Graphics graphics, CBaseDrawAtt* att, int width, int height, double chainage)
        {
            MapWorld(att, width, height, null, new RectangleF(-6f, -1f, 12f, 9f));
            graphics.Clear(Color.White);
            string text = string.Format(CultureInfo.CurrentCulture, "Chainage {0:0.000}\r\nPavement on road surface {1}\r\nInclination: {2}\r\nCurb stone: {3}",
                chainage, NativeRecord.Get<double>(pavement, "RoadConnectionSurfaceNo"), global::Module1.kqh(pavement), NativeRecord.Has(pavement, "CurbStone") ? "yes" : "no");
            using (Font font = new Font(FontFamily.GenericSansSerif, 9f * (float)CBaseDrawAtt.GetGlobalTextSizeAdjustment()))
                graphics.DrawString(text, font, Brushes.Black, 4, 4);
        }
    }
}

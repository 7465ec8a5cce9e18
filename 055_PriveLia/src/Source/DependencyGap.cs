/*
 * Marks a chainage interval from Lo to Hi where an item's dependency is broken by filling that
 * stretch of the owning rectangle's band in red. DoDraw takes the owner's world rectangle, swaps
 * in the interval, converts it to control coordinates with the given presenter and fills it.
 * Road-item gaps use a darker red and a narrower band than tunnel-item gaps.
 */
using System.Drawing;
using PriveLia.Controls;
using Novapoint.Environment.Wrapper;

namespace PriveLia.Source
{
    public class DependencyGap
    {
        private double   m_Lo;
        private double   m_Hi;
        private DependencyGapType m_Type;
        private GraphRectangle m_Owner;

        public   enum DependencyGapType { DEPENDENCYGAPTUNNELITEM, DEPENDENCYGAPROADITEM };

        /// <summary>
        /// Highlight color when tunnel item dependency broken
        /// </summary>
        private static Color C_DependencyGapColorTunn =
            System.Drawing.Color.FromArgb(255, 160, 160);
        /// <summary>
        /// Highlight color when road item dependency broken
        /// </summary>
        private static Color C_DependencyGapColorRoad =
            System.Drawing.Color.FromArgb(255, 96, 96);
        /// <summary>
        /// Monotone highlight brush (when tunnel item dependency broken).
        /// </summary>
        private static Brush C_DependencyGapBrushTunn =
            new SolidBrush(C_DependencyGapColorTunn);
        /// <summary>
        /// Monotone highlight brush (when road item dependency broken).
        /// </summary>
        private static Brush C_DependencyGapBrushRoad =
            new SolidBrush(C_DependencyGapColorRoad);

        public   DependencyGap(double dLo, double dHi, GraphRectangle gOwner, DependencyGapType dGT)
        {
            this.m_Lo    = dLo;
            this.m_Hi    = dHi;
            this.m_Owner = gOwner;
            this.m_Type  = dGT;
        }

        public   DependencyGap(DependencyGap dCopy)
        {
            this.m_Lo    = dCopy.m_Lo;
            this.m_Hi    = dCopy.m_Hi;
            this.m_Owner = dCopy.m_Owner;
            this.m_Type  = dCopy.m_Type;
        }

        public   void DoDraw(RefLinePresenter rRLP, System.Drawing.Graphics gGraph)
        {
            RectangleD tWorldFigureRect;
            System.Drawing.RectangleF tAreaRect;
            float fOffset = 0.0f;
            // Keeps the owner's vertical extent and replaces only its horizontal span with Lo to
            // Hi.
            tWorldFigureRect = this.m_Owner.Rect;
            tWorldFigureRect.X     = (float)this.m_Lo;
            tWorldFigureRect.Width = (float)(this.m_Hi - this.m_Lo);
            tAreaRect = rRLP.WorldToControl(tWorldFigureRect);
            // Road gaps are inset by a quarter of the height at top and bottom, so only the middle
            // half is filled: a 40-pixel band becomes 20 pixels starting 10 down.
            if(m_Type == DependencyGapType.DEPENDENCYGAPROADITEM) fOffset = tAreaRect.Height / 4.0f;
            tAreaRect.Y     += fOffset;
            tAreaRect.Height-= 2 * fOffset;
            // A zero-length or reversed interval has a width below 1, so it is drawn as a
            // one-pixel sliver and stays visible.
            if(tAreaRect.Width < 1.0f) tAreaRect.Width = 1.0f;
            gGraph.FillRectangle((m_Type == DependencyGapType.DEPENDENCYGAPROADITEM ? C_DependencyGapBrushRoad
                                : C_DependencyGapBrushTunn), tAreaRect);
        }
    }
}

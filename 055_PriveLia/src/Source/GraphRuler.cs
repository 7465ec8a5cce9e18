/*
 * Draws a chainage ruler between a start and an end chain: a base line, then ticks at a round
 * step, labelled at the top. The step is set by the pixel width of the widest integer label in the
 * visible range, or of a three-decimal label when that still fits. This keeps labels from
 * colliding, and the step is rounded up to 2, 5 or 10 times a power of ten. Copies, Equals and
 * GetProxCode treat the ruler as a passive figure.
 */
namespace PriveLia.Source
{
    using System;
    using System.Drawing;

    using PriveLia.Controls;

    class GraphRuler : GraphFigure
    {
        private int         m_MinimumPixelsPerSmallTick;
        private double      m_SChain;
        private double      m_EChain;

        private float       m_Top;
        private float       m_Hgt;

        /// <summary>
        /// Cut down to a label's digit count to measure a worst-case label width; it holds 26
        /// zeros.
        /// </summary>
        private static string  C_Zeros = "00000000000000000000000000";

        /// <summary>
        /// The two points form the base line at Y = fTop - fH from dStartChain to dEndChain; the
        /// labels sit at Y = fTop.
        /// </summary>
        public GraphRuler(GraphFigureOwner gOwner, double dStartChain, double dEndChain, float fH, float fTop, int iMinPix )
            : base(gOwner)
        {
            m_MinimumPixelsPerSmallTick = iMinPix;
            m_SChain = dStartChain;
            m_EChain = dEndChain;
            m_Top = fTop;
            m_Hgt = fH;

            m_PointData = new PointD[2];
            m_PointData[0] = new PointD(m_SChain, fTop - fH);
            m_PointData[1] = new PointD(m_EChain, fTop - fH);
        }
        public override void DoDraw(RefLinePresenter rRLP, Graphics gGraph)
        {

            bool                e3InChainAge = false;

            double              dcXL;
            double              dcXR;

            double          dMaxWorldW;
            double          dMinWorldW;

            PointD              pDWS = new PointD( m_SChain, m_Top);
            PointD              pDWE = new PointD( m_EChain, m_Top);
            PointD              pDWinTopLeft;
            PointD              pDWinBottomRight;
            Rectangle           rRectangle;

            Point               Pn;
            PointD              pX;

            string              sWdth;
            string              sWdth3InChai;

            SizeF               szfW;
            SizeF               szfW3Inch;
            SizeF               szf;

            int                 iSCPix;
            int                 iECPix;
            int                 iPixDif;
            int                 iMinPixPST;

            int                 iLITick;
            int                 iSPI;
            int                 iHP;

            int                 iLITickDiff;

            double              dLargeTick;

            double              dCP;

            double              dPixelBegin;
            double              dPixelEnd;

            string              sLen2Write;
            double              dXP;

            rRectangle = rRLP.ClientRectangle;
            dcXL = rRectangle.Left;
            dcXR = rRectangle.Right;

            Pn = new Point(rRectangle.Left, rRectangle.Top);
            pDWinTopLeft = rRLP.ControlToWorld(Pn, true);
            Pn = new Point(rRectangle.Right, rRectangle.Bottom);
            pDWinBottomRight = rRLP.ControlToWorld(Pn, true);

            dPixelBegin = pDWinTopLeft.X;
            dPixelEnd = pDWinBottomRight.X;

            // Measures zeros as many as the digits in the integer part of the leftmost or the
            // rightmost visible chain, whichever is longer: visible X 950..1200 measures "0000".
            sWdth = C_Zeros.Substring(0, ((int)dPixelBegin).ToString().Length);
            sWdth3InChai = C_Zeros.Substring(0, ((int)dPixelEnd).ToString().Length);

            if (sWdth3InChai.Length > sWdth.Length)
                sWdth = sWdth3InChai;
            szfW = gGraph.MeasureString(sWdth, rRLP.Font);
            szfW3Inch = gGraph.MeasureString(sWdth + ".000", rRLP.Font);

            // Three-decimal labels are chosen when such a label's measured width divided by
            // rRLP.UnitX is below 0.4.
            if ((szfW3Inch.Width / rRLP.UnitX) < 0.4)
            {
                e3InChainAge = true;
                szfW = szfW3Inch;
            }

            szf = szfW;
            // Ticks must lie at least 1.2 label widths apart, so the number of steps is the
            // ruler's pixel length divided by that spacing, with integer division.
            iMinPixPST = (int)(szf.Width * 1.2);

            rRLP.DrawFigure(m_PointData, m_DrawProps, gGraph, false);

            iSCPix = (int)rRLP.WorldToControl(pDWS).X;
            iECPix = (int)rRLP.WorldToControl(pDWE).X;
            iPixDif = iECPix - iSCPix;

            iSPI = iPixDif / iMinPixPST;

            dLargeTick = (m_EChain - m_SChain) / iSPI;

            // Rounds the raw step up to 2, 5 or 10 times a power of ten. A raw step of 37 has
            // Log10 1.57, truncated to 1, so the unit is 10 and 3.7 becomes 5, giving 50. For 0.37
            // the truncated log 0 is lowered to -1, the unit is 0.1, and the step becomes 0.5.
            dMaxWorldW = (int)Math.Log10(dLargeTick);
            if (dLargeTick < 1.0f)
                dMaxWorldW--;

            dMinWorldW = Math.Pow(10, dMaxWorldW);

            dLargeTick /= dMinWorldW;
            if (dLargeTick < 2.0f)
                dLargeTick = 2.0f;
            else
                if (dLargeTick < 5.0f)
                    dLargeTick = 5.0f;
                else
                    dLargeTick = 10.0f;
            dLargeTick *= dMinWorldW;

            // With integer labels the step is held at 1 or more.
            if (!e3InChainAge)
                if (dLargeTick < 1)
                    dLargeTick = 1;

            // The first tick is the start chain truncated to an integer and moved down to a
            // multiple of the step, worked in thousandths: start 137.4 with step 50 gives 137 -
            // (137000 % 50000) / 1000 = 100.
            dCP = (long)m_SChain;
            dCP -= dCP * 1000.0f % (long)(dLargeTick * 1000.0f) / 1000.0f;


            // Each tick runs from two thirds of the way from the label row to the base line down
            // to the base line; diff * 2 / 3 uses integer arithmetic.
            pDWE.X = 0;
            pDWE.Y = m_Top;
            pX = Utilities.PointFToPointD(rRLP.WorldToControl(pDWE));
            iLITick = (int)pX.Y;
            pDWE.Y = m_Top - m_Hgt;
            pX = Utilities.PointFToPointD(rRLP.WorldToControl(pDWE));
            iHP = (int)pX.Y;
            iLITickDiff = iHP - iLITick;


            do
            {
                pDWE.X = dCP;
                pX = Utilities.PointFToPointD(rRLP.WorldToControl(pDWE));
                // Ticks outside the client rectangle horizontally are not drawn but still advance
                // the chain, and the label is centred on its tick at the label row.
                if (pX.X >= dcXL && pX.X <= dcXR)
                {
                    if (e3InChainAge)
                        sLen2Write = dCP.ToString("#.000");
                    else
                        sLen2Write = dCP.ToString();
                    gGraph.DrawLine(Pens.Black, (float)pX.X, iLITick + iLITickDiff * 2 / 3, (float)pX.X, iHP);
                    szf = gGraph.MeasureString(sLen2Write, rRLP.Font);
                    dXP = pX.X - szf.Width / 2.0f;

                    gGraph.DrawString(sLen2Write, rRLP.Font, Brushes.Black, (float)dXP, iLITick);
                }
                dCP += dLargeTick;

            } while (dCP <= m_EChain);

        }
        /// <summary>
        /// Reports a passive item for any hit.
        /// </summary>
        public override ProximityInfo.ProximityCode GetProxCode(ProximityInfo ProxInfo)
        {
            return ProximityInfo.ProximityCode.PASSIVEITEM;   
        }

        public GraphRuler( GraphRuler gSource) : base( gSource)
        {
            CopyOwn(gSource);
        }
        public void Copy(GraphRuler gSource)
        {
            base.Copy( gSource);
            CopyOwn(gSource);
        }
        public void CopyOwn(GraphRuler gSource)
        {
            m_MinimumPixelsPerSmallTick = gSource.m_MinimumPixelsPerSmallTick;
            m_SChain = gSource.m_SChain;
            m_EChain = gSource.m_EChain;
            m_Top = gSource.m_Top;
            m_Hgt = gSource.m_Hgt;
        }
        public override GraphFigure MakeCopy()
        {
            return new GraphRuler(this);
        }
        /// <summary>
        /// Compares all five ruler fields with exact equality, floats and doubles included, after
        /// the same runtime-type test as the other figures.
        /// </summary>
        public override bool Equals(object obj)
        {

            if (!(obj.GetType().IsInstanceOfType(this)))
                return false;

            GraphRuler gRWith = (GraphRuler)obj;
            if (gRWith.m_MinimumPixelsPerSmallTick != m_MinimumPixelsPerSmallTick)
                return false;
            if (gRWith.m_SChain != m_SChain)
                return false;
            if (gRWith.m_EChain != m_EChain)
                return false;
            if (gRWith.m_Top != m_Top)
                return false;
            if (gRWith.m_Hgt != m_Hgt)
                return false;

            return base.Equals(obj);
        }
    }
}

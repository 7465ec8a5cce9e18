using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace PriveLiaClassLibrary.Source
{
    public class PictureBoxPartition
    {   /// <summary>
        /// Default world window values. <para>
        /// World units are expected to be measured in meters. <para>
        /// The minimum width of the window is 20, i.e., a zoom factor of 1. <para>
        /// Changing this value does not make sense.
        /// </summary>
        public const float DefaultMinimumWindowWidth = 20.0f;
        /// <summary>
        /// Minimum height of the window used for being 5 percent of the default minimum 
        /// width. Now when both width and default width are scaled linear with 
        /// the same number, the height of the window is constant. However, to combat 
        /// the problem of rounding errors when scaling the heioght of the window, 
        /// the value used 10 percent of 20. Again changing this does not make sense.
        /// </summary>
        public const float DefaultMinimumWindowHeight = 2.0f;
        /// <summary>
        /// Default distance between grid lines. 
        /// </summary>
        public const float DefaultGridDist = 1.0f;
        /// <summary>
        /// Distance in pixels for mouse be able to select a point. 
        /// </summary>
        public const float DistTreshold = 3f;
        /// <summary>
        /// Color to paint the grid with. 
        /// </summary>
        public static Color GridColor = Color.LightBlue;
        /// <summary>
        /// Color to paint lines and default points with. 
        /// </summary>
        public static Color LineColor = Color.DarkGreen;
        /// <summary>
        /// Color to paint transiently selected points with. 
        /// </summary>
        public static Color TransientSelectedPointColor = Color.Red;
        /// <summary>
        /// Color to paint permanently selected points with. 
        /// </summary>
        public static Color PermanentSelectedPointColor = Color.Blue;
        /// <summary>
        /// Font for annotation. 
        /// </summary>
        public static Font AnnotationFont = new Font(FontFamily.GenericSansSerif, 7.0f);
        /// <summary>
        /// Brush used for annotation. 
        /// </summary>
        public static Brush AnnotationBrush = new SolidBrush(PictureBoxPartition.LineColor);
        /// <summary>
        /// Pen for painting any point not selected or otherwise decorated
        /// </summary>
        public static Pen DefaultPointPen = new Pen(PictureBoxPartition.LineColor);
        /// <summary>
        /// Pen for painting the transiently selected point. 
        /// </summary>
        public static Pen TransientPointPen = new Pen(PictureBoxPartition.TransientSelectedPointColor);
        /// <summary>
        /// Pen for painting the permanently selected point. 
        /// </summary>
        public static Pen PermanentPointPen = new Pen(PictureBoxPartition.PermanentSelectedPointColor);
        /// <summary>
        /// The PictureBox that all drawning is made at. 
        /// </summary>
        private PictureBox m_PB;
        /// <summary>
        /// Coordinates of the world window. 
        /// </summary>
        private RectangleF m_Window;
        /// <summary>
        /// Coordinates of the viewport (device window). 
        /// </summary>
        private RectangleF m_ViewPort;
        /// <summary>
        /// Coordinates of profile points. There may be an additional point of invisible type. 
        /// </summary>
        List<PointF> m_ProfPoints;
        /// <summary>
        /// Index of transient selection point. -1 if not any point has a transient selection. 
        /// </summary>
        int m_CurrentTransientSelection;
        /// <summary>
        /// Index of permanent selection point. -1 if not any point has a permanent selection. 
        /// </summary>
        int m_CurrentPermanentSelection;
        /// <summary>
        /// Chainage at the profile. 
        /// </summary>
        double m_Chainage;

        /// <summary>
        /// Constructor. Connect the class to a PictureBox control. 
        /// </summary>
        public PictureBoxPartition(PictureBox pPB)
        {
            m_PB = pPB;
            m_ProfPoints = new List<PointF>();
            m_Chainage = double.MinValue;
            m_CurrentTransientSelection = -1;
            m_CurrentPermanentSelection = -1;
        }
        /// <summary>
        /// Remove all profile data. Chainage is set to double.MinValue. 
        /// </summary>
        public void Clear()
        {
            m_ProfPoints.Clear();
            m_Chainage = double.MinValue;
        }
        /// <summary>
        /// Get and set the world window. 
        /// </summary>
        public RectangleF Window
        {
            get { return m_Window; }
            set { this.m_Window = value; }
        }
        /// <summary>
        /// Get and set world viewport. 
        /// </summary>
        public RectangleF ViewPort
        {
            get { return m_ViewPort; }
            set { m_ViewPort = value; }
        }
        /// <summary>
        /// Get and set the profile points. The stored points are in meters. 
        /// </summary>
        public List<PointF> ProfilePoints
        {
            get { return new List<PointF>(this.m_ProfPoints); }
            set
            {
                this.m_ProfPoints.Clear();
                this.m_ProfPoints.AddRange(value);
            }
        }
        /// <summary>
        /// Get and set the chainage of the profile. 
        /// </summary>
        public double Chainage
        {
            get { return m_Chainage; }
            set { this.m_Chainage = value; }
        }
        /// <summary>
        /// Get and set the index of the permanent selected point. -1 if no selected point. 
        /// Changes are immediately displayed in the picture box. 
        /// </summary>
        public int PermanentSelectionIndex
        {
            get { return m_CurrentPermanentSelection; }
            set
            {
                m_CurrentPermanentSelection = value;
                m_PB.Invalidate();
            }
        }
        /// <summary>
        /// Calculate window and viewport based on the size of the picture box.<para> 
        /// The position of this partition is iPos out of nPartitions. 
        /// </summary>
        /// <param name="iPos">Integer representing position of this partition.</param>
        /// <param name="nPartitions">Number of partitions;</param>
        public void DoLayout(int iPos, int nPartitions)
        {
            //Set the size of the viewport
            m_ViewPort = new RectangleF(0f, (int)m_PB.Height / nPartitions * iPos, (int)m_PB.Width, (int)m_PB.Height / nPartitions);
            //Calculate the min ratio of the window based on the number of partitions
            float dMinH = 0.1f / nPartitions;
            //Calculate the ratio of the viewport
            float dRatio = m_ViewPort.Height / m_ViewPort.Width;
            //If the ratio gives a too low window height then set the window height to the min height
            if (dRatio < dMinH)
            {
                //Set the window height to the min height
                m_Window.Height = PictureBoxPartition.DefaultMinimumWindowHeight;
                //Calculate the window width to keep the same ratio
                m_Window.Width = PictureBoxPartition.DefaultMinimumWindowHeight / dRatio;
                //Set the left coordinate of the window, placing 0 to the middle
                m_Window.X = -m_Window.Width / 2;
                //Set the top coordinate of the window, placing 0 at 1/5 of the height
                m_Window.Y = m_Window.Height * 0.2f;
            }
            else
            {
                //If the ratio is big enough then the width is set to the default value
                m_Window.Width = PictureBoxPartition.DefaultMinimumWindowWidth;
                //Calculate the height to keep the same ratio
                m_Window.Height = PictureBoxPartition.DefaultMinimumWindowWidth * dRatio;
                //Set the left coordinate of the window, placing 0 at the middle
                m_Window.X = -PictureBoxPartition.DefaultMinimumWindowWidth / 2;
                //Set the top coordinate of the window, placing 0 at 1/5 of the height
                m_Window.Y = m_Window.Height * 0.2f;
            }
        }
        /// <summary>
        /// Given a point in window coordinates (such as in mouse event), return a point in world coordinates. 
        /// </summary>
        public PointF ToWorld(PointF fScreen)
        {
            PointF fWorld = new PointF();
            // Window.Y is the top edge in world units, with Y pointing up, so the bottom edge is Y
            // minus Height. This is the opposite of RectangleF's own Bottom.
            float BOT = m_Window.Y - m_Window.Height; //Lowest y-coord
            //Translate x-coordinate
            fWorld.X = (fScreen.X - m_ViewPort.X) / m_ViewPort.Width * m_Window.Width + m_Window.X;
            //Translate y-coordinate
            fWorld.Y = (fScreen.Y - m_ViewPort.Bottom) / (m_ViewPort.Y - m_ViewPort.Bottom) * (m_Window.Y - BOT) + BOT;
            return fWorld;
        }
        /// <summary>
        /// Given a point in world coordinates (such as in stored container), return a point in window coordinates. 
        /// </summary>
        public PointF ToScreen(PointF fWorld)
        {
            PointF fScreen = new PointF();
            float BOT = m_Window.Y - m_Window.Height; //World bottom
            fScreen.X = (fWorld.X - m_Window.X) / m_Window.Width * m_ViewPort.Width + m_ViewPort.X;
            // This is the exact inverse of ToWorld. Any change to one mapping must be mirrored in
            // the other, or picking and painting drift apart.
            fScreen.Y = (fWorld.Y - BOT) / (m_Window.Y - BOT) * (m_ViewPort.Y - m_ViewPort.Bottom) + m_ViewPort.Bottom;
            return fScreen;
        }
        /// <summary>
        /// Returns true iff pPoint lies within the vertical range of the viewport. <para> 
        /// It is assumed that pPoint is taken from the mouse (or other) event, and that 
        /// _the Y axis is downwards_, justifying the calculations.
        /// </summary>
        public bool QueryContainsScreenPoint(PointF pPoint)
        {
            //Return result of test, if Y is in viewport Y-range
            return ((pPoint.Y > m_ViewPort.Y) && (pPoint.Y < m_ViewPort.Bottom));
        }
        /// <summary>
        /// When mouse position changes, the app checks if any profile point is within a distance 
        /// from the mouse position. <para>
        /// If this is the case the point is highlighted with a transient selection and the number 
        /// of the closest point is stored. If not any points matches, the transient 
        /// selection is removed, and the number is negative. 
        /// </summary>
        public void MousePositionChanged(PointF pPF)
        {
            // The full redraw happens on every mouse move, even when the index did not change.
            int i = MousePositionCheck(pPF);
            if (i >= 0)
                m_CurrentTransientSelection = i;
            else
                m_CurrentTransientSelection = -1;
            m_PB.Invalidate();
        }
        /// <summary>
        /// When mouse is clicked the appliaction checks if the click was close to any point in the profile. 
        /// If this is the case, the point clicked is taken to be permanently selected.<para> 
        /// Any other points are promptly deselected, and the number is negative. <para>
        /// The return value can be tested by calling code, and used for deciding on upcoming actions. 
        /// </summary>
        /// <param name="pPF">Mouse position.</param>
        /// <returns></returns>
        public int MousePositionClicked(PointF pPF)
        {
            // A click away from every point clears the permanent selection. It does not keep the
            // old one.
            int i = MousePositionCheck(pPF);
            if (i >= 0)
                m_CurrentPermanentSelection = i;
            else
                m_CurrentPermanentSelection = -1;
            m_PB.Invalidate();
            return this.m_CurrentPermanentSelection;
        }
        /// <summary>
        /// When the mouse is at a location, the application checks to see if any profile 
        /// points are within a given distance to the position. <para>
        /// If this is the case, the closest point within the distance is returned.<para>
        /// The return value can be tested by calling code, and used for deciding on upcoming actions. 
        /// </summary>
        /// <returns>Number of profile point, or -2 or -1 if no point selected.</returns>
        public int MousePositionCheck(PointF pPF)
        {
            //Go through all profile points to call chosen one closest
            int iNewTransient = -1;
            SizeF fDif;
            float fDist;
            float fBestValue = float.MaxValue;
            //If mouse position to far from profile set result to [-2]
            if (!QueryContainsScreenPoint(pPF))
                return -2;
            //Go through all profile points and test their distance to mouse position
            for (int m = 0; m < m_ProfPoints.Count(); m++)
            {
                //Get point I
                PointF I = ToScreen(m_ProfPoints[m]);
                //Find length of distance vector
                fDif = new SizeF(Math.Abs(pPF.X - I.X), Math.Abs(pPF.Y - I.Y));
                // The distance is measured in pixels, not meters, so the pick radius stays at
                // DistTreshold pixels at every zoom level.
                fDist = (float)Math.Sqrt(fDif.Width * fDif.Width + fDif.Height * fDif.Height);
                //If distance to mouse position is smaller than current best, store best value, and result of function
                if (fDist < fBestValue)
                {
                    fBestValue = fDist;
                    iNewTransient = m;
                }
            }
            //If best distance is below tresholf then return result of function. Else return [-1]
            if (fBestValue <= DistTreshold)
                return iNewTransient;
            else
                return -1;
        }
        /// <summary>
        /// Make a zooming with pMousePos as the zooming center. iAmount indicates how many notches, 
        /// and if it is negative, it means zooming out, if itis positive, it means zooming in. 
        /// The picture box is invalidated at the end. 
        /// </summary>
        /// <param name="pMousePos">Location at mouse event.</param>
        /// <param name="iAmount">Amount of notches, and the polarity decides if zooming in or out.</param>
        public void Zooming(PointF pMousePos, int iAmount)
        {
            //If iAMount i larger than 0, zoom in, else zoom out.
            const float x = 1.1f;
            float f;
            PointF w = ToWorld(pMousePos);
            RectangleF wnew = m_Window;
            // Only the sign of iAmount is used. Each call zooms by one 1.1 step, whatever the
            // notch count. Zero counts as zooming in.
            if (iAmount < 0)
                f = x;
            else
                f = 1f / x;
            // The window is scaled about the world point under the mouse, so that point stays
            // fixed on screen. Example: window X = -10, mouse at world X = 0, zoom in: the new X
            // is 0 + (-10 - 0) / 1.1 ≈ -9.09.
            wnew.X = w.X + (m_Window.X - w.X) * f;
            wnew.Width = m_Window.Width * f;
            wnew.Y = w.Y + (m_Window.Y - w.Y) * f;
            wnew.Height = m_Window.Height * f;
            m_Window = wnew;
            m_PB.Invalidate();
        }
        /// <summary>
        /// Called from PaintEvent of the picture box. The method decides what to paint and how. 
        /// The second argument is true if this partition is the selected one, and the method 
        /// decides what to paint for the selected profile. 
        /// </summary>
        public void DoPaint(Graphics gGraph, bool bSelected)
        {
            //Paint grid blue
            PaintGrid(gGraph);
            //Paint the profile with annotation, and permanent and transient selections
            PaintLine(gGraph);
            //Paint a figure showing the bottom part vertical
            if (bSelected)
                PaintArrow(gGraph);
            // double.MinValue is the marker for "no chainage". It is set by the constructor and by
            // Clear.
            if (m_Chainage != double.MinValue)
                PaintChainage(gGraph);
        }


        #region Private methods
        //=============
        //==Sections of the painting
        //=============
        /// <summary>
        /// Paints a grid with lines one world unit apart. 
        /// </summary>
        private void PaintGrid(Graphics gGraph)
        {
            //Set appropiate step length of lines by checking what a mandatory step length is in pixels
            PointF w1 = new PointF(0f, DefaultMinimumWindowWidth);
            PointF w2 = new PointF(0f, 0f);
            //Find difference between the two worlds points
            float fdx = ToWorld(w1).Y - ToWorld(w2).Y;
            //Set up pen used to paint grid lines
            Pen p = new Pen(GridColor);
            //Set up loop parameters
            float mxw, mxh, mw, mh, x;
            // Each grid bound is truncated toward zero, so lines fall on whole meters. The loops
            // below step by one meter, which is DefaultGridDist.
            mxw = (float)Math.Truncate(m_Window.Y + fdx); //Top line
            mxh = (float)Math.Truncate(m_Window.Y - m_Window.Height);
            mw = (float)Math.Truncate(m_Window.Right);
            mh = (float)Math.Truncate(m_Window.X);
            //Verticals
            for (x = mh; x < mw; x++)
            {
                PointF i1 = ToScreen(new PointF(x, mxw));
                PointF i2 = ToScreen(new PointF(x, mxh));
                gGraph.DrawLine(p, i1, i2);
            }
            //Horizontals
            for (x = mxw; x >= mxh; x--)
            {
                PointF i1 = ToScreen(new PointF(mw, x));
                PointF i2 = ToScreen(new PointF(mh, x));
                gGraph.DrawLine(p, i1, i2);
            }
            //Circle
            PointF w0 = ToScreen(new PointF(0f, 0f));
            // This small circle marks the world origin.
            gGraph.DrawArc(p, w0.X - 4, w0.Y - 4, 8, 8, 0f, 360f);
            //Rectangle
            PointF tl = ToScreen(m_Window.Location);
            PointF br = ToScreen(m_Window.Location + m_Window.Size);
            // Height is tl.Y - br.Y because the world Y axis is flipped on screen.
            Rectangle r = new Rectangle((int)tl.X, (int)tl.Y, (int)(br.X - tl.X), (int)(tl.Y - br.Y));
            gGraph.DrawRectangle(PictureBoxPartition.DefaultPointPen, r);
        }

        /// <summary>
        /// Paints the line. Note points and possible annotation. 
        /// </summary>
        private void PaintLine(Graphics gGraph)
        {
            int i;
            float fPositiveYDistance = 1;

            // DrawLines needs at least two points, so zero or one point draws nothing, not even
            // annotation.
            if (m_ProfPoints.Count < 2)
                return;

            PointF[] fScreenPoints = new PointF[m_ProfPoints.Count];
            //Transform points
            for (i = 0; i < m_ProfPoints.Count; i++)
                fScreenPoints[i] = ToScreen(m_ProfPoints[i]);

            //Paint connection line
            gGraph.SetClip(this.m_ViewPort);

            gGraph.DrawLines(PictureBoxPartition.DefaultPointPen, fScreenPoints);

            //Decorate profile points
            for (i = 0; i < m_ProfPoints.Count; i++)
            {
                //Start by painting annotation
                string strAnnotation = (i + 1).ToString();
                SizeF s = gGraph.MeasureString(strAnnotation, PictureBoxPartition.AnnotationFont);
                // When consecutive labels would overlap, each one is shifted one more label-height
                // upward. Otherwise the label goes below its point, since -1 times a negative
                // screen offset puts it under the point.
                if (i >= 1 && Math.Abs(fScreenPoints[i].X - fScreenPoints[i - 1].X) < (s.Width * 0.7) && Math.Abs(fScreenPoints[i].Y - fScreenPoints[i - 1].Y) < (s.Height * 0.7))
                    fPositiveYDistance--;
                else
                    fPositiveYDistance = -1;
                //Decide pen
                Pen p;
                // The transient selection wins over the permanent one for the pen colour. The
                // permanent point is overdrawn larger after the loop.
                if (i == m_CurrentTransientSelection)
                    p = PictureBoxPartition.TransientPointPen;
                else if (i == m_CurrentPermanentSelection)
                    p = PictureBoxPartition.PermanentPointPen;
                else
                    p = PictureBoxPartition.DefaultPointPen;

                //Set position by subtracting half the 'width' (X value) of the decoration, and adding the 'height' (Y value).
                //If 2 points are very close (X and Y value difference between 2 points is less than 70% of the width and height of the decoration)
                //, then set the displayed decoration to be above the 2 points, instead of below the interpolation line. 
                PointF fPos = new PointF((fScreenPoints[i].X - s.Width / 2), (fScreenPoints[i].Y + s.Height * 1.1f * fPositiveYDistance));
                //Paint annotation
                gGraph.DrawString((i + 1).ToString(), PictureBoxPartition.AnnotationFont, PictureBoxPartition.AnnotationBrush, fPos);
                //Paint profile point - 2 pixels spaces in X and Y axis from point in middle
                gGraph.DrawRectangle(p, fScreenPoints[i].X - 1, fScreenPoints[i].Y - 1, 2, 2);
            }

            //Paint permanent selection one more time
            if (m_CurrentPermanentSelection >= 0 && m_CurrentPermanentSelection < m_ProfPoints.Count)
            {
                //Paint profile point - 4 pixels spaces in X and Y axis from point in middle
                gGraph.DrawRectangle(PictureBoxPartition.PermanentPointPen, fScreenPoints[m_CurrentPermanentSelection].X - 2, fScreenPoints[m_CurrentPermanentSelection].Y - 2, 4, 4);
            }

            //Clear clip
            gGraph.ResetClip();
        }

        /// <summary>
        /// Paint symbol that it is the last one that is pointed to by the bottom window. 
        /// </summary>
        private void PaintArrow(Graphics gGraph)
        {
            // X = 0 places the arrow at the left edge of the viewport, vertically centred in the
            // band.
            PointF fScreen = new PointF(0f, (m_ViewPort.Y + m_ViewPort.Bottom) / 2);
            List<PointF> fArrow = new List<PointF>();
            fArrow.Add(new PointF(fScreen.X, fScreen.Y + 8)); //Y axis is downwards
            fArrow.Add(new PointF(fScreen.X, fScreen.Y - 8));
            fArrow.Add(new PointF(fScreen.X + 8, fScreen.Y));
            fArrow.Add(new PointF(fScreen.X, fScreen.Y + 8));
            gGraph.DrawLines(Pens.Black, fArrow.ToArray());
        }

        /// <summary>
        /// Called from DoPaint if the chainage is not Double.MinValue. 
        /// </summary>
        private void PaintChainage(Graphics gGraph)
        {
            // The chainage is printed with three decimals in the top right corner.
            String strAnnotation = "Chainage " + m_Chainage.ToString("0.000");
            SizeF s = gGraph.MeasureString(strAnnotation, PictureBoxPartition.AnnotationFont);
            PointF fPos = new PointF(m_ViewPort.Right - s.Width, m_ViewPort.Y + 2);
            gGraph.DrawString(strAnnotation, PictureBoxPartition.AnnotationFont, PictureBoxPartition.AnnotationBrush, fPos);
        }

        #endregion

    }
}

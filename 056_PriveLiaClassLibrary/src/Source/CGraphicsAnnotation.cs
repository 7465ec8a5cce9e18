/*
 * Draws dimension annotations on a GDI+ surface: a measurement line with a short tick at each end
 * and a text label. GetHeightAnnotationLine builds a seven-point shape around the origin, and the
 * two Draw methods place it with CGeometricOperations before drawing three lines and the label.
 * The width annotation reuses the height shape and turns it 90 degrees rather than building its
 * own points.
 */
using System;
using System.Drawing;

namespace PriveLiaClassLibrary.Source
{
    /// <summary>
    /// Summary description for GraphicsAnnotation.
    /// </summary>
    public class CGraphicsAnnotation
    {
        public CGraphicsAnnotation()
        {
        }


        /// <summary>
        /// Gets the height annotation line.
        /// </summary>
        public static PointF[] GetHeightAnnotationLine(bool bTextOnLeftSide, float fWidth, float fHeight)
        {
            // A zero height gives no shape, and both Draw methods then return without drawing
            // anything.
            if (fHeight == 0f)
            {
                return null;
            }
            // Pairs 0-1 form the main line, 2-3 the tick at its base and 4-5 the tick at its far
            // end; point 6 is where the label goes.
            PointF[] points = new PointF[7];
            points[0] = new PointF(0f, 0f);
            // Negative Y points upward on screen, so the line rises from the origin. For example,
            // width 3 and height 90 give ticks 6 units wide at y 0 and y -90.
            points[1] = new PointF(0f, -fHeight);
            points[2] = new PointF(-fWidth, 0f);
            points[3] = new PointF(fWidth, 0f);
            points[4] = new PointF(-fWidth, -fHeight);
            points[5] = new PointF(fWidth, -fHeight);

            // The label anchor sits two thirds of the way along the line; with height 90 that is y
            // -60. Its X is -1 on one side and -13 on the other.
            if (!bTextOnLeftSide)
            {
                points[6] = new PointF(-1f, -(2f * fHeight / 3));
            }
            else
            {
                points[6] = new PointF(-13f, -(2f * fHeight / 3));
            }

            return points;
        }

        /// <summary>
        /// Draw the annotation linel
        /// </summary>
        public static void DrawHeightAnnotationLine(string sNotationHeight, float nPixelHeight, float xLineStart,
                                                        float yLineStart, bool bAnnotationTextOnLeftSide, Pen pen,
                                                        Brush brush, Graphics g, float fXadjustment)
        {
            // A tick half-width of 3 gives ticks 6 pixels wide.
            PointF[] points = GetHeightAnnotationLine(bAnnotationTextOnLeftSide, 3f, nPixelHeight);
            if (points == null || points.Length != 7 || g == null)
            {
                return;
            }

            // A label of exactly "0" means there is no size to show, so nothing is drawn.
            if (sNotationHeight.CompareTo("0") == 0)
            {
                return;
            }

            float fNewXLineStart = xLineStart + fXadjustment;

            // The shape was built around the origin and is placed here at the adjusted start
            // point.
            CGeometricOperations.MovePoint(points, fNewXLineStart, yLineStart);
            g.DrawLine(pen, points[0], points[1]);
            g.DrawLine(pen, points[2], points[3]);
            g.DrawLine(pen, points[4], points[5]);
            StringFormat stringFormat = new StringFormat();
            // The label is drawn vertically so that it runs beside the vertical line.
            stringFormat.FormatFlags = StringFormatFlags.DirectionVertical;
            g.DrawString(sNotationHeight, new Font("Arial", 8f), brush, points[6], stringFormat);
        }

        public static void DrawWidthAnnotationLine(string sNotationWidth, float nPixelWidth, float xLineStart,
                                                    float yLineStart, bool bLineLeftToRight, Pen pen, Brush brush,
                                                    Graphics g, float fYadjustment)
        {

            if (sNotationWidth.CompareTo("0") == 0)
            {
                return;
            }

            // The height shape is built with its label on the left and then rotated, so one point
            // set serves both orientations.
            PointF[] points = GetHeightAnnotationLine(true, 3f, nPixelWidth);
            if (points == null || points.Length != 7 || g == null)
            {
                return;
            }

            //there by have done a 90 degree rotation
            CGeometricOperations.Rotate(ref points, 90f);

            // After the rotation, the label's X becomes its offset back from the end of the main
            // line at points[1].
            points[6].X = points[1].X - points[6].X;

            // When the line runs the other way, the shape is first shifted left by its full length
            // so that it ends at the start X instead of starting there.
            if (!bLineLeftToRight)
            {
                CGeometricOperations.MovePoint(points, -nPixelWidth, 0);
            }

            float fNewYLineStart = yLineStart + fYadjustment;
            CGeometricOperations.MovePoint(points, xLineStart, fNewYLineStart);

            g.DrawLine(pen, points[0], points[1]);
            g.DrawLine(pen, points[2], points[3]);
            g.DrawLine(pen, points[4], points[5]);
            g.DrawString(sNotationWidth, new Font("Arial", 8f), brush, points[6]);
        }
    }
}

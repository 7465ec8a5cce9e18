using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace PriveLia.Source
{
  public class Utilities
  {
    /// <summary>
    /// Calculates the relation of a point in relation to a line
    /// </summary>
    /// <param name="P1">First PointD</param>
    /// <param name="P2">Second PointD</param>
    /// <param name="PQ">Question PointD</param>
    /// <param name="dTolerance">Deviation, the answer should have</param>
    /// <param name="dDeviation">respond variable for the deviation from the point to the line</param>
    /// <param name="dAlong">This variable tells where the question poin is projectet onto the 'projectionLinw'</param>
    /// <param name="bLeft">True, when the question point is left relating to the line</param>
    public static int PointOnLine(PointD P1, PointD P2, PointD PQ, double dTolerance, out double dDeviation, out double dAlong, out bool bLeft)
    {
      // The return is 1 only when PQ lies within dTolerance of the segment and projects between P1
      // (0) and P2 (1), otherwise 0.
      int iReturn = 0;
      Vector2D P1Vector = new Vector2D(P1);
      Vector2D P2Vector = new Vector2D(P2);
      Vector2D PQVector = new Vector2D(PQ);
      // dAlong is a fraction of the P1 to P2 length and is negative when PQ projects behind P1. If
      // P1 equals P2 the segment length is 0 and the division inside gives NaN or infinity.
      iReturn = Vector2D.PointLineRelation(P1Vector, P2Vector, PQVector, dTolerance, out dDeviation, out dAlong, out bLeft);
      return iReturn;
    }



    public static Point PointFToPoint(PointF pF)
    {
      // The casts truncate toward zero rather than round, so 1.7 becomes 1.
      Point pReturn = new Point((int)pF.X, (int)pF.Y);
      return pReturn;
    }
    public static PointD PointFToPointD(PointF pF)
    {
      PointD pDReturn = new PointD(pF.X, pF.Y);
      return pDReturn;
    }
    public static string GetResourceString(string sResourceStringName)
		{
		 // Returns null when no resource has this name, and the cast throws if the resource is not
		 // a string.
		 string sRetString = (string)PriveLia.Properties.Resources.ResourceManager.GetObject(sResourceStringName);
		 return sRetString;
    }

	  /// <summary>
    /// Using the TryParse from a string to a double will error, if the CultureInfo is set to use ',' as decimalsplitter.
	  /// This function accepts either ',' or '.' as the decimalsplitter. To convert it tries twice, first with '.' then with ','
	  /// </summary>
		public static bool TryDParse(string sToParse, out double dResult)
		{
			// Both forms are built first. "1,5" becomes "1.5" and "1,5", so whichever separator
			// the current culture uses is tried. A null sToParse throws here.
			string resultString = sToParse.Replace(',', '.');
			string resultString2 = sToParse.Replace('.', ',');
			// Under a culture whose group separator is '.', the first attempt can read "1,5" as
			// "1.5" and succeed with 15, so the ',' form is never tried.
			if (Double.TryParse(resultString, out dResult)) return true;
			else if (Double.TryParse(resultString2, out dResult)) return true;
			else return false;
		}

	  public static string ToDString(double dNumber)
	  {
		  // Makes the text '.'-separated for cultures whose decimal separator is ','. Output from
		  // other cultures is otherwise unchanged.
		  return dNumber.ToString().Replace(',', '.');
	  }
  }
}

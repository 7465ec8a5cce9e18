using System.Collections.Generic;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core.UI
{

  /// <summary>
  /// Long-section settings for a base line. Unlike the cross-section setters, these setters notify
  /// on every assignment, even when the value is unchanged.
  /// </summary>
  public class LongSectionBaseLine : BaseLineObjectItem
  {
    public LongSectionBaseLine (QuadriModel model): base (model)
    {
    }

    public LongSectionBaseLine ()
    {
    }

    /// <summary>
    /// Keeps its own counter apart from CrossSectionBaseLine, so ids from the two classes can be
    /// equal.
    /// </summary>
    public static int GetID ()
    {
      return ++m_lastId;
    }

    public override BoundingBox3D BoundingBox
    {
      get
      {
        return null;
      }
    }

    public double SectionsDepthLeft
    {
      set
      {
        // No equality check, so each assignment raises a change notice.
        this.m_sectionsDepthLeft = value;
        this.NotifyChange ();
      }
      get
      {
        return this.m_sectionsDepthLeft;
      }
    }

    public double SectionsDepthRight
    {
      set
      {
        this.m_sectionsDepthRight = value;
        this.NotifyChange ();
      }
      get
      {
        return this.m_sectionsDepthRight;
      }
    }

    /// <summary>
    /// A long section shows no view arrows on its base line.
    /// </summary>
    public override List<LineString2D> GetArrowLines ()
    {
      return new List<LineString2D> ();
    }

    /// <summary>
    /// The strip the long section sees: the base line offset by the left and right depths, closed.
    /// </summary>
    public override Polygon2D GetProjectionArea ()
    {
      var left = new List<Point2D> ();
      var right = new List<Point2D> ();
      LineString2D line = this.SketchedBaseLine;
      for (int i = 0; line != null && i < line.Count; i++)
      {
        Point2D from = line[System.Math.Max (0, i - 1)], to = line[System.Math.Min (line.Count - 1, i + 1)];
        double length = System.Math.Sqrt ((to.X - from.X) * (to.X - from.X) + (to.Y - from.Y) * (to.Y - from.Y));
        if (length == 0)
          continue;
        double nx = -(to.Y - from.Y) / length, ny = (to.X - from.X) / length;
        left.Add (new Point2D (line[i].X + nx * this.m_sectionsDepthLeft, line[i].Y + ny * this.m_sectionsDepthLeft));
        right.Insert (0, new Point2D (line[i].X - nx * this.m_sectionsDepthRight, line[i].Y - ny * this.m_sectionsDepthRight));
      }
      left.AddRange (right);
      if (left.Count > 0)
        left.Add (left[0]);
      return new Polygon2D (left);
    }

    /// <summary>
    /// A base line is a temporary object of the section views: only their temporary model query holds it.
    /// </summary>
    public override bool IsInsideQuery (IQuery query)
    {
      return query is TemporaryModelQuery;
    }

    private static int m_lastId;
    private double m_sectionsDepthLeft;
    private double m_sectionsDepthRight;
    private static log4net.ILog m_Log = log4net.LogManager.GetLogger (typeof (LongSectionBaseLine));
  }
}

using Cyvovo.Core.Exceptions;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core.UI
{
  using Cyvovo.Novapoint.Core.QuadriModel;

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

    private static int m_lastId;
    private double m_sectionsDepthLeft;
    private double m_sectionsDepthRight;
    private static log4net.ILog m_Log = log4net.LogManager.GetLogger (typeof (LongSectionBaseLine));
  }
}

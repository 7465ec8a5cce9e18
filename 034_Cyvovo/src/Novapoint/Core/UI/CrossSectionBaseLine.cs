/*
 * Holds the settings of a cross-section base line: section spacing, left and right widths, forward
 * and backward depths, and which section and diagram are current. Each setter stores the new value
 * and calls NotifyChange only when it differs from the stored one.
 */
using System.Collections.Generic;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.UI
{
  using Cyvovo.Novapoint.Core.QuadriModel;

  public class CrossSectionBaseLine : BaseLineObjectItem
  {
    public CrossSectionBaseLine (QuadriModel model): base (model)
    {
    }

    public CrossSectionBaseLine ()
    {
    }

    /// <summary>
    /// Hands out ids from a static counter shared by all instances; the pre-increment makes the
    /// first call return 1 and the next call return 2.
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

    /// <summary>
    /// The comparison is exact on doubles. Assigning the same value again does nothing, while any
    /// different value, however close, is stored and triggers NotifyChange; for example, setting
    /// 10.0 twice notifies once.
    /// </summary>
    public double SectionsInterval
    {
      set
      {
        if (this.m_sectionsInterval != value)
        {
          this.m_sectionsInterval = value;
          this.NotifyChange ();
        }
      }
      get
      {
        return this.m_sectionsInterval;
      }
    }

    public double SectionsWidthLeft
    {
      set
      {
        if (this.m_sectionsWidthLeft != value)
        {
          this.m_sectionsWidthLeft = value;
          this.NotifyChange ();
        }
      }
      get
      {
        return this.m_sectionsWidthLeft;
      }
    }

    public double SectionsWidthRight
    {
      set
      {
        if (this.m_sectionsWidthRight != value)
        {
          this.m_sectionsWidthRight = value;
          this.NotifyChange ();
        }
      }
      get
      {
        return this.m_sectionsWidthRight;
      }
    }

    public double SectionsDepthForward
    {
      set
      {
        if (this.m_sectionsDepthForward != value)
        {
          this.m_sectionsDepthForward = value;
          this.NotifyChange ();
        }
      }
      get
      {
        return this.m_sectionsDepthForward;
      }
    }

    public double SectionsDepthBackward
    {
      set
      {
        if (this.m_sectionsDepthBackward != value)
        {
          this.m_sectionsDepthBackward = value;
          this.NotifyChange ();
        }
      }
      get
      {
        return this.m_sectionsDepthBackward;
      }
    }

    /// <summary>
    /// Index of the current section; the same store-and-notify-on-change rule applies here as for
    /// the double settings.
    /// </summary>
    public int CurrentSection
    {
      set
      {
        if (this.m_currentSection != value)
        {
          this.m_currentSection = value;
          this.NotifyChange ();
        }
      }
      get
      {
        return this.m_currentSection;
      }
    }

    public int CurrentDiagram
    {
      set
      {
        if (this.m_currentDiagram != value)
        {
          this.m_currentDiagram = value;
          this.NotifyChange ();
        }
      }
      get
      {
        return this.m_currentDiagram;
      }
    }

    /// <summary>
    /// Static, so one counter serves every CrossSectionBaseLine, and GetID is its only writer here.
    /// </summary>
    private static int m_lastId;
    private double m_sectionsInterval;
    private double m_sectionsWidthLeft;
    private double m_sectionsWidthRight;
    private double m_sectionsDepthForward;
    private double m_sectionsDepthBackward;
    private int m_currentSection;
    private int m_currentDiagram;
    private readonly List<int> m_allCurrentSections = new List<int>();
    /// <summary>
    /// One logger shared by all instances.
    /// </summary>
    private static log4net.ILog m_log = log4net.LogManager.GetLogger (typeof (CrossSectionBaseLine));
  }
}

/*
 * A point-removal machine built on the shared editing machine. It records which link, link part
 * and vertex index are to be removed; its states set these values and CommitCommandState turns
 * them into a command. Three constructors cover a plain start, a start with a coordinate to search
 * near, and a start with a known part number and index. Each sets those fields and then runs init
 * to load the state graph. removePoint checks that the vertex may be edited, removes it from the
 * primary editing lines and redraws them.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Core;
using Cyvovo.Core.Properties;
using Cyvovo.Core.Model;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.Modeler;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.Network.OsgEditingBaseFSM;
using Cyvovo.Novapoint.Core.Network.RemovePointCommandFSM;
 
namespace Cyvovo.Novapoint.Core.Network.RemovePointCommandFSM
{
  public class FSM : OsgEditingBaseFSM.FSM
  {
    private QuadriRefLink m_RefLink = null;
    private ValueType m_PickedPoint = null;
    private int m_RefLinkPartNumber;
    private int m_PointIndex;

    private Stack<Point3D> m_UndonePoints;
    private LineString3D m_Points;

    public FSM(IModel model, IObjectItem editItem, ValueType modifyDate)
      : base(model, editItem, modifyDate)
    {
      // If anything throws before theErrorFlag is cleared, the finally block disposes the machine
      // before the exception leaves the constructor.
      bool theErrorFlag = true;
      try {
        RefLink = editItem as QuadriRefLink;
        ActiveMouseCoord = null;
        // A value of -1 in PointIndex and RefLinkPartNumber marks them as unset; StartState tests
        // for this.
        PointIndex = -1;
        RefLinkPartNumber = -1;
        init();
        theErrorFlag = false;
      }
      finally {
        if(theErrorFlag)
          Dispose(true);
      }
    }

    // used by quadri
    public FSM(IModel model, IObjectItem editItem, ValueType modifyDate, ValueType removePoint)
      : base(model, editItem, modifyDate)
    {
      bool theErrorFlag = true;
      try {
        RefLink = editItem as QuadriRefLink;
        // Seeds the coordinate so that StartState searches near it without waiting for a pick.
        ActiveMouseCoord = removePoint;
        PointIndex = -1;
        RefLinkPartNumber = -1;
        init();
        theErrorFlag = false;
      }
      finally {
        if(theErrorFlag)
          Dispose(true);
      }
    }

    // used by quadri
    public FSM(IModel model, IObjectItem editItem, ValueType modifyDate, int refLinkPartNumber, int pointIndex)
      : base(model, editItem, modifyDate)
    {
      bool theErrorFlag = true;
      try {
        RefLink = editItem as QuadriRefLink;
        ActiveMouseCoord = null;
        // With both values given, StartState removes this vertex directly, without any search.
        PointIndex = pointIndex;
        RefLinkPartNumber = refLinkPartNumber;
        init();
        theErrorFlag = false;
      }
      finally {
        if(theErrorFlag)
          Dispose(true);
      }

    }

    public override void OnPropertyChanged(string propName, Object propValue)
    {
      // Only "gvFile" is handled; the state graph is reloaded from the path given in its value.
      if(propName == "gvFile")
      {
        LoadFromGv(propValue as string);
      }
    }

    public override void clearEditing()
    {
      // RefLinkPartNumber and PickedPoint keep their values.
      m_RefLink = null;
      m_PointIndex = -1;
    }

    //////////////////////////////////////////////////////////
    //
    //  Properties
    //
    //

    public QuadriRefLink RefLink {
      get { return m_RefLink; }
      set { m_RefLink = value; }
    }

    public ValueType PickedPoint {
      get { return m_PickedPoint; }
      set { m_PickedPoint = value; }
    }

    public int RefLinkPartNumber {
      get { return m_RefLinkPartNumber; }
      set { m_RefLinkPartNumber = value; }
    }

    public int PointIndex {
      get { return m_PointIndex; }
      set { m_PointIndex = value; }
    }

    public Stack<Point3D> UndonePoints {
      get { return m_UndonePoints; }
    }

    public LineString3D Points {
      get { return m_Points; }
    }

    //////////////////////////////////////////////////////////
    //
    //  Functions used by the SFM
    //
    //

    public bool removePoint(int refLinkPartNumber, uint removePointIndex)
    {
      // PointIndex is written before any check, so it holds the requested index even when removal
      // fails.
      PointIndex = (int)removePointIndex;
      bool theSuccessFlag = false;
      LineInfo theLine = PrimaryPolylines.GetLineByNumber(refLinkPartNumber);
      if (null != theLine) {
        Point3D theNextPoint = theLine[(int)removePointIndex].Point;
        // Removal and redraw happen only when Helper.IsAbleToEdit accepts the vertex for this
        // link. Otherwise the lines stay as they are and false is returned.
        if (Helper.IsAbleToEdit((QuadriRefLink)RefLink, theNextPoint)) {
          theSuccessFlag = removePointFromPrimaryEditingLines(refLinkPartNumber, (int)removePointIndex);
          renderPrimaryEditingLines();
        }
      }
      return theSuccessFlag;
    }

    public bool removePoint(ValueType point, double searchDistance)
    {
      // find nearest point index
      int foundLinePartNumber = -1;
      int foundRefLinkPartNumber = -1;
      int foundPointIndex = -1;
      // Finds the vertex nearest to point within searchDistance. Only the ref link part number and
      // the index are used afterwards; the line part number is not.
      bool findSuccessFlag = PrimaryPolylines.FindNearestPointIndex(point, searchDistance, ref foundLinePartNumber, ref foundRefLinkPartNumber, ref foundPointIndex);
      if (!findSuccessFlag) return false;
      return removePoint(foundRefLinkPartNumber, (uint)foundPointIndex);
    }

    ////////////////////////////////////////////////
    //
    // Functions called by the constructors
    //
    
    protected void init()
    {
      // ensureCanActive runs before the graph is loaded from the fixed path under the application
      // folder.
      ensureCanActive();

      EnvironmentBase theEnvironment = ApplicationBase.Instance.Environment;
      string theFsmPath = EnvironmentBase.AppPath + "\\Configuration\\FSMs\\RemovePointCommandFSM.gv";
      LoadFromGv(theFsmPath);
    }
  }
}

/*
 * A point-insertion machine built on the shared editing machine. It holds the target link, the
 * picked coordinate and the index where the point goes; its states fill these in and read them.
 * The constructors run init, which loads the state graph from a .gv file. One constructor also
 * seeds the mouse coordinate so that StartState can insert at once. insertPoint places the new
 * vertex in the primary editing lines, redraws them and marks the point; CommitCommandState later
 * turns RefLink and PickedPoint into a command.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Core;
using Cyvovo.Core.Model;
using Cyvovo.Core.Properties;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.Modeler;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.Network.OsgEditingBaseFSM;
using Cyvovo.Novapoint.Core.Network.InsertPointCommandFSM;

namespace Cyvovo.Novapoint.Core.Network.InsertPointCommandFSM
{
  public class FSM : OsgEditingBaseFSM.FSM
  {
    private QuadriRefLink m_RefLink = null;
    private ValueType m_PickedPoint = null;
    private int m_PointIndex;

    private Stack<Point3D> m_UndonePoints;
    private LineString3D m_Points;

    public FSM(IModel model, IObjectItem editItem, ValueType modifyDate)
      : base(model, editItem, modifyDate)
    {
      // If init throws, the finally block disposes the half-built machine before the exception
      // propagates. theErrorFlag is cleared only after init returns.
      bool theErrorFlag = true;
      try 
      {
        init();
        theErrorFlag = false;
      } 
      finally
      {
        // must be:
        // - disposed on error
        if(theErrorFlag)
          Dispose(true);
      }
    }

    // used by quadri
    public FSM(IModel model, IObjectItem editItem, ValueType modifyDate, ValueType insertPoint)
      : base(model, editItem, modifyDate)
    {
      bool theErrorFlag = true;
      try 
      {
        // The coordinate is set before init so that StartState finds it and inserts there without
        // waiting for a pick.
        ActiveMouseCoord = insertPoint;
        init();
        theErrorFlag = false;
      } 
      finally
      {
        // must be:
        // - disposed on error
        if(theErrorFlag)
          Dispose(true);
      }
    }

    public override void OnPropertyChanged(string propName, Object propValue)
    {
      // Only "gvFile" is handled here: its value is taken as a path and the state graph is
      // reloaded from it. Other property names are ignored.
      if(propName == "gvFile")
      {
       LoadFromGv(propValue as string);
      }
    }

    public override void clearEditing()
    {
      // PickedPoint keeps its value; only the link and the index are reset.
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
      get { return m_PickedPoint;  }
      set { m_PickedPoint = value; }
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

    public bool insertPoint(ValueType point, double distance)
    {
      // FindLine fills these three values. thePointIndex is then used as the insert position, so
      // the new point goes between vertices index-1 and index of the line found.
      int theLinePartNumber = -1;      
      int theLinePartNumberFound = -1;
      int thePointIndex = -1;

      thePointIndex = -1;
      theLinePartNumberFound = -1;
      PrimaryPolylines.FindLine(point, ref theLinePartNumber, ref theLinePartNumberFound, ref thePointIndex );
      int theFirstActiveLineIndex = PrimaryPolylines.GetFirstActiveLineIndex();
      int theFirstActiveNumber = PrimaryPolylines[theFirstActiveLineIndex].Index;
      int theLastActiveLineIndex = PrimaryPolylines.GetLastActiveLineIndex();
      uint theLastActiveNumber = (uint)PrimaryPolylines[theLastActiveLineIndex].Index;
      int theLastActiveLineCount = PrimaryPolylines[theLastActiveLineIndex].Count;


      // When the pick is on the first segment of the first active line and lies outside the box of
      // vertices 0 and 1, the index drops to 0 and the point goes before the start.
      if(theFirstActiveNumber == theLinePartNumber && thePointIndex == 1) {
        Point3D startPoint = (Point3D)PrimaryPolylines[theFirstActiveLineIndex][0].Point;
        Point3D endPoint = (Point3D)PrimaryPolylines[theFirstActiveLineIndex][thePointIndex].Point;
        if(!Helper.IsPointInsideBoundingBox(startPoint, endPoint, (Point3D)point)) 
          thePointIndex--;
      } 
      else if((int)theLastActiveNumber == theLinePartNumber && thePointIndex == theLastActiveLineCount-1) {
        // When the pick is at the last vertex of the last active line and lies outside the box of
        // its final segment, the index becomes Count and the point is appended. For example, a
        // 4-vertex line turns index 3 into 4.
        Point3D startPoint = (Point3D)PrimaryPolylines[theLastActiveLineIndex][(thePointIndex-1)].Point;
        Point3D endPoint = (Point3D)PrimaryPolylines[theLastActiveLineIndex][thePointIndex].Point;
        if(!Helper.IsPointInsideBoundingBox(startPoint, endPoint, (Point3D)point)) 
          thePointIndex = theLastActiveLineCount;
      } 
      else if(theFirstActiveLineIndex == theLastActiveLineIndex && theFirstActiveLineIndex == 0 
        && theLastActiveLineCount == 2) {
        // For a single two-vertex line not caught above, a point inside the box of its two
        // vertices is placed at index 1, between them.
        Point3D startPoint = (Point3D)PrimaryPolylines[0][0].Point;
        Point3D endPoint = (Point3D)PrimaryPolylines[0][1].Point;
        if(Helper.IsPointInsideBoundingBox(startPoint, endPoint, (Point3D)point)) 
          thePointIndex = 1;
      }

      // The index is recorded before inserting so that later states can read where the point went.
      PointIndex = thePointIndex;
      insertPointToPrimaryEditingLines(point, theLinePartNumberFound, thePointIndex);
      renderPrimaryEditingLines();
      System.Drawing.Color theColor = System.Drawing.Color.Red;
      // Marks the inserted point in red at size 2, using the last valid OSG args. The method then
      // returns true.
      DrawingTool.point(LastValidOsgArgs, point, 2, theColor, true);
      return true;    
    }

    ///////////////////////////////////////////////////
    //
    // Functions called by the constructors
    //
    
    protected void init()
    {
      // ensureCanActive runs before any field is reset or the graph is loaded from the fixed path
      // under the application folder.
      ensureCanActive();
      m_RefLink = null;
      m_PointIndex = -1;

      EnvironmentBase theEnvironment = ApplicationBase.Instance.Environment;
      string theFsmPath = EnvironmentBase.AppPath + "\\Configuration\\FSMs\\InsertPointCommandFSM.gv";
      LoadFromGv(theFsmPath);
    }
  }
}

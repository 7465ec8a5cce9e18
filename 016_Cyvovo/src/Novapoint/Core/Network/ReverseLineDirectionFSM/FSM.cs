/*
 * State machine for the reverse-line-direction tool, built on the shared OSG editing machine. It
 * holds the picked reference link or link part, the picked point and the indexes that the states
 * fill in and the commit state reads. Its state graph is loaded from a .gv file under the
 * application's Configuration\FSMs folder. clearEditing puts the same fields back to the values
 * init gives them, drops queued commands and restores the tooltip and context-menu settings.
 * ReversePrimaryEditingLineDirection reverses the point order of every primary polyline in place.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Core.Math;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using OsgWindow = Cyvovo.Novapoint.Core.UI.OSG.OsgWindow;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.Network.ReverseLineDirectionFSM
{
	public class FSM : Cyvovo.Novapoint.Core.Network.OsgEditingBaseFSM.FSM 
	{		
		QuadriRefLinkPart m_RefLinkPart;
        QuadriRefLink m_RefLink;
		ValueType m_PickedPoint;
		int m_RefLinkPartIndex;
		int m_PointIndex;
		Stack<Point3D> m_UndonePoints; 
		Cyvovo.Core.Math.LineString3D m_Points;
		
		public FSM(IModel model,IObjectItem editItem,ValueType modifyDate)
			:base(model, editItem, modifyDate)
		{
			// This constructor starts with no active mouse coordinate; the other one seeds it from
			// its last argument.
			ActiveMouseCoord = null;
			init();
		}

		public FSM(IModel model,IObjectItem editItem,ValueType modifyDate,ValueType ReverseLineDirection)
			:base(model, editItem, modifyDate)
		{
			ActiveMouseCoord = ReverseLineDirection;
			init();
		}
		
		public override void OnPropertyChanged(string propName,object propValue)
		{
			// Setting "gvFile" reloads the state graph from that path, replacing the one loaded by
			// init.
			if (propName == "gvFile")
			{
				LoadFromGv(propValue as string);
			}
		}
		
		public override void clearEditing()
		{
			m_RefLink = null;
			m_RefLinkPart = null;
			// -1 marks that no part index or point index is selected.
			m_RefLinkPartIndex = -1;
			m_PointIndex = -1;
			clearCommands();
			EnableToolTip(false);
			enableSelectObjectContextMenu(true);					
		}
        public QuadriRefLink RefLink
		{
			get{return m_RefLink;}
			set{m_RefLink = value;}
		}
		
		public QuadriRefLinkPart RefLinkPart
		{
			get{return m_RefLinkPart;}
			set{m_RefLinkPart = value;}
		}
		
		public ValueType PickedPoint
		{
			get{return m_PickedPoint;}
			set{m_PickedPoint = value;}
		}
		
		public int RefLinkPartIndex
		{
			get{return m_RefLinkPartIndex;}
			set{m_RefLinkPartIndex = value;}
		}
		
		public int PointIndex
		{
			get{return m_PointIndex;}
			set{m_PointIndex = value;}
		}
		
		public Stack<Point3D> UndonePoints
		{
			get{return m_UndonePoints;}
		}

		public Cyvovo.Core.Math.LineString3D Points
		{
			get{return m_Points;}
		}

		
        public void ReversePrimaryEditingLineDirection(int lineIndex)
        {
            for (int count = 0; count < PrimaryPolylines.Count; count++)
            {
                int nCount = PrimaryPolylines[count].Count;
                // The swap count is half the point count, rounded down. For example, 5 points give
                // floor(2.5001) = 2 swaps (0↔4 and 1↔3, with the middle point left in place), 4
                // points give 2, and 0 or 1 point gives none.
                int nTemp = (int)System.Math.Floor(nCount * 0.5 + 0.0001);
                int j = 0;
                // This check in front of the do-while keeps polylines with fewer than two points
                // from being touched.
                if (j < nTemp)
                {
                    int nUp = nCount - 1;
                    do
                    {
                        // Both end points are copied into new Point3DInfo objects before either
                        // slot is written, so the first value is not lost by the swap.
                        Point3DInfo OldMinPt = new Point3DInfo(PrimaryPolylines[count][j]);
                        Point3DInfo OldMaxPt = new Point3DInfo(PrimaryPolylines[count][nUp]);

                        PrimaryPolylines[count][j] = OldMaxPt;
                        PrimaryPolylines[count][nUp] = OldMinPt;
                        j++;
                        nUp--;
                    }
                    while (j < nTemp);
                }
            }            
        }
       
        
		protected void init()
		{
            ensureCanActive();
            
			m_RefLink = null;
			m_RefLinkPart = null;
			m_RefLinkPartIndex = -1;
			m_PointIndex = -1;
            // The graph path is built from EnvironmentBase.AppPath with backslash separators.
            string fsmFile = EnvironmentBase.AppPath + "\\Configuration\\FSMs\\ReverseLineDirectionFSM.gv";
            LoadFromGv(fsmFile);
		}
	}
}

/*
 * Holds the state shared by the connect-network states: the ref links to connect, the plan
 * crossings found between them, the chosen connecting point and net node, and a part index and a
 * point index, all exposed through properties the states read and write. Both constructors set the
 * active mouse coordinate, either null or the given point, and then run init. init checks that the
 * machine can be activated, resets every field and loads the transition graph from
 * ConnectNetworkFSM.gv under the application path. A property change named "gvFile" reloads the
 * graph from another file, and clearEditing puts the fields back to the same empty values init
 * gives them.
 */
using System.Collections.Generic;
using Cyvovo.Core.Application;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.Network.OsgEditingBaseFSM;
using Cyvovo.Novapoint.Core.UI;
using OSGEditing;

namespace Cyvovo.Novapoint.Core.Network.ConnectNetworkFSM
{
    /// <summary>
    /// Extends the OSG editing base machine; the state classes reach this data by casting their FSM
    /// to this type and doing nothing when the cast fails.
    /// </summary>
    public class FSM : OsgEditingBaseFSM.FSM
    {
        #region Privates

        /// <summary>
        /// The reference links being connected
        /// </summary>
        private List<QuadriRefLink> m_RefLinks;
        /// <summary>
        /// The net node related to connection position;
        /// </summary>
        private QuadriNetNode m_NetNode;
        /// <summary>
        /// The connecting position
        /// </summary>
        private System.ValueType m_ConnectingPoint;
        /// <summary>
        /// Index of the reference link part
        /// </summary>
        private int m_RefLinkPartIndex;
        /// <summary>
        /// Index of the point
        /// </summary>
        private int m_PointIndex;
        /// <summary>
        /// points that is save in NetNode;
        /// </summary>
        private LineString3D m_IntersectedPoints;
        #endregion Privates


        public FSM(IModel model, IObjectItem editItem, System.ValueType modifyDate) : base(model, editItem, modifyDate)
        {
            // The flag stays false if init throws, so the finally block disposes the base before
            // the exception leaves the constructor.
            bool done = false;

            try
            {
                this.ActiveMouseCoord = null;
                init();
                done = true;
            }
            finally
            {
                if (!done)
                {
                    base.Dispose(true);
                }
            }
        }
        /// <summary>
        /// Same as the first constructor, but starts with the mouse coordinate set to connectPoint.
        /// </summary>
        public FSM(IModel model, IObjectItem editItem, System.ValueType modifyDate, System.ValueType connectPoint)
            : base(model, editItem, modifyDate)
        {
            bool done = false;

            try
            {
                this.ActiveMouseCoord = connectPoint;
                init();
                done = true;
            }
            finally
            {
                if (!done)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// The ref link list is emptied in place rather than replaced, since RefLinks has no
        /// setter; the point, node and crossings go back to null and the indices to -1. Pending
        /// commands are dropped, the plan window display is restored, the object-selection context
        /// menu is enabled again and tool tips are turned off.
        /// </summary>
        public override void clearEditing()
        {
            m_RefLinks.Clear();
            m_NetNode = null;
            m_ConnectingPoint = null;
            m_IntersectedPoints = null;
            m_RefLinkPartIndex = -1;
            m_PointIndex = -1;
            this.clearCommands();
            this.restorePlanWindowDisplay();

            this.enableSelectObjectContextMenu(true);
            this.EnableToolTip(false);
        }


        /// <summary>
        /// Only the "gvFile" property is handled; its value is taken as a path, and a non-string
        /// value reaches LoadFromGv as null.
        /// </summary>
        public override void OnPropertyChanged(string propName, object propValue)
        {
            if ("gvFile" == propName)
            {
                this.LoadFromGv(propValue as string);
            }
        }


        #region Properties
        /// <summary>
        /// The reference links being connected
        /// </summary>
        public List<QuadriRefLink> RefLinks
        {
            get { return m_RefLinks; }
        }
        /// <summary>
        /// The net node related to connection position;
        /// </summary>
        public QuadriNetNode NetNode
        {
            get { return m_NetNode; }
            set { m_NetNode = value; }
        }
        /// <summary>
        /// The connecting position
        /// </summary>
        public System.ValueType ConnectingPoint
        {
            // Holds a boxed Point3D, or null while no connecting point has been found; the commit
            // state returns at once while it is null and unboxes it otherwise.
            get { return m_ConnectingPoint; }
            set { m_ConnectingPoint = value; }
        }
        /// <summary>
        /// points that is save in NetNode;
        /// </summary>
        public LineString3D IntersectedPoints
        {
            get { return m_IntersectedPoints; }
            set { m_IntersectedPoints = value; }
        }
        /// <summary>
        /// Index of the reference link part
        /// </summary>
        public int RefLinkPartIndex
        {
            get { return m_RefLinkPartIndex; }
            set { m_RefLinkPartIndex = value; }
        }
        /// <summary>
        /// Index of the point
        /// </summary>
        public int PointIndex
        {
            get { return m_PointIndex; }
            set { m_PointIndex = value; }
        }

        /// <summary>
        /// Fixed at 1.5; no state of the machine changes it.
        /// </summary>
        public double Distance
        {
            get
            {
                return 1.5;
            }
        }
        #endregion Properties


        #region Protected Functions And Data

        /// <summary>
        /// ensureCanActive runs before any field is set, and the graph is loaded only after the
        /// fields hold their empty values.
        /// </summary>
        protected void init()
        {
            ensureCanActive();

            m_RefLinks = new List<QuadriRefLink>();
            m_NetNode = null;
            m_ConnectingPoint = null;
            m_IntersectedPoints = null;
            // -1 marks that no part or point index has been chosen.
            m_RefLinkPartIndex = -1;
            m_PointIndex = -1;

            var environment = ApplicationBase.Instance.Environment;
            // The graph file is located relative to the application path, not the working
            // directory.
            string path = Cyvovo.Core.Application.EnvironmentBase.AppPath + @"\Configuration\FSMs\ConnectNetworkFSM.gv";
            this.LoadFromGv(path);
        }
        #endregion Protected Functions And Data
    }
}

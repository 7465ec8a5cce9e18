/*
 * Picks the network link parts that a close time period is to be assigned to, and drives that
 * choice through states loaded from a .gv graph file. The FSM class holds the date value and a
 * list of picked parts that every state reads and fills. StartState fills the list from the
 * current selection and raises FoundObject or NotFoundObject. CatchPointState refills the list
 * from a pick's intersection data if it is still empty. ExitState clears the editing, and
 * UndoState and RedoState pass the last valid pick to the drawing tool.
 */
#pragma warning disable VIA2001

using System.Collections.Generic;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.FSM;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.UI;
using System.Diagnostics;
using Cyvovo.Core.Application;
using System;

namespace Cyvovo.Novapoint.Core.Network.AssignCloseTimePeriodFSM
{

    public class FSM : Cyvovo.Novapoint.Core.Network.OsgEditingBaseFSM.FSM
    {
        private List<QuadriRefLinkPart> m_RefLinkParts;

        /// <summary>
        /// Boxed date value; it stays null until a constructor copies modifyDate into it.
        /// </summary>
        private System.ValueType m_CloseTime = null;

        public FSM(IModel model, IObjectItem editItem, System.ValueType modifyDate) : base(model, editItem, modifyDate)
        {
            // CloseTime and ActiveMouseCoord are set before init loads the graph. This constructor
            // leaves ActiveMouseCoord null, while the overload below passes an insert point.
            try
            {
                CloseTime = modifyDate;
                ActiveMouseCoord = null;
                init();
            }
            catch
            {
                // If init throws, this instance is disposed, and the bare throw rethrows the
                // original exception with its stack trace.
                Dispose(true);
                throw;
            }
        }

        public FSM(IModel model, IObjectItem editItem, System.ValueType modifyDate, System.ValueType insertPoint) : base(model, editItem, modifyDate)
        {
            try
            {
                CloseTime = modifyDate;
                ActiveMouseCoord = insertPoint;
                init();
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }


        /// <summary>
        /// Setting the "gvFile" property reloads the state graph from the given path. Any other
        /// property name is ignored, and a non-string value reaches LoadFromGv as null.
        /// </summary>
        public override void OnPropertyChanged(string propName, object propValue)
        {
            if (propName == "gvFile")
                LoadFromGv(propValue as string);

        }

        /// <summary>
        /// Reverses what StartState turns on: the picked parts, drawn graphics and queued commands
        /// are cleared, the tooltip is hidden and the select-object context menu is enabled again.
        /// </summary>
        public override void clearEditing()
        {
            m_RefLinkParts.Clear();
            DrawingTool.clear();
            clearCommands();
            EnableToolTip(false);
            enableSelectObjectContextMenu(true);
        }
        public List<QuadriRefLinkPart> RefLinkParts
        {
            get { return m_RefLinkParts; }
        }
        public System.ValueType CloseTime
        {
            get
            {
                return m_CloseTime;
            }
            set
            {
                m_CloseTime = value;
            }
        }

        protected void init()
        {
            ensureCanActive();
            // A new list is made on each init, so parts from an earlier run are not carried over.
            m_RefLinkParts = new List<QuadriRefLinkPart>();

            // Debug.Assert only runs in debug builds, so release builds go on to load the graph
            // without this check.
            Debug.Assert(ApplicationBase.Instance.Environment != null);
            //ensure all components are valid before loading
            string gvPath = Cyvovo.Core.Application.EnvironmentBase.AppPath + "\\Configuration\\FSMs\\AssignCloseTimePeriodFSM.gv";
            LoadFromGv(gvPath);
        }
    }


    class StartState : FSMStartState
    {
        public StartState() : base("AssignCloseTimePeriod StartState")
        {

        }

        /// <summary>
        /// Builds the part list in two stages. Selected parts come first. If there are none, parts
        /// are derived from selected links and their picked positions. The final count decides
        /// which event is raised.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                fsm.EnableToolTip(true);
                fsm.enableSelectObjectContextMenu(false);

                List<QuadriRefLinkPart> allSelected = Helper.GetSelectedRefLinkParts();
                if (null != allSelected)
                {
                    foreach (QuadriRefLinkPart refLinkPart in allSelected)
                        fsm.RefLinkParts.Add(refLinkPart);
                }

                // The position-based search runs only when the direct selection gave no parts.
                if (fsm.RefLinkParts.Count == 0)
                {
                    List<KeyValuePair<QuadriRefLink, Point3D>> refLinkPositions = Helper.GetSelectedRefLinkWithPositions();
                    if (null != refLinkPositions)
                    {
                        int count = refLinkPositions.Count;
                        if (0 < count)
                        {
                            // Walks the list from last to first, so parts are added in reverse
                            // order. For example, with 3 entries the indices used are 2, 1 and 0.
                            int i=count;
                            do
                            {
                                KeyValuePair<QuadriRefLink, Point3D> refLinkPosition = refLinkPositions[i-1];
                                QuadriRefLink refLink = refLinkPosition.Key;
                                KeyValuePair<QuadriRefLink, Point3D> currentValue = refLinkPositions[i-1];
                                Point3D xyz = currentValue.Value;

                                int startNodeIndex = -1, endNodeIndex = -1;
                                int row = -1;
                                // The three indices start at -1 and are filled by reference with
                                // the node span and row that hold the picked point.
                                Helper.FindRefLinkPart(refLink, xyz, ref startNodeIndex, ref endNodeIndex, ref row);
                                // The part at the start node index is used only if its part number
                                // equals the end node index. Otherwise the part is looked up again
                                // by the end node index.
                                QuadriRefLinkPart quadriRefLinkPart = refLink.GetRefLinkParts().GetItem(startNodeIndex);//original start node
                                if (quadriRefLinkPart.RefLinkPartNumber != endNodeIndex)//need to find the detailed reflinkpart
                                    quadriRefLinkPart = Helper.GetRefLinkPart(refLink, endNodeIndex);

                                fsm.RefLinkParts.Add(quadriRefLinkPart);
                                --i;
                            }
                            while (0 < i);
                        }
                    }
                }

                // Any part found raises FoundObject with the assigned-time tooltip; none raises
                // NotFoundObject and asks the user to pick a part.
                if (0 < fsm.RefLinkParts.Count)
                {
                    fsm.ShowToolTip(Resources.AssignedCloseTime);
                    fsm.Consume("FoundObject", null);
                }
                else
                {
                    fsm.ShowToolTip(Resources.PickPartToAssignCloseTime);
                    fsm.Consume("NotFoundObject", null);
                }
            }
        }
    }

    class CatchPointState : FSMRegularState
    {
        public CatchPointState()
            : base("CatchPointState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                // Only OSG pick arguments are handled; any other args type leaves the state
                // without raising an event.
                UI.OSGParamArgs pargs = args as UI.OSGParamArgs;
                if (null != pargs)
                {
                    //some info maybe missed when perform catchpoint in "SELECT_POINT_ON_LINK" state,
                    //So add here for insurance.
                    if (0 == fsm.RefLinkParts.Count && null != pargs.IntersectionInfo && null != pargs.IntersectionInfo.IntersectedFeatures)
                    {
                        int step = 0;
                        // The count check comes first, so the do-while body never reads index 0 of
                        // an empty list.
                        if (0 < pargs.IntersectionInfo.IntersectedFeatures.Count)
                        {
                            do
                            {
                                // Intersected features that are not link parts are skipped.
                                QuadriRefLinkPart refLinkPart = pargs.IntersectionInfo.IntersectedFeatures[step].ObjectItem as QuadriRefLinkPart;
                                if (null != refLinkPart)
                                {
                                    fsm.RefLinkParts.Add(refLinkPart);
                                }
                                ++step;
                            }
                            while (step < pargs.IntersectionInfo.IntersectedFeatures.Count);
                        }
                    }

                    // An empty list after this pass asks for a new pick on a link; otherwise it
                    // reports success.
                    if (0 == fsm.RefLinkParts.Count)
                    {
                        fsm.ShowToolTip(Resources.PickOnLinkAgain);

                        fsm.Consume("NotFoundObject", null);
                    }
                    else
                    {
                        fsm.ShowToolTip(Resources.AssignedCloseTime);

                        fsm.Consume("FoundObject", null);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Ends the machine without running any action of its own.
    /// </summary>
    class CommitState : FSMFinalState
    {
        public CommitState()
            : base("CommitState")
        {
        }
    }

    class ExitState : FSMFinalState
    {
        public ExitState()
            : base("ExitState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                // Leaving through this state resets the picks, drawing, tooltip and context menu
                // set up during editing.
                fsm.clearEditing();
            }
        }
    }

    class UndoState : FSMRegularState
    {
        public UndoState()
            : base("UndoState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                // Undo is given the last valid OSG args instead of the args passed to this state.
                fsm.DrawingTool.undo(fsm.LastValidOsgArgs);
            }
        }
    }

    class RedoState : FSMRegularState
    {
        public RedoState()
            : base("RedoState")
        {
        }
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                // Redo, like undo, works from the last valid OSG args.
                fsm.DrawingTool.redo(fsm.LastValidOsgArgs);
            }
        }
    }
}

/*
 * Drives the placing of a road object on reference links. At construction it loads its definition
 * from a gv file. Its states run actions and move the machine by passing event names to Consume.
 * SelectObjectState branches on the extent type: Turn, Point and MultiPoint objects get a
 * dedicated sub-machine, kept in SubFSMInfo and started by BringUpFSMState, while every other type
 * goes on to picking points. PickPointState adds a location on the nearest ref link,
 * ShowSnapMenuState offers objects that the last point can snap to, and CommitState commits the
 * locational helper (LHP), optionally handing over to an EditRoadObjectFSM. clearEditing deletes
 * objects flagged LocallyNew when a deletion option is set and nothing was committed.
 */
using System.Collections.Generic;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Model;
using Cyvovo.Core.Templates;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.Network.EditRoadObjectFSM;
using Cyvovo.Novapoint.Core.Network.LocatePointsObjectOnRefLinkFSM;
using Cyvovo.Novapoint.Core.Network.LocateTurnObjectOnRefLinkFSM;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Core.Application;
using log4net;
using System;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.Network.LocateObjectOnRefLinkFSM
{
    //! <summary>
    //! class FSM
    //! </summary>
    public class FSM : Cyvovo.Novapoint.Core.Network.LocateObjectOnRefLinkFSMBase.FSM
    {
        /// <summary>
        /// Sub-machine prepared by SelectObjectState or CommitState and started by BringUpFSMState;
        /// it must be set before that state runs.
        /// </summary>
        private FiniteStateMachine m_SubFSMInfo;
        private QuadriFeatureItem m_roadObject;
        private bool m_IsShownMenu;
        private bool m_MustSnapToObject;
        private bool m_EditAfterFinish;
        private bool m_DeleteNewObjectIfUserCancel;
        private bool m_DeleteNewObjectIfNoExtent;
        private bool m_CheckExistingObjects;
        /// <summary>
        /// Set by CommitState after a successful commit. While it is true, clearEditing keeps new
        /// objects.
        /// </summary>
        private bool m_IsCommited;
        /// <summary>
        /// Set by CommitState when it finds an unfinished extent. SelectObjectState,
        /// ShowSnapMenuState and PickedPointState reset it to false.
        /// </summary>
        private bool m_IsCommitting;
        private bool m_ChildOfEditFSM;

        #region Public Constants
        /// <summary>
        /// Event names that the states below pass to Consume. Other events, such as "abort",
        /// "PickedPoint", "PickMorePoint" and "exit", are passed as string literals.
        /// </summary>
        public const string ABORT_FSMEVENT = "abort";
        public const string ADDEDNEWLOCATION_FSMEVENT = "AddedNewLocation";
        public const string COMMITFAIL_FSMEVENT = "CommitFail";
        public const string EDITLINEEXTENTS_FSMEVENT = "EditLineExtents";
        public const string FINISHCATCHSTARTPOINT_FSMEVENT = "FinishCatchStartPoint";
        public const string FINISHCATCHWHOLELINE_FSMEVENT = "FinishCatchWholeLine";
        public const string ISLINEEXTENTTYPE_FSMEVENT = "IsLineExtentType";
        public const string ISNOTLINEEXTENTTYPE_FSMEVENT = "IsNotLineExtentType";
        public const string MISMATCHREFLINK_FSMEVENT = "MisMatchRefLink";
        public const string NOSNAPOBJECT_FSMEVENT = "NoSnapObject";
        public const string SELECTEDSNAPOBJECT_FSMEVENT = "SelectedSnapObject";
        public const string NEEDENDOFEXTENT_FSMEVENT = "NeedEndOfExtent";
        #endregion

        /// <summary>
        /// The Constructor
        /// </summary>
        public FSM(IModel model, List<IObjectItem> editItems, QuadriLocationalAttributeType locationalAttributeType, QuadriDateTime modifyDate, int? referenceFeatureTypeId)
            : base(model, editItems, locationalAttributeType, modifyDate, referenceFeatureTypeId)
        {
            // If init throws, base.Dispose(true) runs and the exception still propagates out of
            // the constructor. When init succeeds, nothing is disposed.
            bool success = false;
            try
            {
                init();
                success = true;
            }
            finally
            {
                if (!success)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// The Constructor
        /// </summary>
        public FSM(IModel model, IObjectItem editItem, QuadriLocationalAttributeType locationalAttributeType, QuadriDateTime modifyDate, int? referenceFeatureTypeId)
            : base(model, editItem, locationalAttributeType, modifyDate, referenceFeatureTypeId)
        {
            // Same guarded init as the list constructor, starting from a single edit item.
            bool success = false;
            try
            {
                init();
                success = true;
            }
            finally
            {
                if (!success)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// The Constructor
        /// </summary>
        public FSM(IModel model, Template editItemTemplate, QuadriLocationalAttributeType locationalAttributeType, QuadriDateTime modifyDate, int? referenceFeatureTypeId)
            : base(model, editItemTemplate, locationalAttributeType, modifyDate, referenceFeatureTypeId)
        {
            // Same guarded init as the list constructor, starting from a template.
            bool success = false;
            try
            {
                init();
                success = true;
            }
            finally
            {
                if (!success)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Loads the machine definition from the gv file under AppPath, then sets the defaults:
        /// tooltips on, the object context menu off, no forced snapping, editing after finish, no
        /// deletion of new objects, checking of existing objects, and highlighting off. Calling it
        /// again resets all of these flags.
        /// </summary>
        protected void init()
        {
            // lookup the gv
            string gvFILE = Cyvovo.Core.Application.EnvironmentBase.AppPath + @"\Configuration\FSMs\LocateObjectOnRefLinkFSM.gv";
            LoadFromGv(gvFILE);
            EnableToolTip(true);
            enableSelectObjectContextMenu(false);
            MustSnapToObject = false;
            EditAfterFinish = true;
            FilterSnapableObjectByVisibility = false;
            DeleteNewObjectIfUserCancel = false;
            DeleteNewObjectIfNoExtent = false;
            IsCommited = false;
            CheckExistingObjects = true;
            IsCommitting = false;
            ChildOfEditFSM = false;
            OsgEditionHelper.EnableHighlight(false);
        }

        /// <summary>
        /// Only the "gvFile" property is handled, and its value reloads the machine from that path.
        /// A value that is not a string passes null to LoadFromGv. Other names are ignored, and the
        /// base method is not called.
        /// </summary>
        public override void OnPropertyChanged(string propName, object propValue)
        {
            if (propName == "gvFile")
            {
                LoadFromGv(propValue as string);
            }
        }

        /// <summary>
        /// New objects are removed only when one of the two deletion options is set and nothing has
        /// been committed. An object counts as new when its LocallyNew flag equals "True" ignoring
        /// case, so "true" also matches. EndUpdate runs even if a delete throws, and
        /// base.clearEditing runs in every case.
        /// </summary>
        public override void clearEditing()
        {
            if (DeleteNewObjectIfUserCancel || DeleteNewObjectIfNoExtent)
                if (!IsCommited)
                {
                    QuadriFeatureItem pItem = null;
                    string strValue = null;

                    try
                    {
                        m_EditModel.BeginUpdate();

                        foreach (var item in Objects)
                        {
                            pItem = item as QuadriFeatureItem;
                            if (pItem != null)
                            {
                                Dictionary<string, string> flags = pItem.Flags;

                                strValue = null;
                                if (flags.TryGetValue("LocallyNew", out strValue) && string.Compare(strValue, "True", true) == 0)
                                {
                                    pItem.Delete();
                                }
                            }
                        }
                    }
                    finally
                    {
                        m_EditModel.EndUpdate();
                    }
                }
            base.clearEditing();
        }

        #region Public Properties

        public FiniteStateMachine SubFSMInfo
        {
            get { return m_SubFSMInfo; }
            set { m_SubFSMInfo = value; }
        }

        public QuadriFeatureItem RoadObject
        {
            get { return m_roadObject; }
            set { m_roadObject = value; }
        }

        /// <summary>
        /// Holds the result of the last ShowSnappingMenu call in ShowSnapMenuState.
        /// </summary>
        public bool IsShownSnapMenu
        {
            get
            {
                return m_IsShownMenu;
            }
            set
            {
                m_IsShownMenu = value;
            }
        }

        /// <summary>
        /// When true and no snap menu can be shown, ShowSnapMenuState removes the point just
        /// picked. It is also copied to the EditRoadObjectFSM that CommitState creates.
        /// </summary>
        public bool MustSnapToObject
        {
            get
            {
                return m_MustSnapToObject;
            }
            set
            {
                m_MustSnapToObject = value;
            }
        }

        /// <summary>
        /// After a commit, true makes CommitState start an EditRoadObjectFSM instead of sending
        /// "exit". The value is also copied to the Turn and Point sub-machines.
        /// </summary>
        public bool EditAfterFinish
        {
            get
            {
                return m_EditAfterFinish;
            }
            set
            {
                m_EditAfterFinish = value;
            }
        }

        public bool DeleteNewObjectIfUserCancel
        {
            get { return m_DeleteNewObjectIfUserCancel; }
            set { m_DeleteNewObjectIfUserCancel = value; }
        }

        /// <summary>
        /// Besides enabling deletion, this lets CommitState skip the commit when the helper has no
        /// extents. IsCommited then stays false, so a later clearEditing deletes the new objects.
        /// </summary>
        public bool DeleteNewObjectIfNoExtent
        {
            get { return m_DeleteNewObjectIfNoExtent; }
            set { m_DeleteNewObjectIfNoExtent = value; }
        }

        public bool IsCommited
        {
            get { return m_IsCommited; }
            set { m_IsCommited = value; }
        }

        public bool IsCommitting
        {
            get { return m_IsCommitting; }
            set { m_IsCommitting = value; }
        }

        public bool ChildOfEditFSM
        {
            get { return m_ChildOfEditFSM; }
            set { m_ChildOfEditFSM = value; }
        }

        public bool CheckExistingObjects
        {
            get { return m_CheckExistingObjects; }
            set { m_CheckExistingObjects = value; }
        }
        #endregion
    }

    public class StartState : FSMStartState
    {
        public StartState()
            : base("StartState")
        {
        }
        /// <summary>
        /// The start state's action only writes a debug log entry.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            ILog logger = LogManager.GetLogger(typeof(FSM));
            logger.DebugFormat("StartState");
        }
    }

    public class SelectObjectState : FSMRegularState
    {
        public SelectObjectState()
            : base("SelectObjectState")
        {
        }

        /// <summary>
        /// With OSGParamArgs it creates the locational helper and sends "abort" if the helper is
        /// not active. When the edit item is not a QuadriFeatureItem, no event is sent.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            ILog logger = LogManager.GetLogger(typeof(FSM));
            logger.DebugFormat("SelectObjectState");
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                fsm.IsCommitting = false;

                OSGParamArgs pargs = args as OSGParamArgs;
                if (null != pargs)
                {
                    fsm.createLocationalHelper();
                    if (!fsm.LHP.isActive())
                    {
                        fsm.Consume("abort", args);
                        return;
                    }
                }
                
                QuadriFeatureItem roadObject = fsm.EditItem as QuadriFeatureItem;

                if (null != roadObject)
                {
                    ManagedExtentType eExtentType = Helper.GetExtentType(fsm.LocationalAttributeType);

                    // Turn, Point and MultiPoint extents get a sub-machine stored in SubFSMInfo,
                    // followed by IsNotLineExtentType. Every other type, handled by the default
                    // branch placed between them, prompts for the first position and sends
                    // IsLineExtentType.
                    switch (eExtentType)
                    {
                        case ManagedExtentType.Turn:
                            int? referenceFeatureTypeId = fsm.ReferenceFeatureTypeId;
                            LocateTurnObjectOnRefLinkFSM.FSM subFsm = new LocateTurnObjectOnRefLinkFSM.FSM(fsm.EditModel, fsm.EditItem, fsm.LocationalAttributeType, (QuadriDateTime)fsm.ModifyDate, referenceFeatureTypeId);
                            fsm.SubFSMInfo = subFsm;
                            fsm.RoadObject = roadObject;
                            // Only EditAfterFinish is passed on to the sub-machine; options such
                            // as MustSnapToObject are not.
                            subFsm.EditAfterFinish = fsm.EditAfterFinish;
                            fsm.Consume(LocateObjectOnRefLinkFSM.FSM.ISNOTLINEEXTENTTYPE_FSMEVENT, args);
                            break;

                        default:
                            fsm.ShowToolTip(Resources.SelectFirstPosition);
                            fsm.Consume(LocateObjectOnRefLinkFSM.FSM.ISLINEEXTENTTYPE_FSMEVENT, args);
                            break;

                        case ManagedExtentType.Point:
                        case ManagedExtentType.MultiPoint:
                            int? referenceId = fsm.ReferenceFeatureTypeId;
                            LocatePointsObjectOnRefLinkFSM.FSM fsmPoint = new LocatePointsObjectOnRefLinkFSM.FSM(fsm.EditModel, fsm.EditItem, fsm.LocationalAttributeType, (QuadriDateTime)fsm.ModifyDate, referenceId);
                            fsm.SubFSMInfo = fsmPoint;
                            fsm.RoadObject = roadObject;
                            fsmPoint.EditAfterFinish = fsm.EditAfterFinish;
                            fsm.Consume(LocateObjectOnRefLinkFSM.FSM.ISNOTLINEEXTENTTYPE_FSMEVENT, args);
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Declares no action of its own.
    /// </summary>
    public class CatchWholeLineState : FSMRegularState
    {
        public CatchWholeLineState()
            : base("CatchWholeLineState")
        {
        }
    }

    public class EditingState : FSMRegularState
    {
        public EditingState()
            : base("EditingState")
        {
        }

        /// <summary>
        /// Redraws the helper's locations with the last valid mouse args, so LHP must already
        /// exist.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            ILog logger = LogManager.GetLogger(typeof(FSM));
            logger.DebugFormat("EditingState");
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                fsm.LHP.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);
            }
        }
    }

    public class CommitState : FSMRegularState
    {
        public CommitState()
            : base("CommitState")
        {
        }

        /// <summary>
        /// The three paths are: reprompt for more points, warn about an unfinished extent, or
        /// commit and then either continue editing or exit. If IsCommitting is still true from an
        /// earlier entry, with no resetting state in between, it only prompts again and sends
        /// PickMorePoint, without the message box.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            ILog logger = LogManager.GetLogger(typeof(FSM));
            logger.DebugFormat("CommitState");
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                if (fsm.IsCommitting)
                {
                    fsm.ShowToolTip(Resources.SelectNextConnected);
                    fsm.Consume("PickMorePoint", args);
                    return;
                }
                else
                {
                    QuadriFeatureItem roadObject = fsm.EditItem as QuadriFeatureItem;

                    // An extent that was started but has no end blocks the commit. The user sees a
                    // message box, IsCommitting is set so that the next entry only reprompts, and
                    // PickMorePoint is sent.
                    if (fsm.LHP.isExtentActive() && !fsm.LHP.hasActiveExtentEnd())
                    {
                        // Consume into doing it all again!
                        fsm.IsCommitting = true;
                        MessageBox.Show(Resources.ExtentInComplete);
                        fsm.ShowToolTip(Resources.SelectNextConnected);
                        fsm.Consume("PickMorePoint", args);
                    }
                    else
                    {
                        // The commit runs unless DeleteNewObjectIfNoExtent is set and the helper
                        // has no extents. For example, with the option set and zero extents,
                        // control jumps to the EditAfterFinish check with IsCommited still false,
                        // which leads to "exit".
                        if (!fsm.DeleteNewObjectIfNoExtent || (fsm.LHP.countExtents() > 0))
                        {
                            // A failed commit sends CommitFail, shows the CannotModifyLockSection
                            // message, and returns before highlighting is reset.
                            if (!fsm.LHP.commit())
                            {
                                fsm.Consume(LocateObjectOnRefLinkFSM.FSM.COMMITFAIL_FSMEVENT, args);
                                MessageBox.Show(Resources.CannotModifyLockSection);
                                return;
                            }

                            fsm.sendInteractionResult();
                            fsm.IsCommited = true;
                        }
                        //must restore the highlight on all feature
                        OsgEditionHelper.EnableHighlight(false);
                        // Further editing starts only when IsCommited is true. The new
                        // EditRoadObjectFSM works on all Objects and takes the snap options, the
                        // filter and IncludeLocation from this machine.
                        if (fsm.EditAfterFinish && fsm.IsCommited)
                        {
                            int? referenceFeatureTypeId = fsm.ReferenceFeatureTypeId;
                            EditRoadObjectFSM.FSM subFsm = new EditRoadObjectFSM.FSM(fsm.EditModel, fsm.Objects, (System.ValueType)(QuadriDateTime)fsm.ModifyDate, referenceFeatureTypeId, fsm.LocationalAttributeType);
                            subFsm.MustSnapToObject = fsm.MustSnapToObject;
                            subFsm.SnapableObjectFilter = fsm.SnapableObjectFilter;
                            subFsm.IncludeLocation = fsm.IncludeLocation;
                            subFsm.FilterSnapableObjectByVisibility = fsm.FilterSnapableObjectByVisibility;
                            fsm.SubFSMInfo = subFsm;
                            fsm.RoadObject = roadObject;
                            fsm.Consume(LocateObjectOnRefLinkFSM.FSM.EDITLINEEXTENTS_FSMEVENT, args);
                        }
                        else
                        {
                            fsm.Consume("exit", args);
                        }
                    }
                }
            }
        }
    }

    public class CatchStartPointState : FSMRegularState
    {
        public CatchStartPointState()
            : base("CatchStartPointState")
        {
        }

    }

    /// <summary>
    /// Show the snap object menu.
    /// </summary>
    public class ShowSnapMenuState : FSMRegularState
    {
        /// <summary>
        /// Makes the redraw in ContextMenu_Closed run once per shown menu; it is reset each time a
        /// menu is shown.
        /// </summary>
        private bool m_menuClosed = false;
        private bool m_lastPointIsRemoved = false;
        public ShowSnapMenuState()
            : base("ShowSnapMenuState")
        {
        }

        /// <summary>
        /// Looks up the ref links under the mouse and asks the machine to show a snap menu wired to
        /// this state's handlers. If no menu is shown, the point just picked is dropped when
        /// snapping is required, and NoSnapObject is sent. Args that are not OSGParamArgs do
        /// nothing.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            ILog logger = LogManager.GetLogger(typeof(FSM));
            logger.DebugFormat("ShowSnapMenuState");
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                fsm.IsCommitting = false;

                OSGParamArgs pargs = args as OSGParamArgs;
                if (null != pargs)
                {
                    var intersectedRefLink = fsm.getIntersectRefLinks(pargs, true, fsm.IsEditingRoadRef);
                    fsm.IsShownSnapMenu = fsm.ShowSnappingMenu(fsm, pargs, intersectedRefLink, new EventHandler(ClickMenuItem), new EventHandler(HoverMenuItem), new EventHandler(LeaveMenuItem), new ToolStripDropDownClosedEventHandler(ContextMenu_Closed));
                    if (!fsm.IsShownSnapMenu)
                    {
                        if (fsm.MustSnapToObject)
                        {
                            fsm.LHP.removeLastLocation();
                        }

                        fsm.Consume(LocateObjectOnRefLinkFSM.FSM.NOSNAPOBJECT_FSMEVENT, args);
                    }
                    else
                    {
                        fsm.ShowToolTip(""); // removing world coordinate tooltip while showing the menu
                        m_menuClosed = false;
                        m_lastPointIsRemoved = false;
                    }
                }
            }
        }

        /// <summary>
        /// The last location goes to the object chosen; the machine goes on with it.
        /// </summary>
        private void ClickMenuItem(object sender, EventArgs e)
        {
            FSM fsm = FSM as FSM;
            // The item's Tag must be an ObjectInfo; items with any other Tag are ignored. The
            // click's EventArgs carry no view data, so the last valid OSG args are passed on
            // instead.
            ObjectInfo target = ((ToolStripItem)sender).Tag as ObjectInfo;
            if (null != fsm && null != target)
            {
                fsm.snapLastPoint(target);
                fsm.Consume(LocateObjectOnRefLinkFSM.FSM.SELECTEDSNAPOBJECT_FSMEVENT, fsm.LastValidOsgArgs);
            }
        }

        private void HoverMenuItem(object sender, EventArgs e)
        {
            FSM fsm = FSM as FSM;
            // Hovering an item highlights its target object, and LeaveMenuItem clears that
            // highlight again.
            ObjectInfo target = ((ToolStripItem)sender).Tag as ObjectInfo;
            if (null != fsm && null != target)
            {
                fsm.showHighLight(target);
            }
        }

        private void LeaveMenuItem(object sender, EventArgs e)
        {
            ILog logger = LogManager.GetLogger(typeof(FSM));
            logger.DebugFormat("ShowSnapMenuState");
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                fsm.clearHighLight();
            }
        }

        /// <summary>
        /// Redraws the helper once after the menu closes, however it was closed. Later Closed
        /// events are ignored until this state shows a new menu.
        /// </summary>
        private void ContextMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            ILog logger = LogManager.GetLogger(typeof(FSM));
            logger.DebugFormat("ShowSnapMenuState");
            if (!m_menuClosed)
            {
                m_menuClosed = true;
                FSM fsm = FSM as FSM;
                if (null != fsm)
                {
                    fsm.LHP.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);
                }
            }
        }
    }

    /// <summary>
    /// Waiting for the user to pick a TAO points
    /// It will remove the last point if the SSO menu is showed
    /// </summary>
    public class PickPointState : FSMRegularState
    {
        public PickPointState()
            : base("PickPointState")
        {
        }

        /// <summary>
        /// A pick on a ref link adds a location there; the machine goes on with it as a picked point.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            OSGParamArgs pargs = args as OSGParamArgs;
            if (null != fsm && null != pargs)
            {
                // Creates the helper if none exists yet, so a pick works even when no earlier
                // state made one.
                if (null == fsm.LHP)
                    fsm.createLocationalHelper();
                QuadriRefLink refLink = fsm.getNearestIntersectRefLink(pargs, true, fsm.IsEditingRoadRef);
                // A pick that misses every ref link adds nothing, asks the user to pick on a link
                // again, and sends no event.
                if (null != refLink)
                {
                    // The location is stored as the link's NetElementId plus the mouse position's
                    // relative position along that link, as computed by
                    // Helper.GetRelativePosition.
                    fsm.LHP.addLocation(refLink.NetElementId, Helper.GetRelativePosition(refLink, pargs.MouseWorldCoords));
                    fsm.LHP.draw(pargs, fsm.DrawingTool);
                    fsm.Consume("PickedPoint", args);
                }
                else
                {
                    fsm.ShowToolTip(Resources.PickOnLinkAgain);
                }
            }
        }
    }

    /// <summary>
    /// A TAO point is picked
    /// It will disable the committing
    /// </summary>
    public class PickedPointState : FSMRegularState
    {
        public PickedPointState()
            : base("PickedPointState")
        {
        }

        /// <summary>
        /// Clears IsCommitting, so the next CommitState entry checks the extent again instead of
        /// only reprompting.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            ILog logger = LogManager.GetLogger(typeof(FSM));
            logger.DebugFormat("PickedPointState");
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                fsm.IsCommitting = false;
            }
        }
    }

    public class BringUpFSMState : FSMRegularState
    {
        public BringUpFSMState()
            : base("BringUpFSMState")
        {
        }

        /// <summary>
        /// Activates the sub-machine prepared by SelectObjectState or CommitState and resets it
        /// with the current args. SubFSMInfo must be set before this state runs.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            ILog logger = LogManager.GetLogger(typeof(FSM));
            logger.DebugFormat("BringUpFSMState");

            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                fsm.ActivateSubFSM(fsm.SubFSMInfo);
                fsm.SubFSMInfo.Reset(args);
            }
        }
    }

    public class ExitLocateObjectOnRefLinkState : FSMFinalState
    {
        public ExitLocateObjectOnRefLinkState()
            : base("ExitLocateObjectOnRefLinkState")
        {
        }

        /// <summary>
        /// Final state: the FSM's clearEditing override may delete uncommitted new objects before
        /// the base clears editing.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            ILog logger = LogManager.GetLogger(typeof(FSM));
            logger.DebugFormat("ExitLocateObjectOnRefLinkState");
            FSM fsm = FSM as FSM;

            //clear the editing labels
            if (null != fsm)
            {
                fsm.clearEditing();
            }
        }
    }
}

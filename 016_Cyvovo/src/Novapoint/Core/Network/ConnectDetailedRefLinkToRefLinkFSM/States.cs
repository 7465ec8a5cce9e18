/*
 * Runs the states of a state machine that connects a selected run of detailed reference-link parts
 * to a main reference link between two picked points. Each state casts its owner to FSM and reads
 * and writes state shared on it: DetailedRefLinkParts, MainRefLink, the Points list, the
 * UndonePoints stack, the LHP helper and DrawingTool. It then calls Consume with an event name
 * that picks the next transition. Control runs from storing the selection, through catching a
 * start point and an end point, to CommitState. CommitState runs one command inside model
 * BeginUpdate/EndUpdate, and BringUpFSMState hands off to the edit-road-object machine. The undo
 * and redo states move caught points between Points and UndonePoints.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.Network.EditRoadObjectFSM;

namespace Cyvovo.Novapoint.Core.Network.ConnectDetailedRefLinkToRefLinkFSM
{
    /// <summary>
    /// Initial state. 
    /// IN: A FSMSelectObjectStateArgs with the selcted objct.
    /// OUT: A FSMStateArgs.  
    /// CONSUME: "NotFoundObject" if the new Object is missing
    ///          "FoundObject" if the new Object is not missing
    /// </summary>
    public class SelectedObjectState : FSMRegularState
    {
        public SelectedObjectState()
            : base("SelectedObjectState")
        { }

        /// <summary>
        /// Stores the parts returned by getSelectedDetailedRefLinkPart on the FSM so later states
        /// can read them, and picks the event by whether that list has any entries. The tooltip
        /// sent before each event tells the user what to do next.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM myfsm = this.FSM as FSM;
            if (null != myfsm)
            {
                List<QuadriRefLinkPart> selDetailedRefLinkParts = myfsm.getSelectedDetailedRefLinkPart();                
                // An empty list keeps DetailedRefLinkParts unchanged and raises "NotFoundObject"
                // instead.
                if (selDetailedRefLinkParts.Count > 0)
                {
                    myfsm.DetailedRefLinkParts = selDetailedRefLinkParts;
                    
                    // send a tip to set the starting position
                    myfsm.ShowToolTip(ConnectDetailedRefLinkToRefLinkFSM.Resources.SELECT_START_POSITION);
                    myfsm.Consume("FoundObject");
                }
                else
                {
                    myfsm.ShowToolTip(ConnectDetailedRefLinkToRefLinkFSM.Resources.SELECT_DETAILED_REFLINK);
                   myfsm.Consume("NotFoundObject");
                }
            }            
        }
    }

    /// <summary>
    /// Wait for a request to set new position. 
    /// In: A FSMStateArgs.  
    /// Out: A FSMStateArgs.
    /// </summary>
    public class SelectConnectingStartPositionState : FSMRegularState
    {
        public SelectConnectingStartPositionState()
            : base("SelectConnectingStartPositionState")
        { }

        /// <summary>
        /// Clears earlier drawing and turns off the object-selection context menu. It then builds
        /// the locational helper on the first selected part, so DetailedRefLinkParts must hold at
        /// least one entry when this state runs.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM myfsm = this.FSM as FSM;
            if (null != myfsm)
            {
                myfsm.DrawingTool.clear();
                myfsm.enableSelectObjectContextMenu(false);
                myfsm.createLocationalHelper(myfsm.DetailedRefLinkParts[0], null);
            }
        }
    }

    /// <summary>
    /// Overrides no action, so entering it runs only the base state behaviour.
    /// </summary>
    public class DrawTempStartPointState : FSMRegularState
    {
        public DrawTempStartPointState()
            :base("DrawTempStartPointState")
        {}
    }

    /// <summary>
    /// Show the OsgSnapMenu at place chosen in the OSG view.
    /// In: A OSGParamArgs
    /// Out: A OSGParamArgs
    /// </summary>
    public class ShowSnapStartPointMenuState : FSMRegularState
    {
        public ShowSnapStartPointMenuState()
            : base("ShowSnapStartPointMenuState")
        { }

        /// <summary>
        /// Opens the snap menu only when args is an OSGParamArgs; other args types leave the view
        /// unchanged.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM myfsm = this.FSM as FSM;
            if (null != myfsm)
            {
                OSGParamArgs osgArgs = args as OSGParamArgs;
                if (null != osgArgs)
                {
                    myfsm.showSnapMenu(osgArgs);
                }
            }
        }
    }

    /// <summary>
    /// Show the OsgSnapMenu at place chosen in the OSG view.
    /// In: A OSGParamArgs
    /// Out: A OSGParamArgs
    /// </summary>
    public class ShowSnapEndPointMenuState : FSMRegularState
    {
        public ShowSnapEndPointMenuState()
            : base("ShowSnapEndPointMenuState")
        { }

        /// <summary>
        /// Same as the start-point variant: the snap menu opens only for OSGParamArgs, at the place
        /// those args carry.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM myfsm = this.FSM as FSM;
            if (null != myfsm)
            {
                OSGParamArgs osgArgs = args as OSGParamArgs;
                if (null != osgArgs)
                {
                    myfsm.showSnapMenu(osgArgs);
                }
            }
        }
    }

    /// <summary>
    /// Wait for a mouse down event and pick the Starting Position for connecting .  
    /// In: A OSGParamArgs.  
    /// Out: A OSGParamArgs.
    ///      FSMSelectObjectStateArgs.  
    ///  Consume: "MismatchRefLink" no matched infrastructure RefLink was found on Picked Point       
    ///           "CannotModify" the RefLink cannot be edited at the Picked Point
    ///           "ShowSnapMenu" features were intersected at the Picked Point
    /// </summary>
    public class CatchStartPointState : FSMRegularState
    {
        public CatchStartPointState()
            : base("CatchStartPointState")
        {}

        /// <summary>
        /// Resolves the start point and the main reference link from either a snap choice or a raw
        /// pick. It checks that the link may be edited there, then makes the point the single entry
        /// of Points.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM myfsm = this.FSM as FSM;
            if (null != myfsm)
            {
                if (null != args)
                {
                    // Hides any open snap menu first, because a snap choice that arrives here has
                    // already been made.
                    myfsm.hideSnapMenu();
                    
                    OSGParamArgs osgArgs;
                    Point3D newStartPoint =  new Point3D();
                    osgArgs = args as OSGParamArgs;
                    SnapArgs snapArgs = args as SnapArgs;

                    // SnapArgs is tested before OSGParamArgs, so a snap choice wins. If args is
                    // neither type, MainRefLink keeps its previous value and the point stays a
                    // default Point3D.
                    if (null != snapArgs)
                    {
                        myfsm.MainRefLink = snapArgs.Reflink;
                        newStartPoint = snapArgs.Point;
                    }
                    else if (null != osgArgs)
                    {
                        // For a raw pick, the main link is whichever reference link
                        // getIntersectMainRefLink finds under the mouse, and the point is the
                        // mouse world position.
                        myfsm.MainRefLink = myfsm.getIntersectMainRefLink(osgArgs);
                        newStartPoint = osgArgs.MouseWorldCoords;
                    }

                    // No matched infrastructure refLink was found on Picked Point
                    if (null == myfsm.MainRefLink)
                    {
                        myfsm.ShowToolTip(ConnectDetailedRefLinkToRefLinkFSM.Resources.SELECT_START_POSITION_MISSING_REFLINK);
                        myfsm.Consume("MismatchRefLink");
                        return;
                    }

                    // The lock-section check runs only for links with a positive NetElementId.
                    // Start and end are both the picked point here, so it tests a single position.
                    if (myfsm.MainRefLink.NetElementId > 0
                        && !Helper.IsInLockSection((QuadriNetElementItem)myfsm.MainRefLink, newStartPoint, newStartPoint))
                    {
                        myfsm.ShowToolTip(ConnectDetailedRefLinkToRefLinkFSM.Resources.SELECT_CANNOT_EDIT_REFLINK_AT_PICKEDPOINT);
                        myfsm.Consume("CannotModify");
                        return;
                    }
                    
                    newStartPoint.X = newStartPoint.X;
                    newStartPoint.Y = newStartPoint.Y;
                    // Forces the stored start point onto zero height.
                    newStartPoint.Z = 0;

                    // Clearing first makes the start point always Points[0], the index that
                    // CatchEndPointState, CommitState and BringUpFSMState read.
                    myfsm.Points.Clear();
                    myfsm.Points.Add(newStartPoint);
                    // Moves the helper's active grip to the new point and redraws with the last
                    // valid OSG args rather than the current ones.
                    myfsm.LHP.moveActiveGrip(newStartPoint);
                    myfsm.LHP.draw(myfsm.LastValidOsgArgs, myfsm.DrawingTool);

                    // send a tip to set the ending position
                    myfsm.ShowToolTip(ConnectDetailedRefLinkToRefLinkFSM.Resources.SELECT_END_POSITION);

                    // The "ShowSnapMenu" event is raised only for a raw pick that hit at least one
                    // feature. A snap choice, or a pick with no features, consumes no event here.
                    if (null != osgArgs)
                    {
                        if (0 < osgArgs.IntersectionInfo.IntersectedFeatures.Count)
                        {
                            myfsm.Consume("ShowSnapMenu", osgArgs);           
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Wait for a request to set new position. 
    /// In: A OSGParamArgs.  
    /// Out: A OSGParamArgs.
    /// </summary>
    public class SelectConnectingEndPositionState : FSMRegularState
    {
        public SelectConnectingEndPositionState()
            : base("SelectConnectingEndPositionState")
        { }

        /// <summary>
        /// Redraws the locational helper and always forwards "continue". osgArgs is null when args
        /// is not an OSGParamArgs, and that null is passed on as is.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM myfsm = this.FSM as FSM;
            OSGParamArgs osgArgs = args as OSGParamArgs;

            if (null != myfsm)
            {
                myfsm.LHP.draw(myfsm.LastValidOsgArgs, myfsm.DrawingTool);
                myfsm.Consume("continue", osgArgs);
            }
        }
    }

    /// <summary>
    /// Overrides no action, so entering it runs only the base state behaviour.
    /// </summary>
    public class DrawTempEndPointState : FSMRegularState
    {
        public DrawTempEndPointState()
            :base("DrawTempEndPointState")
        {}
    }

    /// <summary>
    /// Wait for a mouse down event and pick the Ending position. 
    /// In: A OSGParamArgs.  
    /// Out: A OSGParamArgs.
    /// </summary>
    public class CatchEndPointState : FSMRegularState
    {
        public CatchEndPointState()
            : base("CatchEndPointState")
        { }

        /// <summary>
        /// Resolves the end point from a snap choice or a raw pick and checks the section from the
        /// start point to it. It then makes the point the second entry of Points. MainRefLink is
        /// not changed by the end pick; the link chosen at the start is reused.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM myfsm = this.FSM as FSM;

            if (null != myfsm)
            {
                if (null != args)
                {
                    myfsm.hideSnapMenu();
                    
                    OSGParamArgs osgArgs;
                    Point3D newEndPoint = new Point3D();
                    osgArgs = args as OSGParamArgs;
                    SnapArgs snapArgs = args as SnapArgs;

                    if (null != snapArgs)
                    {
                        QuadriNetElementItem item = snapArgs.Reflink;
                        newEndPoint = snapArgs.Point;
                    }
                    else if (null != osgArgs)
                    {
                        QuadriNetElementItem netElementItem = myfsm.getIntersectMainRefLink(osgArgs);
                        newEndPoint = osgArgs.MouseWorldCoords;
                    }
                    
                    // p3d is rebuilt from the X, Y and Z of the stored start point Points[0],
                    // which must exist.
                    Point3D p3d1 = myfsm.Points[0];
                    Point3D p3d2 = myfsm.Points[0];
                    Point3D p3d3 = myfsm.Points[0];
                    Point3D p3d = new Point3D(p3d3.X, p3d2.Y, p3d1.Z);

                    // Despite its name, newStartPoint holds a copy of the picked end point;
                    // together with p3d it gives the section passed to IsInLockSection.
                    Point3D newStartPoint = new Point3D(newEndPoint.X, newEndPoint.Y, newEndPoint.Z);

                    // As at the start, only links with a positive NetElementId are checked. A
                    // refusal raises "CannotModify" before Points is touched.
                    if (myfsm.MainRefLink.NetElementId > 0
                        && !Helper.IsInLockSection((QuadriNetElementItem)myfsm.MainRefLink, p3d, newStartPoint))
                    {
                        myfsm.ShowToolTip(ConnectDetailedRefLinkToRefLinkFSM.Resources.SELECT_CANNOT_EDIT_REFLINK_AT_PICKEDPOINT);
                        myfsm.Consume("CannotModify");
                        return;
                    }

                    newEndPoint.X = newEndPoint.X;
                    newEndPoint.Y = newEndPoint.Y;
                    // Forces the stored end point onto zero height, like the start point.
                    newEndPoint.Z = 0;

                    // Remove the previous end point 
                    if (myfsm.Points.Count > 1)
                    {
                        // Keeps Points at no more than start plus one end. For example, [S, E1]
                        // with a new pick E2 becomes [S] and then [S, E2].
                        myfsm.Points.RemoveAt(myfsm.Points.Count - 1);
                    }

                    // Add the end point and draw it
                    myfsm.Points.Add(newEndPoint);
                    myfsm.LHP.moveActiveGrip(newEndPoint);
                    myfsm.LHP.draw(myfsm.LastValidOsgArgs, myfsm.DrawingTool);

                    myfsm.ShowToolTip(ConnectDetailedRefLinkToRefLinkFSM.Resources.CONNECTED_DETAILEDREFLINK_TO_REFLINK);

                    // As with the start point, a raw pick that hit features raises "ShowSnapMenu".
                    // Otherwise no event is consumed and the end can be picked again.
                    if (null != osgArgs)
                    {
                        if (0 < osgArgs.IntersectionInfo.IntersectedFeatures.Count)
                        {
                            myfsm.Consume("ShowSnapMenu", osgArgs);
                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Finish this Sub FSM.  
    /// In: A FSMStateArgs.  
    /// Out: A FSMStateArgs.
    ///      FSMKeyBoardArgs.      
    ///  Consume: "EditLocational" the connection was committed.
    ///           "ExitSubFSM" nothing to commit.
    /// </summary>
    public class CommitState : FSMRegularState
    {
        public CommitState()
            : base("CommitState")
        { }

        /// <summary>
        /// Raises "ExitSubFSM" when there are no parts or no points. Otherwise it builds one
        /// connect command from the first and last parts, the main link and the caught points, and
        /// runs it through the edit manager.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM myfsm = this.FSM as FSM;

            if (null != myfsm)
            {
                myfsm.hideSnapMenu();

                if (0 >= myfsm.DetailedRefLinkParts.Count
                    || 0 >= myfsm.Points.Count)
                {
                    myfsm.Consume("ExitSubFSM", args);
                }
                else
                {
                    // The part range comes from the list's first and last entries, in list order.
                    // For example, parts numbered 3, 4, 5 give fromPartIndex 3 and toPartIndex 5.
                    int count = myfsm.DetailedRefLinkParts.Count;
                    QuadriRefLink newDetailedRefLink = myfsm.DetailedRefLinkParts[0].RefLink;
                    int fromPartIndex = myfsm.DetailedRefLinkParts[0].RefLinkPartNumber;
                    int toPartIndex = myfsm.DetailedRefLinkParts[count - 1].RefLinkPartNumber;
                    // The model is taken from MainRefLink, so a start point must have set it
                    // before this state runs.
                    QuadriModel model = myfsm.MainRefLink.Model;
                    Point3D newStartPoint = myfsm.Points[0];
                    // The end defaults to the start point. With only one caught point, the command
                    // gets the same point for both ends.
                    Point3D newEndPoint = myfsm.Points[0];

                    newStartPoint.X = newStartPoint.X;
                    newStartPoint.Y = newStartPoint.Y;
                    if (1 < myfsm.Points.Count)
                    {
                        newEndPoint = myfsm.Points[1];
                        newEndPoint.X = newEndPoint.X;
                        newEndPoint.Y = newEndPoint.Y;
                    }
                    
                    // The finally block makes EndUpdate run even if building or executing the
                    // command throws. An exception still leaves the state without consuming
                    // "EditLocational".
                    try
                    {
                        model.BeginUpdate();                        
                                               
                        List<ICommand> updateCommands = new List<ICommand>();
                        updateCommands.Add(new ConnectDetailedRefLinkToRefLinkCommand((QuadriRefLink)myfsm.DetailedRefLinkParts[0].RefLink, fromPartIndex, toPartIndex, (QuadriRefLink)myfsm.MainRefLink,
                                newStartPoint, newEndPoint));

                        // The single command is wrapped in a CompositeCommand before it goes to
                        // the edit manager.
                        CompositeCommand compositeCommand = new CompositeCommand(updateCommands);
                        Binder.Current.EditManager.Execute(compositeCommand);
                    }
                    finally
                    {
                        model.EndUpdate();
                    }

                    myfsm.Consume("EditLocational", args);
                }
            }
        }
    }

    /// <summary>
    /// Selects the first detailed part at the first caught point and starts an edit-road-object
    /// state machine on the FSM's edit item. It needs at least one entry in both Points and
    /// DetailedRefLinkParts.
    /// </summary>
    public class BringUpFSMState : FSMRegularState
    {
        public BringUpFSMState()
            : base("BringUpFSMState")
        { }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM masterFSM = this.FSM as FSM;

            if (null != masterFSM)
            {
                SelectionSet selectedItems = new SelectionSet();
                Point3D currentPoint = masterFSM.Points[0];
                PointSelectedItem selectedItem = new PointSelectedItem(masterFSM.DetailedRefLinkParts[0], currentPoint);
                selectedItems.Add(selectedItem);

                // The selection change is bracketed by BeginUpdate and EndUpdate. RefreshSelection
                // makes the new set take the place of the current selection.
                SelectManager.Instance.BeginUpdate();
                SelectManager.Instance.MultipleItemsChosen(selectedItems, ItemCombinationMethod.RefreshSelection); 
                SelectManager.Instance.EndUpdate();

                // markedItemid is an empty nullable, so the new machine is built with no marked
                // item. ModifyDate is cast to QuadriDateTime.
                Nullable<int> markedItemid = new Nullable<int>();
                FiniteStateMachine modifyDetailedRefLinkFSM = new Cyvovo.Novapoint.Core.Network.EditRoadObjectFSM.FSM(masterFSM.EditModel, masterFSM.EditItem, (QuadriDateTime)masterFSM.ModifyDate, markedItemid, null);

                // Editing is cleared before the new machine is activated and then reset with the
                // incoming args.
                masterFSM.clearEditing();

                masterFSM.ActivateSubFSM(modifyDetailedRefLinkFSM);
                modifyDetailedRefLinkFSM.Reset(args);
                
            }
        }
    }

    /// <summary>
    /// Undo the Opearations on Model.  
    /// In: A FSMStateArgs.  
    /// Out: A FSMStateArgs.      
    /// </summary>
    public class UndoModelEditingState : FSMRegularState
    {
        public UndoModelEditingState()
            : base("UndoModelEditingState")
        { }

        /// <summary>
        /// Undoes the last model edit through the shared edit manager, then continues. Caught
        /// points are not changed here.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM myfsm = this.FSM as FSM;

            if (null != myfsm)
            {
                Binder.Current.EditManager.Undo();
                myfsm.Consume("continue");
            }
        }
    }

    /// <summary>
    /// Redo the Opearations on Model.  
    /// In: A FSMStateArgs.  
    /// Out: A FSMStateArgs.      
    /// </summary>
    public class RedoModelEditingState : FSMRegularState
    {
        public RedoModelEditingState()
            : base("RedoModelEditingState")
        { }

        /// <summary>
        /// Caught points that are still undone take precedence. While UndonePoints has entries, the
        /// event routes to point redo and the model is not touched; only an empty stack lets the
        /// edit manager redo.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM myfsm = this.FSM as FSM;

            if (null != myfsm)
            {
                if (0 < myfsm.UndonePoints.Count)
                {
                    myfsm.Consume("0 < undone caught points remain", args);
                    return;
                }
                else
                {
                    Binder.Current.EditManager.Redo();
                    myfsm.Consume("continue");
                }
            }
        }
    }

    /// <summary>
    /// Undo the Catching Point Operations.  
    /// In: A FSMStateArgs.  
    /// Out: A FSMStateArgs.      
    /// </summary>
    public class UndoCatchPointState : FSMRegularState
    {
        public UndoCatchPointState()
            : base("UndoCatchPointState")
        { }

        /// <summary>
        /// Moves the last caught point onto UndonePoints and undoes its drawing. It then routes by
        /// how many points remain. Points must not be empty, since it indexes Count - 1.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM myfsm = this.FSM as FSM;

            if (null != myfsm)
            {
                myfsm.ShowToolTip(ConnectDetailedRefLinkToRefLinkFSM.Resources.Undo);

                Point3D currentPoint = myfsm.Points[myfsm.Points.Count - 1];
                myfsm.UndonePoints.Push(currentPoint);
                myfsm.Points.RemoveAt(myfsm.Points.Count - 1);

                myfsm.DrawingTool.undo(myfsm.LastValidOsgArgs);

                // With no point left, nothing is simulated and the event carries no args.
                if (0 == myfsm.Points.Count)
                {
                    myfsm.Consume("0 caught point remain");
                    return;
                }
                else if (1 == myfsm.Points.Count)
                {
                    // simulateLastClickedPointArgs builds args from the remaining points, and the
                    // last of them is then removed. For example, [S, E] becomes [S] after the undo
                    // and [] after this removal. The event carries the simulated args.
                    myfsm.simulateLastClickedPointArgs(args, myfsm.Points);
                    myfsm.Points.RemoveAt(myfsm.Points.Count - 1);
                    myfsm.Consume("1 caught point remain", args);
                    return;
                }
                else if (1 < myfsm.Points.Count)
                {
                    // This is the same as the single-point branch but raises a separate event, so
                    // it can lead to a different state.
                    myfsm.simulateLastClickedPointArgs(args, myfsm.Points);
                    myfsm.Points.RemoveAt(myfsm.Points.Count - 1);
                    myfsm.Consume("> 1 caught points remain", args);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Redo the Catching Point Operations.  
    /// In: A FSMStateArgs.  
    /// Out: A FSMStateArgs.      
    /// </summary>
    public class RedoCatchPointState : FSMRegularState
    {
        public RedoCatchPointState()
            : base("RedoCatchPointState")
       { }

        /// <summary>
        /// Moves the most recently undone point back into Points when there is one, and redoes the
        /// drawing either way. It then routes with the same three cases and the same
        /// simulate-then-remove step as UndoCatchPointState.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM myfsm = this.FSM as FSM;

            if (null != myfsm)
            {
                if (0 < myfsm.UndonePoints.Count)
                {
                    Point3D point3D = myfsm.UndonePoints.Pop();
                    myfsm.Points.Add(point3D);
                }

                // The drawing redo runs even when UndonePoints was empty and no point was
                // restored.
                myfsm.DrawingTool.redo(myfsm.LastValidOsgArgs);

                if (0 == myfsm.Points.Count)
                {
                    myfsm.Consume("0 caught point remain");
                    return;
                }
                else if (1 == myfsm.Points.Count)
                {
                    // With one point the list again ends empty, and the simulated args carry that
                    // point to the next state.
                    myfsm.simulateLastClickedPointArgs(args, myfsm.Points);  
                    myfsm.Points.RemoveAt(myfsm.Points.Count - 1);
                    myfsm.Consume("1 caught point remain", args);
                    return;
                }
                else if (1 < myfsm.Points.Count)
                {
                    myfsm.simulateLastClickedPointArgs(args, myfsm.Points);  
                    myfsm.Points.RemoveAt(myfsm.Points.Count - 1);
                    myfsm.Consume("> 1 caught points remain", args);
                    return;
                }                
            }
        }
    }

    /// <summary>
    /// Overrides the action only to reset point-redo history before the start point is caught.
    /// </summary>
    public class PreCatchStartPointState : FSMRegularState
    {
        public PreCatchStartPointState()
            :base("PreCatchStartPointState")
        {

        }

        /// <summary>
        /// Clearing UndonePoints means a new start pick drops earlier undone points, so point redo
        /// cannot restore them afterwards.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM myfsm = this.FSM as FSM;
            if (null != myfsm)
            {
                myfsm.UndonePoints.Clear();
                myfsm.Consume("continue", args);
            }
        }
    }

    /// <summary>
    /// A preparation State before catching end point.
    /// </summary>
    public class PreCatchEndPointState : FSMRegularState
    {
        public PreCatchEndPointState()
            : base("PreCatchEndPointState")
        {

        }

        /// <summary>
        /// Drops point-redo history and repeats the end-position tooltip before passing the args on
        /// unchanged.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM myfsm = this.FSM as FSM;
            if (null != myfsm)
            {
                myfsm.UndonePoints.Clear();
                myfsm.ShowToolTip(ConnectDetailedRefLinkToRefLinkFSM.Resources.CONNECTED_DETAILEDREFLINK_TO_REFLINK);
                myfsm.Consume("continue", args);
            }
        }
    }

    /// <summary>
    /// Overrides the action only to reset point-redo history at the start of the sequence.
    /// </summary>
    public class PreStartState : FSMRegularState
    {
        public PreStartState()
            : base("PreStartState")
        {}

        /// <summary>
        /// Clears UndonePoints and forwards the incoming args with "continue".
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM myfsm = this.FSM as FSM;
            if (null != myfsm)
            {
                myfsm.UndonePoints.Clear();
                myfsm.Consume("continue", args);
            }
        }
    }

    public class CathRedoFromStartState : FSMRegularState
    {
        public CathRedoFromStartState ()
            : base("CathRedoFromStartState")
        {

        }

        /// <summary>
        /// Routes a redo request made at the start: undone caught points, if any, are redone first;
        /// otherwise "continue" is raised with the same args.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM myfsm = this.FSM as FSM;
            if (null != myfsm)
            {
                if (0 < myfsm.UndonePoints.Count)
                {
                    myfsm.Consume("0 < undone caught points remain", args);
                    return;
                }
                else
                {
                    myfsm.Consume("continue", args);
                }
            }
        }
    }

    /// <summary>
    /// Exit state. 
    /// In: A FSMStateArgs.  
    /// Out: A FSMStateArgs.
    /// </summary>
    public class ExitState : FSMFinalState
    {
        public ExitState()
            : base("ExitState")
        { }

        /// <summary>
        /// On reaching the final state the FSM's editing is cleared. This is the same call
        /// BringUpFSMState makes before its hand-off.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM myfsm = this.FSM as FSM;
            if (null != myfsm)
            {
                myfsm.clearEditing();
            }
        }
    }
}

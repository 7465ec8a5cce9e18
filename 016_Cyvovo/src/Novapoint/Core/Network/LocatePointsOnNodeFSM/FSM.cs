/*
 * Drives placing an object at picked net nodes as a state machine whose transitions are loaded
 * from a .gv file in the application's configuration folder. The states build the locational
 * helper on the first OSG event, add a location at each picked node and redraw, and then commit
 * the locations. After that they either open a child machine for editing the road object at the
 * node, or finish by clearing the editing state. Results are delivered through
 * forceSendInteractionResult after a successful commit.
 */
namespace Cyvovo.Novapoint.Core.Network.LocatePointsOnNodeFSM
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Cyvovo.Core.Application;
    using Cyvovo.Core.FSM;
    using Cyvovo.Core.Model;
    using Cyvovo.Core.Settings;
    using Cyvovo.Core.Templates;
    using Cyvovo.Novapoint.Core.Network.LocateObjectOnNodeFSMBase;
    using Cyvovo.Novapoint.Core.UI;

    public class FSM : LocateObjectOnNodeFSMBase.FSM
    {
        #region Variables

        /// <summary>
        /// Chooses between the EditRoadObject and exit events after a successful commit. init sets
        /// it to true.
        /// </summary>
        private bool m_editAfterFinish = false;

        #endregion

        #region Constructors

        public FSM(
            IModel model,
            List<IObjectItem> editItems,
            QuadriLocationalAttributeType locationalAttributeType,
            QuadriDateTime modifyDate,
            int? referenceFeatureTypeId)
            : base(model, editItems[0], locationalAttributeType, modifyDate, referenceFeatureTypeId)
        {
            try
            {
                // This init hides the base one. The base constructor has already run the base
                // init, and this call adds the machine's own setup.
                init();
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        public FSM(
            IModel model,
            IObjectItem editItem,
            QuadriLocationalAttributeType locationalAttributeType,
            QuadriDateTime modifyDate,
            int? referenceFeatureTypeId)
            : base(model, editItem, locationalAttributeType, modifyDate, referenceFeatureTypeId)
        {
            try
            {
                init();
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        public FSM(
            IModel model,
            Template editItemTemplate,
            QuadriLocationalAttributeType locationalAttributeType,
            QuadriDateTime modifyDate,
            int? referenceFeatureTypeId)
            : base(model, editItemTemplate, locationalAttributeType, modifyDate, referenceFeatureTypeId)
        {
            try
            {
                init();
            }
            catch
            {
                Dispose();
                throw;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Loads the state graph, then turns the tooltip on and the select-object context menu off.
        /// clearEditing turns them back the other way.
        /// </summary>
        protected void init()
        {
            string gvFilePath = EnvironmentBase.AppPath + "\\Configuration\\FSMs\\LocatePointsOnNodeFSM.gv";
            LoadFromGv(gvFilePath);
            EditAfterFinish = true;
            EnableToolTip(true);
            enableSelectObjectContextMenu(false);
        }

        /// <summary>
        /// Setting the gvFile property reloads the graph from the given path; other properties are
        /// ignored.
        /// </summary>
        public override void OnPropertyChanged(string propName, object propValue)
        {
            if (propName == "gvFile")
            {
                LoadFromGv(propValue as string);
            }
        }

        public bool EditAfterFinish
        {
            get { return m_editAfterFinish; }
            set { m_editAfterFinish = value; }
        }
        #endregion
    }

    public class StartState : FSMStartState
    {
        public StartState()
            : base("StartState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null == fsm)
            {
                return;
            }
        }
    }

    public class InitLHPState : FSMRegularState
    {
        public InitLHPState()
            : base("InitLHPState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            // Acts only on OSG events, so other argument types leave the machine where it is.
            if ((null != fsm) && (null != args as OSGParamArgs))
            {
                // The helper is built once, on the first event that reaches this state.
                if (null == fsm.LHP)
                {
                    fsm.createLocationalHelper();
                }

                // An inactive helper ends the run through abort; otherwise the hint is shown and
                // continue is consumed.
                if (false == fsm.LHP.isActive())
                {
                    fsm.Consume("abort", null);
                }
                else
                {
                    fsm.ShowToolTip(Resources.LocatePointOnNode);
                    fsm.Consume("continue", null);
                }
            }
        }
    }

    public class CatchEntyPointState : FSMRegularState
    {
        public CatchEntyPointState()
            : base("CatchEntyPointState")
        {
        }

        /// <summary>
        /// Adds a location on the net node picked (outside lock sections) for the object to be placed on, and draws
        /// the locations.
        /// </summary>
        protected override unsafe void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            OSGParamArgs osgArgs = args as OSGParamArgs;
            if (null == fsm || null == osgArgs || null == fsm.LHP)
            {
                return;
            }
            int status = 0;
            Cyvovo.Novapoint.Core.QuadriNetNode node = fsm.getPickedNode(osgArgs, true, &status);
            // A location at offset 0.0 is added on the picked node's id. When nothing is picked,
            // the existing locations are only redrawn.
            if (null != node)
            {
                fsm.LHP.addLocation(node.NetElementId, 0.0);
            }
            fsm.LHP.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);
        }

        /// <summary>
        /// Removes the highlight when the mouse leaves a snap menu item.
        /// </summary>
        private void LeaveContextMenuItem(object sender, EventArgs e)
        {
            FSM fsm = FSM as FSM;

            if (null != fsm)
            {
                fsm.clearHighLight();
            }
        }

        private void ContextMenu_Closed(object sender, EventArgs e)
        {
        }
    }

    public class CommitState : FSMRegularState
    {
        public CommitState()
            : base("CommitState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null == fsm)
            {
                return;
            }

            IObjectItem editItem = fsm.EditItem;
            // On failure, the CommitFail event is consumed before the lock-section message is
            // shown.
            if (false == fsm.LHP.commit())
            {
                fsm.Consume("CommitFail", null);
                MessageBox.Show(Resources.CannotModifyLockSection);
            }
            else
            {
                // On success, the result goes straight to the active controller before the machine
                // moves on.
                fsm.forceSendInteractionResult();
                if (true == fsm.EditAfterFinish)
                {
                    fsm.Consume("EditRoadObject", args);
                }
                else
                {
                    fsm.Consume("exit", args);
                }
            }
        }
    }

    public class BringUpFSMState : FSMRegularState
    {
        public BringUpFSMState()
            : base("BringUpFSMState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null == fsm)
            {
                return;
            }

            FiniteStateMachine childFSM;

            int? referenceFeatureTypeId = fsm.ReferenceFeatureTypeId;
            // The child machine gets this machine's model, edit item, modify date and reference
            // feature type id, so it edits the same object. Reset then starts it with the event
            // arguments that led here.
            childFSM = new EditRoadObjectOnNodeFSM.FSM(
                                                       fsm.EditModel,
                                                       fsm.EditItem,
                                                       (QuadriDateTime)fsm.ModifyDate,
                                                       referenceFeatureTypeId);

            fsm.ActivateSubFSM(childFSM);
            childFSM.Reset(args);
        }
    }

    public class ExitState : FSMFinalState
    {
        public ExitState()
            : base("ExitState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null == fsm)
            {
                return;
            }
            // Restores the drawing, tooltip and context menu state that init changed.
            fsm.clearEditing();
        }
    }
}

/*
 * Runs the state machine that locates a turn object on a reference link. It is built on the shared
 * locate-on-ref-link base, and LoadFromGv reads its graph from a .gv file under the application's
 * Configuration\FSMs folder. StartState creates the locational helper when the FSM has none and
 * prompts for an entry point. CommitState commits through that helper and sends the interaction
 * result, then consumes "EditRoadObject" or "Exit". For "EditRoadObject" it first builds an
 * edit-road-object FSM and stores it with the feature in SubFSMInfo and RoadObject.
 * BringUpFSMState later activates that stored sub-FSM, and the final state clears editing.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.Network.LocateObjectOnRefLinkFSMBase;

namespace Cyvovo.Novapoint.Core.Network.LocateTurnObjectOnRefLinkFSM
{
    public class FSM : LocateObjectOnRefLinkFSMBase.FSM
    {
        /// <summary>
        /// These values match the literal event names that the states below pass to Consume.
        /// </summary>
        public const string EXIT_FSMEVENT = "Exit";
        public const string EDITROADOBJECT_FSMEVENT = "EditRoadObject";

        private FiniteStateMachine subFSMInfo;
        private QuadriFeatureItem roadObject;
        private bool editAfterFinish;

        public FSM(
            IModel model,
            IObjectItem editItem,
            QuadriLocationalAttributeType locationalAttributeType,
            QuadriDateTime locateDate,
            int? referenceFeatureTypeId
            )
            : base(model, editItem, locationalAttributeType, locateDate, referenceFeatureTypeId)
        {
            // If init throws, the finally block disposes the half-built FSM; there is no catch, so
            // the exception still reaches the caller.
            bool ok = false;
            try
            {
                init();
                ok = true;
            }
            finally
            {
                if (!ok)
                    Dispose(true);
            }
        }

        /// <summary>
        /// Loads the graph before the tooltip and menu settings are applied. EditAfterFinish
        /// defaults to true, so a successful commit goes on to editing unless a caller turns it
        /// off.
        /// </summary>
        protected void init()
        {
            String gvFile = EnvironmentBase.AppPath + "\\Configuration\\FSMs\\LocateTurnObjectOnRefLinkFSM.gv";
            LoadFromGv(gvFile);
            EnableToolTip(true);
            this.enableSelectObjectContextMenu(false);
            EditAfterFinish = true;
        }

        /// <summary>
        /// A "gvFile" property reloads the graph from the given path; any other property is ignored
        /// and base is not called. A value that is not a string reaches LoadFromGv as null.
        /// </summary>
        public override void OnPropertyChanged(string propName, object propValue)
        {
            if (propName == "gvFile")
            {
                LoadFromGv(propValue as string);
            }
        }

        public override void clearEditing()
        {
            base.clearEditing();
        }

        public FiniteStateMachine SubFSMInfo
        {
            get { return subFSMInfo; }
            set { subFSMInfo = value; }
        }

        public QuadriFeatureItem RoadObject
        {
            get { return roadObject; }
            set { roadObject = value; }
        }

        public bool EditAfterFinish
        {
            get { return editAfterFinish; }
            set { editAfterFinish = value; }
        }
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
            if (null != fsm)
            {
                // The helper is created only when args are given and no helper exists yet, so
                // re-entering this state keeps the existing one.
                if (null != args && null==fsm.LHP)
                {
                    fsm.createLocationalHelper();
                }
                fsm.ShowToolTip(Resources.LocateEntryPoint);
            }
        }
    };

    public class CatchEntyPointState : FSMRegularState
    {
        public CatchEntyPointState()
            : base("CatchEntyPointState")
        {
        }

        /// <summary>
        /// Clears any highlight when the pointer leaves a context-menu item.
        /// </summary>
        private void LeaveContextMenuItem(object sender, EventArgs e)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                fsm.clearHighLight();
            }
        }

        private void ContextMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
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
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                // The as-cast yields null when EditItem is not a QuadriFeatureItem, and that null
                // is what RoadObject receives further down.
                QuadriFeatureItem feature = fsm.EditItem as QuadriFeatureItem;

                // When the commit fails, the FSM moves to exit before the message is shown, so
                // editing is already cleared while the box is open.
                if (!fsm.LHP.commit())
                {
                    fsm.Consume("Exit", null);
                    MessageBox.Show(Resources.CannotModifyLockSection);
                    return;
                }

                // The result is sent before the follow-up edit FSM is built, so the caller
                // receives it whether or not editing follows.
                fsm.forceSendInteractionResult();

                if (fsm.EditAfterFinish)
                {
                    int? locationalFeatureTypeId = fsm.ReferenceFeatureTypeId;
                    // The sub-FSM gets the same model, item, date, reference feature type id and
                    // locational attribute type that this FSM used, so editing continues on the
                    // object just located.
                    EditRoadObjectFSM.FSM subFsm = new EditRoadObjectFSM.FSM(
                            fsm.EditModel,
                            fsm.EditItem,
                            (QuadriDateTime)fsm.ModifyDate,
                            locationalFeatureTypeId,
                            fsm.LocationalAttributeType);

                    // SubFSMInfo and RoadObject are stored before Consume so that BringUpFSMState,
                    // reached through "EditRoadObject", can find them.
                    fsm.SubFSMInfo = subFsm;

                    fsm.RoadObject = feature;
                    fsm.Consume("EditRoadObject", args);
                }
                else
                {
                    fsm.Consume("Exit", null);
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
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {

                // Clears this FSM's editing state before handing over, so it does not stay active
                // beside the sub-FSM.
                fsm.clearEditing();

                fsm.ActivateSubFSM(fsm.SubFSMInfo);
                // Expects SubFSMInfo to have been set by CommitState; the sub-FSM is reset with
                // the same args that triggered this state.
                fsm.SubFSMInfo.Reset(args);

                OsgEditingBaseFSM.FSM 
                    edFsm = ApplicationBase.Instance.FsmManager.Current as OsgEditingBaseFSM.FSM;
                // When the manager's current FSM is an editing FSM, it is pointed at the road
                // object kept from the commit.
                if (edFsm != null)
                {
                    edFsm.EditItem = fsm.RoadObject;
                }

            }
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class ExitLocateTurnObjectOnRefLinkState : FSMFinalState
    {
        public ExitLocateTurnObjectOnRefLinkState()
            : base("ExitLocateTurnObjectOnRefLinkState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                fsm.clearEditing();
            }
        }
    }
}

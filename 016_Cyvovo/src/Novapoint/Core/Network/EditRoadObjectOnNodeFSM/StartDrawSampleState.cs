using Cyvovo.Core.UI;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Application;
using Cyvovo.Core.FSM;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.Modeler;

namespace Cyvovo.Novapoint.Core.Network.EditRoadObjectOnNodeFSM
{
    /// <summary>
    /// The starting state of FSM.
    /// </summary>
    internal class StartDrawSampleState : FSMStartState
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public StartDrawSampleState()
            : base("StartDrawSampleState")
        {
        }

        /// <summary>
        /// Checks the machine can edit on the active model, makes the locational helper on the object edited (once)
        /// with the object's place on its node as the grip held, draws it and waits for the user.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null == fsm || null == fsm.EditItem)
            {
                return;
            }
            fsm.initializeCanActiveState();
            if (!ReferenceEquals(this, fsm.CurrentState))
            {
                return;
            }
            fsm.enableSelectObjectContextMenu(false);
            if (null == fsm.Lhp)
            {
                fsm.createLocationalHelper();
                fsm.otsid2vobForMainLocInfoOnEditing();
            }
            fsm.Lhp.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);
            fsm.ShowToolTip(Resources.EditRoadObjectOnNode);
            fsm.Consume("drawn_already", args);
        }
    }
}

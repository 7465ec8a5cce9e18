/*
 * Acts as the final state of road-object editing: it clears the editing data, drops the edited
 * item and destroys the locational helper, in that order, then turns object highlighting back on
 * even when the machine cast fails.
 */
using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Wizard;
using log4net;
using OSGEditing;

namespace Cyvovo.Novapoint.Core.Network.EditRoadObjectFSM
{
	internal class ExitEditingState : FSMFinalState
	{
        public ExitEditingState()
            : base("ExitEditingState")
		{
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                fsm.clearEditing();
                fsm.EditItem = null;
                fsm.destroyLocationalHelper();
            }
            OsgEditionHelper.EnableHighlight(true);
        }
	}
}

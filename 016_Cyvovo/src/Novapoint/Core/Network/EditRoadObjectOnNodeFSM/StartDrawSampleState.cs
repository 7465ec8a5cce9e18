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

       
    }
}

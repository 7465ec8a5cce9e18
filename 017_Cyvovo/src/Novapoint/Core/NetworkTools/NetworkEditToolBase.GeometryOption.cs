using System.Linq;
using Cyvovo.Novapoint.Core.Network.Interactions;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    public abstract partial class NetworkEditToolBase
    {
        /// <summary>
        /// Gives the edit controllers the shortest geometry a link may get, from the geometry settings (none when
        /// that check is off): a split, move or edit that would leave a shorter piece is refused.
        /// </summary>
        protected void UpdateGeometryOption()
        {
            double minGeometricLength = Options.NetworkSettings.GeometryOption.HasMinGeometricLength ? Options.NetworkSettings.GeometryOption.MinGeometricLength : 0.0;
            if (m_editNetworkTool?.InteractionController is EditRoadNetworkInteractionController editCtrl)
                editCtrl.MinGeometricLength = minGeometricLength;
            foreach (var ctrl in Tools.OfType<InteractionTool>().Select(tool => tool.InteractionController).OfType<RefLinkEditingInteractionControllerBase>())
                ctrl.MinGeometricLength = minGeometricLength;
        }
    }
}

/*
 * Keeps a position value passed to its constructor in a private field; the class defines no
 * members that read it.
 */
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.Network.Interactions;
using Cyvovo.Novapoint.Core.Tools;

namespace Cyvovo.Novapoint.Core.Network
{
	class PositionMatcher
	{
		private double position;

        public PositionMatcher(double position)
        {
            this.position = position;
        }
	}
}

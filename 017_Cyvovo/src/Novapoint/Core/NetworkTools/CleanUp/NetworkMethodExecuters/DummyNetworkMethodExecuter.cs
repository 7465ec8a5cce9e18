/*
 * Cleanup method with no parameters and no effect: Options returns null, running it leaves the net
 * elements untouched, and saving or restoring options writes and reads nothing.
 */
using System.Xml;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.NetworkTools.CleanUp.Options;


namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp.NetworkMethodExecuters
{
    class DummyNetworkMethodExecuter : NetworkMethodExecuter
    {
        public override ICleanupParameters Options
        {
            get { return null; }
        }

        public override string Name
        {
            get { return "I do nothing :)"; }
        }

        public override void RunCleanup(QuadriNetElementSet netElementsToClean) { }

        public override void RestoreOptions(XmlElement cleanUpMethodNode) { }

        public override void SaveOptions(XmlWriter theWriter) { }
    }
}

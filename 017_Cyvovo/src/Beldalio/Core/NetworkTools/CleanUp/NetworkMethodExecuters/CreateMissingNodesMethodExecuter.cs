/*
 * Cleanup method that creates missing nodes for the given net elements; it has no settings, so
 * Options is null and nothing is saved or restored.
 */
namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp.NetworkMethodExecuters
{
    using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

    using System.Xml;
    using Cyvovo.Core.Model;

    internal class CreateMissingNodesMethodExecuter : NetworkMethodExecuter
    {
        public override ICleanupParameters Options
        {
            get
            {
                return null;
            }
        }

        public override string Name
        {
            get
            {
                return Resources.MethodCreateMissingNodes;
            }
        }

        /// <summary>
        /// Brackets the topology call with BeginUpdate and EndUpdate on the active model taken from
        /// Binder.Current.
        /// </summary>
        public override void RunCleanup(QuadriNetElementSet netElementsToClean)
        {
            Binder.Current.ActiveModel.BeginUpdate();

            TopologyCleaner.createMissingNodes(netElementsToClean);

            Binder.Current.ActiveModel.EndUpdate();
        }

        public override void RestoreOptions(XmlElement cleanUpMethodNode)
        {
        }

        public override void SaveOptions(XmlWriter theWriter)
        {
        }

        public CreateMissingNodesMethodExecuter()
        {
        }
    }
}

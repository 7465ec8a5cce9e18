/*
 * Parameterless cleanup method that removes unnecessary RefLink parts from the given net elements.
 * The topology cleaner runs between BeginUpdate and EndUpdate on the binder's active model;
 * Options returns null and the XML save and restore methods do nothing.
 */
using System.Xml;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.NetworkTools.CleanUp;
using QCBinder = Cyvovo.Novapoint.Core.Binder;

namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp.NetworkMethodExecuters
{
    class RemoveUnecessaryRefLinkPartsMethodExecuter : NetworkMethodExecuter
    {
        public override ICleanupParameters Options
        {
            get { return null; }
        }

        public override string Name
        {
            get { return Resources.MethodRemoveUnecessaryReflinkParts; }
        }

        public override void RunCleanup(QuadriNetElementSet netElementsToClean)
        {
            QCBinder.Current.ActiveModel.BeginUpdate();
            TopologyCleaner.removeUnecessaryRefLinkParts(netElementsToClean);
            QCBinder.Current.ActiveModel.EndUpdate();
        }

        public override void RestoreOptions(XmlElement cleanUpMethodNode)
        {

        }

        public override void SaveOptions(XmlWriter theWriter)
        {

        }
    }
}

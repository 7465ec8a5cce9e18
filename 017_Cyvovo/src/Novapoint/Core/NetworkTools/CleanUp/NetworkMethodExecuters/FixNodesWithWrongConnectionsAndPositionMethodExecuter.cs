/*
 * Cleanup method that fixes nodes with wrong connections and position in a set of net elements,
 * controlled by one boolean option stored as a nested XML element. RunCleanup passes that flag to
 * the topology cleaner inside an update on the binder's active model. SaveOptions and
 * RestoreOptions write and read the same two tag names, so renaming either makes settings saved
 * earlier unreadable.
 */
using System.Xml;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.NetworkTools.CleanUp.Options;
using QCBinder = Cyvovo.Novapoint.Core.Binder;


namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp.NetworkMethodExecuters
{
    class FixNodesWithWrongConnectionsAndPositionMethodExecuter : NetworkMethodExecuter
    {
        /// <summary>
        /// Options instance owned by this executer; Options returns this same object, so edits made
        /// through it are what RunCleanup and SaveOptions see.
        /// </summary>
        FixNodesWithWrongConnectionsAndPositionOptions m_options;

        readonly string FIXNODESWITHWRONGCONNECTIONSANDPOSITIONMETHODEXECUTER_TAG = "FixNodesWithWrongConnectionsAndPositionMethodExecuter";
        readonly string ALLOWNODESBETWEENREFLINKPARTS_TAG = "AllowNodesBetweenRefLinkParts";

        public FixNodesWithWrongConnectionsAndPositionMethodExecuter()
        {
            m_options = new FixNodesWithWrongConnectionsAndPositionOptions();
        }

        public override ICleanupParameters Options
        {            
            get { return m_options; }
        }

        public override ICleanupParameterEditor DetaultParameterEditor
        {
            get { return new FixNodesWithWrongConnectionsAndPositionOptionsEditor(); }
        }

        public override string Name
        {
            get { return Resources.MethodFixNodesWithWrongConnectionsAndPosition; }
        }

        public override void RunCleanup(QuadriNetElementSet netElementsToClean)
        {
            QCBinder.Current.ActiveModel.BeginUpdate();
            TopologyCleaner.fixNodesWithWrongConnectionsAndPosition(netElementsToClean, m_options.AllowNodesBetweenRefLinkParts);
            QCBinder.Current.ActiveModel.EndUpdate();
        }

        public override void RestoreOptions(XmlElement cleanUpMethodNode)
        {
            var quaverUpdaterNode = cleanUpMethodNode.SelectSingleNode(FIXNODESWITHWRONGCONNECTIONSANDPOSITIONMETHODEXECUTER_TAG) as XmlElement;
            XmlNode allowNodesBetweenRefLinkPartsTag = quaverUpdaterNode?.SelectSingleNode(ALLOWNODESBETWEENREFLINKPARTS_TAG);
            // A missing executer element or a missing flag element leaves the current option value
            // unchanged.
            if (allowNodesBetweenRefLinkPartsTag == null) { return; }
            // bool.Parse accepts True or False in any case, with surrounding whitespace, which
            // covers the text SaveOptions writes with bool.ToString; any other text throws
            // FormatException.
            m_options.AllowNodesBetweenRefLinkParts = bool.Parse(allowNodesBetweenRefLinkPartsTag.InnerText);
        }

        public override void SaveOptions(XmlWriter theWriter)
        {
            theWriter.WriteStartElement(FIXNODESWITHWRONGCONNECTIONSANDPOSITIONMETHODEXECUTER_TAG);
            theWriter.WriteElementString(ALLOWNODESBETWEENREFLINKPARTS_TAG, m_options.AllowNodesBetweenRefLinkParts.ToString());
            theWriter.WriteEndElement();
        }
    }
}

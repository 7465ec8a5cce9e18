/*
 * Cleanup method that splits RefLink parts at intersections, with a boolean SplitReflinkPart flag
 * and an integer SplitDate as options. RunCleanup passes both to the topology cleaner inside an
 * update on the binder's active model. SaveOptions nests both values as text elements under one
 * executer element, and RestoreOptions reads each one on its own, so a file holding only one of
 * them still restores that one.
 */
using System;
using System.Xml;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.NetworkTools.CleanUp.Options;
using QCBinder = Cyvovo.Novapoint.Core.Binder;

namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp.NetworkMethodExecuters
{
    class SplitRefLinkPartsAtIntersectionMethodExecuter : NetworkMethodExecuter
    {
        readonly SplitRefLinkPartsAtIntersectionOptions m_options;

        readonly string SPLITREFLINKPARTSATINTERSECTIONMETHODEXECUTER_TAG = "SplitRefLinkPartsAtIntersectionMethodExecuter";
        readonly string SPLITREFLINKPART_TAG = "SplitReflinkPart";
        readonly string SPLITDATE_TAG = "SplitDate";

        public SplitRefLinkPartsAtIntersectionMethodExecuter()
        {
            m_options = new SplitRefLinkPartsAtIntersectionOptions();
        }

        public override ICleanupParameters Options
        {            
            get { return m_options; }
        }

        public override ICleanupParameterEditor DetaultParameterEditor
        { 
            get { return new SplitRefLinkPartsAtIntersectionOptionsEditor(); }
        }

        public override string Name
        {
            get { return Resources.MethodSplitReflinkPartsAtIntersection; }
        }

        public override void RunCleanup(QuadriNetElementSet netElementsToClean)
        {
            QCBinder.Current.ActiveModel.BeginUpdate();
            TopologyCleaner.splitRefLinkPartsAtIntersection(netElementsToClean, m_options.SplitReflinkPart, m_options.SplitDate);
            QCBinder.Current.ActiveModel.EndUpdate();
        }

        public override void RestoreOptions(XmlElement cleanUpMethodNode)
        {
            var quaverUpdaterNode = cleanUpMethodNode.SelectSingleNode(SPLITREFLINKPARTSATINTERSECTIONMETHODEXECUTER_TAG) as XmlElement;
            
            // When quaverUpdaterNode is null the ?. operator yields null for each lookup, so that
            // option keeps its current value.
            XmlNode splitReflinkPartTag = quaverUpdaterNode?.SelectSingleNode(SPLITREFLINKPART_TAG);
            if (splitReflinkPartTag != null)
            {
                // Convert.ToBoolean parses the True or False text written by bool.ToString; other
                // text throws FormatException.
                m_options.SplitReflinkPart = System.Convert.ToBoolean(splitReflinkPartTag.InnerText);
            }
            
            XmlNode splitDateTag = quaverUpdaterNode?.SelectSingleNode(SPLITDATE_TAG);
            if (splitDateTag != null)
            {
                // Convert.ToInt32 reads back the digits SaveOptions wrote, e.g. "42" restores 42;
                // non-numeric text throws FormatException and a value beyond the Int32 range
                // throws OverflowException.
                m_options.SplitDate = System.Convert.ToInt32(splitDateTag.InnerText);
            }
        }

        public override void SaveOptions(XmlWriter theWriter)
        {
            theWriter.WriteStartElement(SPLITREFLINKPARTSATINTERSECTIONMETHODEXECUTER_TAG);
                theWriter.WriteElementString(SPLITREFLINKPART_TAG, m_options.SplitReflinkPart.ToString());
                theWriter.WriteElementString(SPLITDATE_TAG, m_options.SplitDate.ToString());                                
            theWriter.WriteEndElement();
        }
    }
}

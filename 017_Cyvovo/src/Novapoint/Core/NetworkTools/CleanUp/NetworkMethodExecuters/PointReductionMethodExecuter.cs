/*
 * Cleanup method that reduces the points of net elements within a tolerance and reports, for each
 * element, whether the result differs. RunCleanup brackets the topology cleaner call in an update
 * on the binder's active model, then writes one user-log info entry for each element in the
 * returned dictionary. The tolerance is stored as an invariant-culture number inside its own XML
 * element, which RestoreOptions reads back.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.NetworkTools.CleanUp.Options;
using QCBinder = Cyvovo.Novapoint.Core.Binder;


namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp.NetworkMethodExecuters
{
    class PointReductionMethodExecuter : NetworkMethodExecuter
    {
        readonly PointReductionOptions m_options;

        readonly string POINTREDUCTIONMETHODEXECUTER_TAG = "PointReductionMethodExecuter";
        readonly string TOLERANCE_TAG = "Tolerance";

        public PointReductionMethodExecuter()
        {
            m_options = new PointReductionOptions();
        }

        public override ICleanupParameters Options
        {            
            get { return m_options; }
        }

        public override ICleanupParameterEditor DetaultParameterEditor
        {
            get { return new PointReductionOptionsEditor(); }
        }

        public override string Name
        {
            get { return Resources.MethodPointReduction; }
        }

        public override void RunCleanup(QuadriNetElementSet netElementsToClean)
        {
            QCBinder.Current.ActiveModel.BeginUpdate();
            // Each dictionary value holds two integers that are compared and passed to the
            // message, e.g. (12, 5) logs NetElementReduced with the element id, 12 and 5, while
            // (7, 7) logs NetElementUnchanged with only the id.
            Dictionary<QuadriNetElementItem, KeyValuePair<int, int>> resultDictionary = TopologyCleaner.pointReduction(netElementsToClean, m_options.Tolerance);
            QCBinder.Current.ActiveModel.EndUpdate();

            IUserLog userLogger = ApplicationBase.GetUserLogger(GetType());
            foreach(var item in resultDictionary)
            {
                bool hasBeenModified = item.Value.Key != item.Value.Value;
                // Each log item carries the net element as its Item, tying the entry to that
                // element.
                userLogger.Info(new UserLogItem(0,
                                                hasBeenModified ? string.Format(Resources.NetElementReduced, item.Key.NetElementId, item.Value.Key, item.Value.Value)
                                                                : string.Format(Resources.NetElementUnchanged, item.Key.NetElementId)) { Item = item.Key });
            }   
        }

        public override void RestoreOptions(XmlElement cleanUpMethodNode)
        {
            var quaverUpdaterNode = cleanUpMethodNode.SelectSingleNode(POINTREDUCTIONMETHODEXECUTER_TAG) as XmlElement;

            XmlNode toleranceTag = quaverUpdaterNode?.SelectSingleNode(TOLERANCE_TAG);
            if (toleranceTag == null) { return; }

            // Invariant culture on both parse and write keeps a decimal point, e.g. 0.5, readable
            // whatever the machine's regional settings; a malformed value throws FormatException.
            double tolerance = double.Parse(toleranceTag.InnerText, CultureInfo.InvariantCulture);
            m_options.Tolerance = tolerance;
        }

        public override void SaveOptions(XmlWriter theWriter)
        {
            theWriter.WriteStartElement(POINTREDUCTIONMETHODEXECUTER_TAG);
            theWriter.WriteElementString(TOLERANCE_TAG, m_options.Tolerance.ToString(CultureInfo.InvariantCulture));
            theWriter.WriteEndElement();
        }
    }
}

/*
 * Holds the settings of a feature classification tool: the last chosen classification node, the
 * set of resulting features, a running-number mode for each of the functional, constructive and
 * component levels, a same-location tolerance, and a classification node kept as a list of
 * category/code pairs. Each running number is one int that also encodes its mode: -1 means
 * auto-detect, any value below -1 means use existing, and any other value is the number itself.
 * SetClassificationNode records the pairs from a node up through its parents.
 * GetClassificationNode returns a cached node, or rebuilds it from those pairs through a
 * FeatureCatalogCustomization lookup.
 */
using System.Collections.Generic;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    public class FeatureClassificationToolOptions : ToolOptions
    {
        /// <summary>
        /// The values set here match the field initializers. The path field is assigned directly
        /// rather than through ClassificationNodePath, so m_classificationNode is not touched.
        /// </summary>
        public override void Reset()
        {
            m_lastSelectedNode = null;
            m_resultingFeatures.Clear();
            m_funcRunningNumber = 1;
            m_constructiveRunningNumber = 1;
            m_comRunningNumber = -1;
            m_increasingRNToNorth = true;
            m_useSameRNForObjAtSameNetLoc = false;
            m_sameNetLocTol = 0.1;
            m_classificationNodePath = null;
        }

        #region options

        GenericClassificationNode m_lastSelectedNode;
        public GenericClassificationNode LastSelectedClassificationNode
        {
            get
            {
                return m_lastSelectedNode;
            }
            set
            {
                m_lastSelectedNode = value;
            }
        }

        bool m_useSameRNForObjAtSameNetLoc;
        public bool UseSameRNForObjAtSameNetLoc
        {
            get
            {
                return m_useSameRNForObjAtSameNetLoc;
            }
            set
            {
                m_useSameRNForObjAtSameNetLoc = value;
            }
        }

        double m_sameNetLocTol = 0.1;
        public double SameNetLocTol
        {
            get
            {
                return m_sameNetLocTol;
            }
            set
            {
                m_sameNetLocTol = value;
            }
        }

        /// <summary>
        /// The set object is never replaced, and Reset only empties it, so a reference taken from
        /// ResultingFeatures keeps seeing later contents.
        /// </summary>
        readonly HashSet<QuadriFeatureItem> m_resultingFeatures = new HashSet<QuadriFeatureItem>();
        public HashSet<QuadriFeatureItem> ResultingFeatures
        {
            get
            {
                return m_resultingFeatures;
            }
        }

        /// <summary>
        /// An encoded value: -1 means auto-detect, below -1 means use existing (the setter methods
        /// store -2), and anything else is the running number used.
        /// </summary>
        int m_funcRunningNumber = 1; // default 01
        public bool IsAutoDetectFunctionalRN
        {
            get
            {
                return m_funcRunningNumber == -1;
            }
        }
        public bool IsUseExistingFunctionalRN
        {
            get
            {
                return m_funcRunningNumber < -1;
            }
        }
        public void SetAutoDetectFunctionRN()
        {
            m_funcRunningNumber = -1;
        }
        public void SetUseExistingFunctionRN()
        {
            m_funcRunningNumber = -2;
        }
        /// <summary>
        /// The setter stores the raw value, so it can change the mode as well; for example,
        /// assigning -3 makes IsUseExistingFunctionalRN true.
        /// </summary>
        public int FunctionalRN
        {
            get { return m_funcRunningNumber; }
            set
            {
                m_funcRunningNumber = value;
            }
        }

        /// <summary>
        /// Uses the same encoding as m_funcRunningNumber and also starts at 1.
        /// </summary>
        int m_constructiveRunningNumber = 1; // default 01
        public bool IsAutoDetectConstructiveRN
        {
            get
            {
                return m_constructiveRunningNumber == -1;
            }
        }
        public bool IsUseExistingConstructiveRN
        {
            get
            {
                return m_constructiveRunningNumber < -1;
            }
        }
        public void SetAutoDetectConstructiveRN()
        {
            m_constructiveRunningNumber = -1;
        }
        public void SetUseExistingConstructiveRN()
        {
            m_constructiveRunningNumber = -2;
        }
        public int ConstructiveRN
        {
            get { return m_constructiveRunningNumber; }
            set
            {
                m_constructiveRunningNumber = value;
            }
        }

        /// <summary>
        /// Starts at -1, so the component level begins in auto-detect mode, unlike the functional
        /// and constructive levels.
        /// </summary>
        int m_comRunningNumber = -1;
        public bool IsAutoDetectComponentRN
        {
            get
            {
                return m_comRunningNumber == -1;
            }
        }
        public bool IsUseExistingComponentRN
        {
            get
            {
                return m_comRunningNumber < -1;
            }
        }
        public void SetAutoDetectComponentRN()
        {
            m_comRunningNumber = -1;
        }
        public void SetUseExistingComponentRN()
        {
            m_comRunningNumber = -2;
        }
        public int ComponentRN
        {
            get { return m_comRunningNumber; }
            set
            {
                m_comRunningNumber = value;
            }
        }

        bool m_increasingRNToNorth = true;
        public bool IncreasingRNToNorth
        {
            get { return m_increasingRNToNorth; }
            set
            {
                m_increasingRNToNorth = value;
            }
        }

        /// <summary>
        /// An empty list counts the same as no path.
        /// </summary>
        public bool HasClassificationNodePath
        {
            get
            {
                return m_classificationNodePath is not null && m_classificationNodePath.Count > 0;
            }
        }
        /// <summary>
        /// Holds (categoryIdentifier, code) pairs. Index 0 is the node given to
        /// SetClassificationNode, followed by its parents in order.
        /// </summary>
        System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> m_classificationNodePath = null;
        public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> ClassificationNodePath
        {
            get
            {
                return m_classificationNodePath;
            }
            set
            {
                m_classificationNodePath = value;
                // Dropping the cached node makes the next GetClassificationNode call resolve the
                // node again from the new path.
                m_classificationNode = null;
            }
        }
        public void SetClassificationNode(GenericClassificationNode node)
        {
            m_classificationNode = node;
            // The existing list object is cleared and refilled, so any reference obtained from
            // ClassificationNodePath changes too. A null node leaves an empty list, or null if no
            // list existed.
            if (m_classificationNodePath is not null)
            {
                m_classificationNodePath.Clear();
            }
            if (node is not null)
            {
                if (m_classificationNodePath is null)
                {
                    m_classificationNodePath = new List<KeyValuePair<string, string>>();
                }
                // For node C with parent B, whose parent A has no parent, the list becomes [C, B,
                // A].
                do
                {
                    m_classificationNodePath.Add(new KeyValuePair<string, string>(node.categoryIdentifier, node.code));
                    node = node.parent;
                } while (node is not null);
            }
        }
        public GenericClassificationNode GetClassificationNode(FeatureCatalogCustomization custFC)
        {
            if (m_classificationNode is not null)
            {
                return m_classificationNode;
            }
            // With no cached node, this returns null when there is no path or no catalog to
            // search.
            if (m_classificationNodePath is null || m_classificationNodePath.Count == 0 || custFC is null)
            {
                return null;
            }
            // The first pair's code, which belongs to the node itself, is passed as rootCode. The
            // remaining pairs form a category-to-code dictionary.
            string rootCode = m_classificationNodePath[0].Value;
            var path = new Dictionary<string, string>();
            for (int i = 1; i < m_classificationNodePath.Count; i++)
            {
                var kv = m_classificationNodePath[i];
                // When two parents share a category identifier, only the first one met is kept,
                // which is the one closer to the node.
                if (!path.ContainsKey(kv.Key))
                {
                    path.Add(kv.Key, kv.Value);
                }
            }
            // A null result is cached as null, so the next call tries the lookup again.
            m_classificationNode = custFC.FindNodeByCode(rootCode, path);
            return m_classificationNode;
        }
        GenericClassificationNode m_classificationNode;
        #endregion
    }
}

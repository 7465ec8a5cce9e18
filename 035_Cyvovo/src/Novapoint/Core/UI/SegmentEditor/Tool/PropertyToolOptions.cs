/*
 * Holds the features produced by a PropertyTool session in a HashSet, so repeated additions
 * collapse to one entry. LoadResultFeatures replaces the set with the features matched by the
 * result query of the task definition's last execution. It leaves the set empty when the
 * definition, execution, query or feature set is null.
 */
using System.Collections.Generic;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Tools;
 
using Cyvovo.Core.Model;


namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Tool
{
    public class PropertyToolOptions : ToolOptions
    {
        public override void Reset()
        {
            // The set is cleared in place, so a reference obtained from ResultFeatures stays
            // valid.
            m_resultFeatures.Clear();
        }

        public HashSet<QuadriFeatureItem> ResultFeatures
        { get { return m_resultFeatures; } }

        /// <summary>
        /// Items that are not QuadriFeatureItem are ignored.
        /// </summary>
        public void AddObject(IObjectItem item)
        {
            QuadriFeatureItem feature = item as QuadriFeatureItem;
            if (feature != null)
            {
                m_resultFeatures.Add(feature);
            }
        }

        public void LoadResultFeatures(QuadriTaskDefinition taskDef)
        {
            // Cleared first, so features from an earlier load never survive into the new one.
            m_resultFeatures.Clear();

            QuadriTaskExecution execution = (taskDef != null) ? taskDef.LastExecution : null;
            if (execution != null)
            {
                QuadriFeatureQuery query = execution.ResultQuery;
                if (query != null)
                {
                    QuadriModel model = taskDef.Model;
                    QuadriFeatureSet fSet = (QuadriFeatureSet)model.Project.GetFeatures(query, true);
                    if (fSet != null)
                    {
                        // Features are read by index over the whole set, from 0 to Count - 1.
                        for (int i = 0; i < fSet.Count; i++ )
                        {
                            QuadriFeatureItem feature = fSet.GetItemFromIndex(i);
                            m_resultFeatures.Add(feature);
                        }
                    }
                }
            }
        }
        private HashSet<QuadriFeatureItem> m_resultFeatures = new HashSet<QuadriFeatureItem>();
    }
}

/*
 * Holds two feature sets for the property tool: features touched during the session and features
 * that count as the task's own objects. The tool's data-manager handlers add and remove entries,
 * while SetLastSelObjects, SetTaskObjects and LoadResultFeatures replace a set from a feature set
 * or query. Objects that are not features are ignored, and the hash sets make repeated adds
 * harmless.
 */
using System.Collections.Generic;

using Cyvovo.Core;
using Cyvovo.Core.Model;
using Cyvovo.Core.Properties;
using Cyvovo.Core.Tools;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;


namespace Cyvovo.Beldalio.Core.UI.PropertyEditor.Tool
{
    public class AddPropertyToolOptions : ToolOptions
    {
        private HashSet<QuadriFeatureItem> m_lastSelFeatures = new HashSet<QuadriFeatureItem>();
        private HashSet<QuadriFeatureItem> m_taskObjects = new HashSet<QuadriFeatureItem>();

        public override void Reset()
        {
            m_lastSelFeatures.Clear();
            m_taskObjects.Clear();
        }
        
        public HashSet<QuadriFeatureItem> LastSelectedFeatures => m_lastSelFeatures;
        public HashSet<QuadriFeatureItem> TaskObjects => m_taskObjects;

        /// <summary>
        /// Every feature goes into the last-selected set, but only new ones also become task
        /// objects. Example: an update event adds to the first set alone, while an add event adds
        /// to both.
        /// </summary>
        public void AddObject(IObjectBase item, bool isNew)
        {
            QuadriFeatureItem newFeature = item as QuadriFeatureItem;
            if (newFeature != null)
            {
                m_lastSelFeatures.Add(newFeature);
                if (isNew)
                    m_taskObjects.Add(newFeature);
            }
        }

        public void AddObjects(ObjectCollection objs, bool isNew)
        {
            foreach (IObjectBase obj in objs)
            {
                AddObject(obj, isNew);
            }
        }

        /// <summary>
        /// Removes each feature from both sets, so a deleted feature drops out of the task result
        /// as well.
        /// </summary>
        public void RemoveObjects(ObjectCollection objs)
        {
            foreach (IObjectBase obj in objs)
            {
                QuadriFeatureItem fs = obj as QuadriFeatureItem;

                if (fs != null)
                {
                    m_lastSelFeatures.Remove(fs);
                    m_taskObjects.Remove(fs);
                }
            }
        }

        public void SetLastSelObjects(QuadriFeatureSet fSet)
        {
            // Cleared first so the set reflects only the given feature set.
            m_lastSelFeatures.Clear();

            for (int i = fSet.Count - 1; i >= 0; --i) //Put lastS feature items on top
            {
                m_lastSelFeatures.Add(fSet.GetItemFromIndex(i));
            }
        }

        public void SetTaskObjects(QuadriFeatureQuery query, QuadriModel model)
        {
            // The query's features from the project replace the previous task objects entirely.
            QuadriFeatureSet fSet = model.Project.GetFeatures(query, true);

            m_taskObjects.Clear();
            for (int i = fSet.Count - 1; i >= 0; --i)
                m_taskObjects.Add(fSet.GetItemFromIndex(i));
        }

        /// <summary>
        /// Reloads task objects from the result query of the task definition's last execution. With
        /// no definition, execution or query, the set is left as it is.
        /// </summary>
        public void LoadResultFeatures(QuadriTaskDefinition taskDef)
        {
            var exe = taskDef?.LastExecution;
            if (exe != null)
            {
                var query = exe.ResultQuery;
                if (query != null)
                {
                    var model = taskDef.Model;
                    SetTaskObjects(query, model);
                }
            }
        }
    }
}

/*
 * Holds per-session state for the classification location tool: the current date and model,
 * optional default code and description tables keyed by feature type id, and a set of resulting
 * features. Reset sets the date to now and clears the rest.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Core.Tools;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    public class ClassificationLocationToolOptions : ToolOptions
    {
        /// <summary>
        /// Readonly and cleared in place, so the set returned by ResultingFeatures stays the same
        /// object across Reset.
        /// </summary>
        private readonly HashSet<QuadriFeatureItem> m_resultingFeatures = new HashSet<QuadriFeatureItem>();
        private QuadriDateTime m_currentDate;
        private QuadriModel m_currentModel;

        public Dictionary<int, string> DefaultLocationFeatureCodes;
        public Dictionary<int, string> DefaultLocationFeatureDecriptions;

        public override void Reset()
        {
            // The date is set to the current local time rather than cleared.
            m_currentDate = new QuadriDateTime(DateTime.Now);
            m_currentModel = null;
            DefaultLocationFeatureCodes = null;
            DefaultLocationFeatureDecriptions = null;
            m_resultingFeatures.Clear();
        }

        public QuadriDateTime CurrentDate
        {
            get => m_currentDate; 
            set => m_currentDate = value;
        }

        public QuadriModel CurrentModel
        {
            get => m_currentModel;
            set => m_currentModel = value;
        }

        /// <summary>
        /// Null whenever no model is set.
        /// </summary>
        public QuadriProject CurrentProject => m_currentModel?.Project;
        public HashSet<QuadriFeatureItem> ResultingFeatures => m_resultingFeatures;


        public string GetDefCodeDescription(int featureTypeId)
        {
            // Returns null both when no table is loaded and when the id is absent, so callers
            // cannot tell the two cases apart.
            if (DefaultLocationFeatureDecriptions == null)
                return null;

            if (DefaultLocationFeatureDecriptions.TryGetValue(featureTypeId, out string description))
                return description;

            return null;
        }
    }
}

/*
 * Defines how candidate features are fetched for a ref link while the network is walked, and which
 * branch the walk should favour. OneFeatureTypeNavigateOptions limits the fetch to a single
 * feature type, building its query on first use and reusing it until the type changes.
 */
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks.TopoNumbering
{
    public abstract class NavigateOptions
    {

        /// <summary>
        /// Favours the main branch unless set otherwise, as the Sekvens preset does.
        /// </summary>
        public NavigatePriority Priority = NavigatePriority.MainBranch;
        public abstract QuadriFeatureSet GetFeatures(QuadriRefLink refLink); //Fetched features are candidates for the branch

    }
    public class OneFeatureTypeNavigateOptions : NavigateOptions
    {
        int m_featureTypeId = 0;
        /// <summary>
        /// Query built on first use; set back to null whenever the feature type changes, so the
        /// next GetSelection rebuilds it.
        /// </summary>
        QuadriFeatureQuery m_cachedSel = null;
        public OneFeatureTypeNavigateOptions(int fTypeId = 0)
        {
            m_featureTypeId = fTypeId;
        }
        public int FeatureTypeId
        {
            get
            {
                return m_featureTypeId;
            }
            set
            {
                if (m_featureTypeId != value)
                {
                    m_featureTypeId = value;
                    m_cachedSel = null;
                }
            }
        }
        QuadriFeatureQuery GetSelection()
        {
            if (m_cachedSel == null)
            {
                m_cachedSel = new QuadriFeatureQuery();
                // Turns off select-all and adds only the configured feature type, with a custom
                // selection mode.
                m_cachedSel.SelectAll = false;
                var t = m_cachedSel.SelectedFeatureTypes;
                t.Add(m_featureTypeId).SelectionMode = FeatureTypeSelectionMode.CustomSelection;
            }
            return m_cachedSel;
        }

        public override QuadriFeatureSet GetFeatures(QuadriRefLink refLink)
        {
            var sel = GetSelection();
            if (sel == null)
                return null;
            return refLink.GetFeatures(sel);
        }
    }
}

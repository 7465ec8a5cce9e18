/*
 * Holds the list of QTFeature rows that the features control binds. Reset sets the list to null,
 * which that control treats as nothing to show.
 */
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public class QuantityTakeoffFeaturesOptions
    {
        private List<QTFeature> m_FeatureElements;

        public QuantityTakeoffFeaturesOptions()
        {
            Reset();
        }

        public void Reset()
        {
            m_FeatureElements = null;
        }

        public void Assign(QuantityTakeoffFeaturesOptions other)
        {
            // Only the list reference is copied, so both options objects then share and edit one
            // list.
            m_FeatureElements = other.m_FeatureElements;
        }

        public List<QTFeature> FeatureElements
        {
            get { return m_FeatureElements; }
            set { m_FeatureElements = value; }
        }
    }
}

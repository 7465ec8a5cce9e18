/*
 * Holds eight QuadriAttributeType values side by side, one each for medium, height reference,
 * quality method, accuracy, visibility, height method, height accuracy and tolerance, so they can
 * be passed around as one object. Each property only reads or writes its own backing field, so the
 * properties share no state and can be set in any order.
 */
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Tools
{
    public class ShapeAttributeValueLists
    {
        /// <summary>
        /// The constructor sets nothing, so every field keeps its type's default until a caller
        /// assigns it.
        /// </summary>
        public ShapeAttributeValueLists()
        {
        }

        /// <summary>
        /// Backing field for MediumValues; no other member reads or writes it.
        /// </summary>
        private QuadriAttributeType m_MediumValues;
        public QuadriAttributeType MediumValues
        {
            get
            {
                return m_MediumValues;
            }

            // Stores whatever is passed, null included, with no check; the getter later returns
            // exactly that value.
            set
            {
                m_MediumValues = value;
            }
        }

        private QuadriAttributeType m_HeightRefValues;
        public QuadriAttributeType HeightRefValues
        {
            get
            {
                return m_HeightRefValues;
            }

            set
            {
                m_HeightRefValues = value;
            }
        }

        private QuadriAttributeType m_QualityMethodValues;
        public QuadriAttributeType QualityMethodValues
        {
            get
            {
                return m_QualityMethodValues;
            }

            set
            {
                m_QualityMethodValues = value;
            }
        }

        /// <summary>
        /// The plain quality values are split from the height-specific ones below
        /// (QualityMethodHeightValues, QualityAccuracyHeightValues), each stored separately.
        /// </summary>
        private QuadriAttributeType m_QualityAccuracyValues;
        public QuadriAttributeType QualityAccuracyValues
        {
            get
            {
                return m_QualityAccuracyValues;
            }

            set
            {
                m_QualityAccuracyValues = value;
            }
        }

        private QuadriAttributeType m_QualityVisibilityValues;
        public QuadriAttributeType QualityVisibilityValues
        {
            get
            {
                return m_QualityVisibilityValues;
            }

            set
            {
                m_QualityVisibilityValues = value;
            }
        }

        private QuadriAttributeType m_QualityMethodHeightValues;
        public QuadriAttributeType QualityMethodHeightValues
        {
            get
            {
                return m_QualityMethodHeightValues;
            }

            set
            {
                m_QualityMethodHeightValues = value;
            }
        }

        private QuadriAttributeType m_QualityAccuracyHeightValues;
        public QuadriAttributeType QualityAccuracyHeightValues
        {
            get
            {
                return m_QualityAccuracyHeightValues;
            }

            set
            {
                m_QualityAccuracyHeightValues = value;
            }
        }

        private QuadriAttributeType m_QualityToleranceValues;
        public QuadriAttributeType QualityToleranceValues
        {
            get
            {
                return m_QualityToleranceValues;
            }

            // Like the other setters, a later assignment simply replaces the earlier value.
            set
            {
                m_QualityToleranceValues = value;
            }
        }
        
    }
}

/*
 * Groups five Int32 numbers for registering a volume feature type: the feature type ID, the IDs of
 * its value, spatial and material attribute types, and a material attribute value. It has no
 * behaviour beyond storing them, and both constructors write through the public properties rather
 * than the fields.
 */
using System;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity
{
    public class VolumeFeatureTypeRegInfo
    {
        private Int32 m_featureTypeID;
        private Int32 m_valueAttributeTypeID;
        private Int32 m_spatialAttributeTypeID;
        private Int32 m_materialAttributeTypeID;
        private Int32 m_materialAttributeValue;

        /// <summary>
        /// Arguments are taken positionally in the same order as the properties; all are Int32, so
        /// a swapped pair of attribute type IDs still compiles.
        /// </summary>
        public VolumeFeatureTypeRegInfo(Int32 featureTypeID, Int32 valueAttributeTypeID, Int32 spatialAttributeTypeID, Int32 materialAttributeTypeID, Int32 materialAttributeValue)
        {
            this.FeatureTypeID = featureTypeID;
            this.ValueAttributeTypeID = valueAttributeTypeID;
            this.SpatialAttributeTypeID = spatialAttributeTypeID;
            this.MaterialAttributeTypeID = materialAttributeTypeID;
            this.MaterialAttributeValue = materialAttributeValue;
        }

        /// <summary>
        /// Every field starts at zero.
        /// </summary>
        public VolumeFeatureTypeRegInfo()
        {
            this.FeatureTypeID = 0;
            this.ValueAttributeTypeID = 0;
            this.SpatialAttributeTypeID = 0;
            this.MaterialAttributeTypeID = 0;
            this.MaterialAttributeValue = 0;
        }

        public Int32 FeatureTypeID
        {
            get { return m_featureTypeID; }
            set { m_featureTypeID = value; }
        }

        public Int32 ValueAttributeTypeID
        {
            get { return m_valueAttributeTypeID; }
            set { m_valueAttributeTypeID = value; }
        }

        public Int32 SpatialAttributeTypeID
        {
            get { return m_spatialAttributeTypeID; }
            set { m_spatialAttributeTypeID = value; }
        }

        public Int32 MaterialAttributeTypeID
        {
            get { return m_materialAttributeTypeID; }
            set { m_materialAttributeTypeID = value; }
        }

        public Int32 MaterialAttributeValue
        {
            get { return m_materialAttributeValue; }
            set { m_materialAttributeValue = value; }
        }
    }
}

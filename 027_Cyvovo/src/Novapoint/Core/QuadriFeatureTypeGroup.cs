#nullable disable annotations

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// A group of feature types of the feature catalogue.
    /// </summary>
    public class QuadriFeatureTypeGroup
    {
        internal QuadriFeatureTypeGroup(Int32 id, String name, IEnumerable<Int32> featureTypeIds)
        {
            m_ID = id;
            m_Name = name;
            m_FeatureTypes = new List<Int32>(featureTypeIds);
        }

        /// <summary>
        /// Id of the group.
        /// </summary>
        public Int32 ID
        {
            get
            {
                return m_ID;
            }
        }

        /// <summary>
        /// Name of the group.
        /// </summary>
        public String Name
        {
            get
            {
                return m_Name;
            }
        }

        /// <summary>
        /// Ids of the feature types of the group.
        /// </summary>
        public ReadOnlyCollection<Int32> FeatureTypes
        {
            get
            {
                return m_FeatureTypes.AsReadOnly();
            }
        }

        /// <summary>
        /// True when the feature type <paramref name="featureTypeId"/> is in the group.
        /// </summary>
        public Boolean ContainsFeatureType(Int32 featureTypeId)
        {
            return m_FeatureTypes.Contains(featureTypeId);
        }

        public override String ToString()
        {
            return m_Name;
        }

        private readonly Int32 m_ID;
        private readonly String m_Name;
        private readonly List<Int32> m_FeatureTypes;
    }
}

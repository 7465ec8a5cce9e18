#nullable disable annotations

using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriFeatureTypeItem: the feature type as the project's type registry gives it, its attribute
    /// types, and how many features of it the project holds.
    /// </summary>
    public partial class QuadriFeatureTypeItem
    {
        /// <summary>
        /// Name of the feature type.
        /// </summary>
        public String Name
        {
            get
            {
                return NativeType.Name;
            }
        }

        /// <summary>
        /// Short name of the feature type: the type registry gives a feature type one name, which is its short name too.
        /// </summary>
        public String ShortName
        {
            get
            {
                return Name;
            }
        }

        /// <summary>
        /// True when the engine derives the features of this type (they cannot be edited).
        /// </summary>
        public Boolean IsDerived
        {
            get
            {
                return NativeType.IsDerived;
            }
        }

        /// <summary>
        /// Description of the feature type, as the feature catalogue gives it.
        /// </summary>
        public String Description
        {
            get
            {
                return NativeType.Description;
            }
        }

        /// <summary>
        /// True for an abstract feature type: no feature is made of it, other types specialise it.
        /// </summary>
        public Boolean IsAbstract
        {
            get
            {
                return NativeType.IsAbstract;
            }
        }

        /// <summary>
        /// True when the feature catalogue locks the features of this type against editing.
        /// </summary>
        public Boolean IsReadOnly
        {
            get
            {
                return NativeType.IsReadOnly;
            }
        }

        /// <summary>
        /// True when the type keeps its features' versions simply: a feature is edited in place, no new version is
        /// made of it.
        /// </summary>
        public Boolean IsSimpleVersionOn
        {
            get
            {
                return NativeType.IsSimpleVersionOn;
            }
        }

        /// <summary>
        /// The feature type this one specialises, or null when it specialises none.
        /// </summary>
        public QuadriFeatureTypeItem SuperType
        {
            get
            {
                QuadriFeatureTypeItem superType;
                return 0 != NativeType.SuperTypeId && Project.FeatureTypes.TryGetValue(NativeType.SuperTypeId, out superType) ? superType : null;
            }
        }

        /// <summary>
        /// The kind of the feature type.
        /// </summary>
        public QuadriFeatureTypeCategory Category
        {
            get
            {
                return (QuadriFeatureTypeCategory)NativeType.Category;
            }
        }

        /// <summary>
        /// The plain attribute types of the feature type.
        /// </summary>
        public QuadriAttributeTypeSet AttributeTypes
        {
            get
            {
                EnsureNotDisposed();
                if (null == m_QuadriAttributeTypeSet)
                {
                    System.Collections.Generic.SortedDictionary<Int32, nvdb.AttributeTypeData> types = new System.Collections.Generic.SortedDictionary<Int32, nvdb.AttributeTypeData>();
                    foreach (nvdb.AttributeTypeData attributeType in NativeType.AttributeTypes.Values)
                    {
                        if (!attributeType.IsSpatial)
                        {
                            types.Add(attributeType.Id, attributeType);
                        }
                    }
                    m_QuadriAttributeTypeSet = QuadriAttributeTypeSet.Create(Model, Project, types);
                }
                return m_QuadriAttributeTypeSet;
            }
        }

        /// <summary>
        /// The spatial attribute types of the feature type, in id order.
        /// </summary>
        public QuadriSpatialAttributeTypeSet SpatialAttributeTypes
        {
            get
            {
                EnsureNotDisposed();
                if (null == m_QuadriSpatialAttributeTypeSet)
                {
                    System.Collections.Generic.List<nvdb.AttributeTypeData> types = new System.Collections.Generic.List<nvdb.AttributeTypeData>();
                    foreach (nvdb.AttributeTypeData attributeType in NativeType.AttributeTypes.Values)
                    {
                        if (attributeType.IsSpatial)
                        {
                            types.Add(attributeType);
                        }
                    }
                    m_QuadriSpatialAttributeTypeSet = QuadriSpatialAttributeTypeSet.Create(Model, Project, types);
                }
                return m_QuadriSpatialAttributeTypeSet;
            }
        }

        /// <summary>
        /// Number of features of this type in the project (with <paramref name="insideOnly"/>, of those that lie
        /// inside the model's area of interest; the engine keeps no area, so all of them).
        /// </summary>
        private UInt32 GetNumOfInstancesInMemory(Boolean insideOnly)
        {
            EnsureNotDisposed();
            UInt32 count = 0;
            foreach (nvdb.FeatureData feature in Project.NativeData.Features.Values)
            {
                if (feature.FeatureTypeId == m_FeatureTypeId)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// The locational attribute types of the feature type, in id order.
        /// </summary>
        public QuadriLocationalAttributeTypeSet LocationalAttributeTypes
        {
            get
            {
                EnsureNotDisposed();
                if (null == m_QuadriLocationalAttributeTypeSet)
                {
                    m_QuadriLocationalAttributeTypeSet = QuadriLocationalAttributeTypeSet.Create(Model, Project, NativeType.LocationalAttributeTypes.Values);
                }
                return m_QuadriLocationalAttributeTypeSet;
            }
        }

        private nvdb.FeatureTypeData NativeType
        {
            get
            {
                EnsureNotDisposed();
                return Project.NativeData.TypeRegistry.FeatureTypes[m_FeatureTypeId];
            }
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && null != m_QuadriAttributeTypeSet)
            {
                m_QuadriAttributeTypeSet.Dispose();
                m_QuadriAttributeTypeSet = null;
            }
            if (disposing && null != m_QuadriLocationalAttributeTypeSet)
            {
                m_QuadriLocationalAttributeTypeSet.Dispose();
                m_QuadriLocationalAttributeTypeSet = null;
            }
            if (disposing && null != m_QuadriSpatialAttributeTypeSet)
            {
                m_QuadriSpatialAttributeTypeSet.Dispose();
                m_QuadriSpatialAttributeTypeSet = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The set this feature type was read from (set by the set).
        /// </summary>
        internal QuadriFeatureTypeSet m_QuadriFeatureTypeSet;
    }
}

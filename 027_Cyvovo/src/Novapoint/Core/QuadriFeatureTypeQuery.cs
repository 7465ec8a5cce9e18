/*
 * Describes a feature type query on a model: a feature type group id (0 when none is given) and
 * two filter lists, one of spatial types and one of attribute value types. Callers fill the lists
 * through the exposed collections. Every constructor builds this state inside a try/finally that
 * disposes the base query if setup throws. Clone builds a new query with the same model and group
 * and copies both filter lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core
{
    public class QuadriFeatureTypeQuery : QuadriBaseQuery
    {
        public QuadriFeatureTypeQuery(Guid modelId, Int32 featureTypeGroupId)
            : base(modelId)
        {
            // complete becomes true only after every field is assigned. If an exception leaves it
            // false, finally releases the base query before the exception propagates.
            Boolean complete = false;
            try
            {
                FeatureTypeGroupId = featureTypeGroupId;
                m_SpatialTypeFilter = new List<QuadriSpatialType>();
                m_AttributeValueTypeFilter = new List<QuadriAttributeValueType>();
                complete = true;
            }
            finally
            {
                if (!complete)
                {
                    base.Dispose(true);
                }
            }
        }

        public QuadriFeatureTypeQuery(Guid modelId)
            : base(modelId)
        {
            Boolean complete = false;
            try
            {
                FeatureTypeGroupId = 0;
                m_SpatialTypeFilter = new List<QuadriSpatialType>();
                m_AttributeValueTypeFilter = new List<QuadriAttributeValueType>();
                complete = true;
            }
            finally
            {
                if (!complete)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Uses the base default constructor, so no model id is passed.
        /// </summary>
        public QuadriFeatureTypeQuery()
        {
            Boolean complete = false;
            try
            {
                FeatureTypeGroupId = 0;
                m_SpatialTypeFilter = new List<QuadriSpatialType>();
                m_AttributeValueTypeFilter = new List<QuadriAttributeValueType>();
                complete = true;
            }
            finally
            {
                if (!complete)
                {
                    base.Dispose(true);
                }
            }
        }

        public Int32 FeatureTypeGroupId { get; set;}

        /// <summary>
        /// Returns the live list, not a copy, so adding to it changes this query's filter.
        /// </summary>
        public ICollection<QuadriSpatialType> SpatialTypeFilter
        {
            get { return m_SpatialTypeFilter; }
        }

        public ICollection<QuadriAttributeValueType> AttributeValueTypeFilter
        {
            get { return m_AttributeValueTypeFilter; }
        }

        public override IQuery Clone()
        {
            QuadriFeatureTypeQuery newQuery = new QuadriFeatureTypeQuery(this.ModelId, this.FeatureTypeGroupId);
            // AddRange copies the elements into the new lists, so later edits to one query's
            // filters leave the other unchanged.
            newQuery.m_SpatialTypeFilter.AddRange(m_SpatialTypeFilter);
            newQuery.m_AttributeValueTypeFilter.AddRange(m_AttributeValueTypeFilter);
            return newQuery;
        }

        private List<QuadriSpatialType> m_SpatialTypeFilter;
        private List<QuadriAttributeValueType> m_AttributeValueTypeFilter;
    }
}

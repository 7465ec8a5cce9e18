#nullable disable annotations

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core
{
    /// <summary>
    /// The rest of QuadriFeatureFilter: the parts of a filter (comparisons of a feature's attributes, nested logical
    /// entries and sub-queries), combined by its logical operator, and whether a feature passes it.
    /// </summary>
    public partial class QuadriFeatureFilter
    {
        #region Constructors

        private unsafe QuadriFeatureFilter(QuadriFeatureFilter parent, IFeatureFilterOwner owner, nvdb.ObjectPool* objectPool)
            : base(null, objectPool, nvdb.ObjectPool.Allocate<nvdb.GenericPropertySet>(objectPool, new List<object>()))
        {
            m_parent = parent;
            m_owner = owner;
            m_LogicalEntries = new List<QuadriFeatureFilter>();
            m_SubQueries = new List<QuadriSubQuery>();
        }

        /// <summary>
        /// The filter of a selected feature type.
        /// </summary>
        internal static unsafe QuadriFeatureFilter CreateRoot(IFeatureFilterOwner owner)
        {
            return new QuadriFeatureFilter(null, owner, nvdb.ObjectPool.Create());
        }

        /// <summary>
        /// A filter nested in <paramref name="parent"/>; its changes are changes of the parent.
        /// </summary>
        internal static unsafe QuadriFeatureFilter CreateChild(QuadriFeatureFilter parent)
        {
            return new QuadriFeatureFilter(parent, null, nvdb.ObjectPool.Create());
        }

        #endregion

        #region Properties

        /// <summary>
        /// How the parts of the filter are combined.
        /// </summary>
        public QuadriLogicalOperators QuadriLogicalOperator
        {
            get
            {
                return m_LogicalOperator;
            }
            set
            {
                if (value != m_LogicalOperator)
                {
                    m_LogicalOperator = value;
                    NotifyChanged();
                }
            }
        }

        /// <summary>
        /// The nested filters.
        /// </summary>
        public IList<QuadriFeatureFilter> LogicalEntries
        {
            get
            {
                return m_LogicalEntries;
            }
        }

        /// <summary>
        /// The sub-queries.
        /// </summary>
        public IList<QuadriSubQuery> SubQueries
        {
            get
            {
                return m_SubQueries;
            }
        }

        /// <summary>
        /// The comparisons of the filter, as the engine keeps them.
        /// </summary>
        private unsafe List<object> Elements
        {
            get
            {
                EnsureNotDisposed();
                return nvdb.NativeStore.Get<List<object>>(NativeSet);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a new part of <paramref name="elementType"/>: a nested filter, a sub-query or an attribute comparison.
        /// </summary>
        public object Create(FilterElementTypes elementType)
        {
            switch (elementType)
            {
                case FilterElementTypes.LogicalEntity:
                    QuadriFeatureFilter entry = CreateChild(this);
                    m_LogicalEntries.Add(entry);
                    NotifyChanged();
                    return entry;
                case FilterElementTypes.SubQuery:
                    QuadriSubQuery subQuery = new QuadriSubQuery(this);
                    m_SubQueries.Add(subQuery);
                    NotifyChanged();
                    return subQuery;
                case FilterElementTypes.FeatureComparison:
                    return Create(new QuadriFeatureComparison());
                default:
                    throw new NotSupportedException(string.Format("Filter parts of type {0} are not supported", elementType));
            }
        }

        /// <summary>
        /// Adds <paramref name="comparison"/> to the filter.
        /// </summary>
        public QuadriFeatureComparisonBase Create(QuadriFeatureComparisonBase comparison)
        {
            if (null == comparison)
            {
                throw new ArgumentNullException("comparison");
            }
            Elements.Add(comparison);
            NotifyChanged();
            return comparison;
        }

        /// <summary>
        /// Number of comparisons of the filter.
        /// </summary>
        public int GetElementCount()
        {
            return Elements.Count;
        }

        /// <summary>
        /// Number of parts of the filter of <paramref name="elementType"/>: nested filters, sub-queries or
        /// comparisons of that kind.
        /// </summary>
        public int GetElementCount(FilterElementTypes elementType)
        {
            switch (elementType)
            {
                case FilterElementTypes.LogicalEntity:
                    return m_LogicalEntries.Count;
                case FilterElementTypes.SubQuery:
                    return m_SubQueries.Count;
                case FilterElementTypes.NOT_DEFINED:
                    return m_LogicalEntries.Count + m_SubQueries.Count + Elements.Count;
                default:
                    int count = 0;
                    for (int i = 0; i < Elements.Count; i++)
                    {
                        if (getFilterElementType(i) == elementType)
                        {
                            count++;
                        }
                    }
                    return count;
            }
        }

        /// <summary>
        /// The kind of the comparison at <paramref name="index"/>.
        /// </summary>
        public FilterElementTypes getFilterElementType(int index)
        {
            object element = Elements[index];
            QuadriFeatureComparisonBase comparison = element as QuadriFeatureComparisonBase;
            if (null != comparison)
            {
                return comparison.FilterElementType;
            }
            return element is QuadriListAttributeComparison ? FilterElementTypes.ListComparison : FilterElementTypes.StructComparison;
        }

        /// <summary>
        /// The comparison at <paramref name="index"/>.
        /// </summary>
        public QuadriFeatureComparisonBase getFeatureComparison(int index)
        {
            return Elements[index] as QuadriFeatureComparisonBase;
        }

        /// <summary>
        /// Replaces the comparison at <paramref name="index"/>; at a sub-query's place (see IndexOf), sets the
        /// comparison that leads to the sub-query's features.
        /// </summary>
        public void setFeatureComparison(int index, QuadriFeatureComparisonBase comparison)
        {
            if (index >= Elements.Count)
            {
                // A sub-query's place: the comparison leads to its features.
                m_SubQueries[index - Elements.Count].LinkComparison = comparison;
            }
            else
            {
                Elements[index] = comparison;
            }
            NotifyChanged();
        }

        /// <summary>
        /// Number of comparisons of the filter (as GetElementCount).
        /// </summary>
        public int Count
        {
            get
            {
                return GetElementCount();
            }
        }

        /// <summary>
        /// The list attribute comparison at <paramref name="index"/>, or null when the part there is another.
        /// </summary>
        public QuadriListAttributeComparison getListAttributeComparison(int index)
        {
            return Elements[index] as QuadriListAttributeComparison;
        }

        /// <summary>
        /// The struct attribute comparison at <paramref name="index"/>, or null when the part there is another.
        /// </summary>
        public QuadriStructAttributeComparison getStructAttributeComparison(int index)
        {
            return Elements[index] as QuadriStructAttributeComparison;
        }

        /// <summary>
        /// Replaces the part at <paramref name="index"/> with the list or struct attribute comparison
        /// <paramref name="comparison"/>.
        /// </summary>
        public void setCompositeComparison(int index, QuadriCompositeComparisonBase comparison)
        {
            Elements[index] = comparison;
            NotifyChanged();
        }

        /// <summary>
        /// Adds the list or struct attribute comparison <paramref name="comparison"/> to the filter.
        /// </summary>
        public QuadriCompositeComparisonBase Create(QuadriCompositeComparisonBase comparison)
        {
            AddComposite(comparison);
            return comparison;
        }

        /// <summary>
        /// Adds the list attribute comparison <paramref name="comparison"/> to the filter.
        /// </summary>
        public void setListAttributeComparison(QuadriListAttributeComparison comparison)
        {
            AddComposite(comparison);
        }

        /// <summary>
        /// Adds the struct attribute comparison <paramref name="comparison"/> to the filter.
        /// </summary>
        public void setStructAttributeComparison(QuadriStructAttributeComparison comparison)
        {
            AddComposite(comparison);
        }

        private void AddComposite(QuadriCompositeComparisonBase comparison)
        {
            if (null == comparison)
            {
                throw new ArgumentNullException("comparison");
            }
            Elements.Add(comparison);
            NotifyChanged();
        }

        /// <summary>
        /// Removes <paramref name="comparison"/> from the filter.
        /// </summary>
        public void RemoveFeatureComparison(QuadriFeatureComparisonBase comparison)
        {
            RemoveElement(comparison);
        }

        /// <summary>
        /// Removes the list or struct attribute comparison <paramref name="comparison"/> from the filter.
        /// </summary>
        public void RemoveCompositeComparison(QuadriCompositeComparisonBase comparison)
        {
            RemoveElement(comparison);
        }

        private void RemoveElement(object element)
        {
            if (Elements.Remove(element))
            {
                NotifyChanged();
            }
        }

        /// <summary>
        /// Removes this nested filter from the filter it is nested in.
        /// </summary>
        public void Remove()
        {
            if (null != m_parent && m_parent.m_LogicalEntries.Remove(this))
            {
                m_parent.NotifyChanged();
            }
        }

        /// <summary>
        /// Position of <paramref name="comparison"/> in the filter, or -1.
        /// </summary>
        public int IndexOf(QuadriFeatureComparisonBase comparison)
        {
            return Elements.IndexOf(comparison);
        }

        /// <summary>
        /// Position of <paramref name="subQuery"/> among the filter's parts (the sub-queries are
        /// numbered after the comparisons), or -1.
        /// </summary>
        public int IndexOf(QuadriSubQuery subQuery)
        {
            int index = m_SubQueries.IndexOf(subQuery);
            return index < 0 ? -1 : Elements.Count + index;
        }

        /// <summary>
        /// True when <paramref name="feature"/> of <paramref name="project"/> passes the filter. A filter without parts
        /// lets every feature through.
        /// </summary>
        internal bool Matches(QuadriProjectBase project, nvdb.FeatureData feature)
        {
            List<bool> results = new List<bool>();
            foreach (object element in Elements)
            {
                QuadriFeatureComparison comparison = element as QuadriFeatureComparison;
                QuadriShapeAttributeComparison shapeComparison = element as QuadriShapeAttributeComparison;
                int attributeTypeId;
                if (null != comparison)
                {
                    attributeTypeId = comparison.AttributeTypeId;
                }
                else if (null != shapeComparison)
                {
                    // A shape attribute is kept on the feature under the attribute type the registry gives it.
                    QuadriAttributeType shapeType = project.GetShapeAttributeTypes().Find(shapeComparison.ShapeAttributeType);
                    attributeTypeId = null != shapeType ? shapeType.Id : -1;
                }
                else
                {
                    throw new NotSupportedException(string.Format("Filter parts of type {0} can not be evaluated", element.GetType().Name));
                }
                QuadriFeatureComparisonBase part = (QuadriFeatureComparisonBase)element;
                object value;
                feature.Attributes.TryGetValue(attributeTypeId, out value);
                results.Add(Compare(value, part.Operator, part.Value));
            }
            foreach (QuadriFeatureFilter entry in m_LogicalEntries)
            {
                results.Add(entry.Matches(project, feature));
            }
            foreach (QuadriSubQuery subQuery in m_SubQueries)
            {
                results.Add(subQuery.Matches(project));
            }

            if (0 == results.Count)
            {
                return true;
            }
            return QuadriLogicalOperators.Or == m_LogicalOperator ? results.Contains(true) : !results.Contains(false);
        }

        /// <summary>
        /// Compares the value a feature holds (null for none) with the value of a comparison.
        /// </summary>
        private static bool Compare(object actual, QuadriFeatureComparisonOperators op, object expected)
        {
            switch (op)
            {
                case QuadriFeatureComparisonOperators.IsNull:
                    return null == actual;
                case QuadriFeatureComparisonOperators.IsNotNull:
                    return null != actual;
                case QuadriFeatureComparisonOperators.IsEmpty:
                    return null == actual || string.Empty == Convert.ToString(actual, CultureInfo.InvariantCulture);
                case QuadriFeatureComparisonOperators.IsNotEmpty:
                    return null != actual && string.Empty != Convert.ToString(actual, CultureInfo.InvariantCulture);
            }

            if (null == actual || null == expected)
            {
                return false;
            }

            string actualText = Convert.ToString(actual, CultureInfo.InvariantCulture);
            string expectedText = Convert.ToString(expected, CultureInfo.InvariantCulture);
            switch (op)
            {
                case QuadriFeatureComparisonOperators.Like:
                case QuadriFeatureComparisonOperators.LikeCaseInsensitive:
                    string pattern = "^" + Regex.Escape(expectedText).Replace("\\*", ".*").Replace("\\?", ".").Replace("%", ".*") + "$";
                    return Regex.IsMatch(actualText, pattern, op == QuadriFeatureComparisonOperators.LikeCaseInsensitive ? RegexOptions.IgnoreCase : RegexOptions.None);
                case QuadriFeatureComparisonOperators.CONTAINS:
                    return actualText.IndexOf(expectedText, StringComparison.Ordinal) >= 0;
            }

            int order;
            if (actual is string)
            {
                order = string.CompareOrdinal(actualText, expectedText);
            }
            else
            {
                order = ((IComparable)actual).CompareTo(Convert.ChangeType(expected, actual.GetType(), CultureInfo.InvariantCulture));
            }

            switch (op)
            {
                case QuadriFeatureComparisonOperators.Equal:
                    return 0 == order;
                case QuadriFeatureComparisonOperators.NotEqual:
                    return 0 != order;
                case QuadriFeatureComparisonOperators.Less:
                    return order < 0;
                case QuadriFeatureComparisonOperators.LessOrEqual:
                    return order <= 0;
                case QuadriFeatureComparisonOperators.Greater:
                    return order > 0;
                case QuadriFeatureComparisonOperators.GreaterOrEqual:
                    return order >= 0;
                default:
                    throw new NotSupportedException(string.Format("The operator {0} can not be evaluated", op));
            }
        }

        /// <summary>
        /// Tells the owner (through the outermost filter) that the filter has changed.
        /// </summary>
        private void NotifyChanged()
        {
            if (null != m_parent)
            {
                m_parent.NotifyChanged();
            }
            else if (null != m_owner)
            {
                m_owner.NotifyFeatureFilterChanged();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !IsDisposed())
            {
                foreach (QuadriFeatureFilter entry in m_LogicalEntries)
                {
                    entry.Dispose();
                }
                foreach (QuadriSubQuery subQuery in m_SubQueries)
                {
                    subQuery.GetFeatureFilter().Dispose();
                }
                m_LogicalEntries.Clear();
                m_SubQueries.Clear();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Data members

        private QuadriLogicalOperators m_LogicalOperator;
        private readonly List<QuadriFeatureFilter> m_LogicalEntries;
        private readonly List<QuadriSubQuery> m_SubQueries;

        #endregion
    }
}

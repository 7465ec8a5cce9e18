/*
 * Sorts pairs of segments and their values by comparing the ValueWithFeature's Value through
 * QuadriAttributeComparer.Default. The CompareMethod decides whether the value is compared as an
 * SLRS string, as a station string or as a general attribute value. A reversed order is produced
 * by swapping the two operands. When two values compare equal and both entries carry a feature,
 * the feature ids break the tie.
 */
using System.Collections.Generic;
using Cyvovo.Novapoint.Core;
using System.Windows.Forms;
using System.Collections;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    public class CompareSecmentInforWithValue : IComparer<KeyValuePair<SegmentInfor, ValueWithFeature>>
    {
        #region public enum CompareMethod
        /// <summary>
        /// Value is handled by the general attribute comparison after the switch, while SLRS and
        /// Station cast the value to string first.
        /// </summary>
        public enum CompareMethod { Value, SLRS, Station}
        #endregion

        /// <summary>
        /// Only Ascending keeps the operand order, so Descending and None both swap the operands.
        /// </summary>
        private System.Windows.Forms.SortOrder m_direction;
        private CompareMethod m_method;

        public CompareSecmentInforWithValue(SortOrder dir, CompareMethod method)
        {
            m_direction = dir;
            m_method = method;
        }

        #region IComparer<KeyValuePair<SegmentInfor,ValueWithFeature>> Members

        protected int CompareValue(KeyValuePair<SegmentInfor, ValueWithFeature> l, KeyValuePair<SegmentInfor, ValueWithFeature> r)
        {
            switch (m_method)
            {
                case CompareMethod.SLRS:
                    if (m_direction == SortOrder.Ascending)
                        return QuadriAttributeComparer.Default.CompareSLRS((string)l.Value.Value, (string)r.Value.Value);
                    else
                        return QuadriAttributeComparer.Default.CompareSLRS((string)r.Value.Value, (string)l.Value.Value);
                case CompareMethod.Station:
                    if (m_direction == SortOrder.Ascending)
                        return QuadriAttributeComparer.Default.CompareStation((string)l.Value.Value, (string)r.Value.Value);
                    else
                        return QuadriAttributeComparer.Default.CompareStation((string)r.Value.Value, (string)l.Value.Value);
            }
            if (m_direction == SortOrder.Ascending)
                return QuadriAttributeComparer.Default.CompareAttrValue(l.Value.Value, r.Value.Value);
            else
                return QuadriAttributeComparer.Default.CompareAttrValue(r.Value.Value, l.Value.Value);
        }

        public int Compare(KeyValuePair<SegmentInfor, ValueWithFeature> l, KeyValuePair<SegmentInfor, ValueWithFeature> r)
        {            
            int valCmp  = CompareValue(l, r);            
            // The feature id tie-break ignores m_direction, so equal values are ordered by
            // ascending FeatureId in both directions; if either feature is null, the zero from the
            // value comparison stands.
            if (valCmp == 0 && l.Value.Feature != null && r.Value.Feature != null)
            {
                return Comparer<int>.Default.Compare(l.Value.Feature.FeatureId, r.Value.Feature.FeatureId);
            }
            return valCmp;
        }

        #endregion

     
    }
    
}

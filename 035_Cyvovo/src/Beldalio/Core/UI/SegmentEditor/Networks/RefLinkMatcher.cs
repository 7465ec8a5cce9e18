/*
 * Decides which stretches of a ref link belong to the segment being edited. RefLinkMatcher sets
 * the contract of GetMatchSegments and SetBaseRefLink and supplies range clamping.
 * SingleFeatureRefLinkMatcher accepts stretches covered by current features of one feature type
 * whose tracked attribute values equal those read from a base link. Callers set the base with
 * SetBaseRefLink, which fills the tracked values, before calling GetMatchSegments, which filters
 * on them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks
{
    public abstract class RefLinkMatcher
    {
        /// <summary>
        /// Read by SingleFeatureRefLinkMatcher.SetBaseRefLink; when false, the tracked values are
        /// not refreshed from the base link.
        /// </summary>
        public bool UpdateBaseRefLinkWhileNavigating { get; set; } = true;
        public struct RefLinkSection
        {
            public double RelStart;
            public double RelEnd;
        }

        public abstract List<RefLinkSection> GetMatchSegments(Cyvovo.Novapoint.Core.QuadriRefLink refLink, double relMinStart, double relMaxEnd);
        /// <summary>
        /// Clamps start..end into relMinStart..relMaxEnd and reports whether a range of positive
        /// length remains. Example: with bounds 0.2..0.6, the range 0.1..0.4 becomes 0.2..0.4 and
        /// gives true, while 0.6..0.9 becomes 0.6..0.6 and gives false.
        /// </summary>
        public bool GetValidRange(double relMinStart, double relMaxEnd, ref double start, ref double end)
        {
            if (start < relMinStart)
                start = relMinStart;
            if (end > relMaxEnd)
                end = relMaxEnd;

            return start < end;
        }
        public abstract void SetBaseRefLink(Cyvovo.Novapoint.Core.QuadriRefLink refLink);
    }

    public class SingleFeatureRefLinkMatcher : RefLinkMatcher
    {
        public int FeatureTypeId
        {
            get
            {
                return m_fTypeId;
            }
            // Changing the type drops the cached query, so GetFeatures rebuilds it for the new
            // type.
            set
            {
                if (value != m_fTypeId)
                {
                    m_fTypeId = value;
                    m_fQuery = null;
                }
            }
        }

        public Dictionary<int, object> AttrTypes { get { return m_attrTypes; } }

        private Cyvovo.Novapoint.Core.QuadriFeatureQuery m_fQuery;
        /// <summary>
        /// The query selects only the current FeatureTypeId; it is built once per type and then
        /// reused for every link.
        /// </summary>
        private Cyvovo.Novapoint.Core.QuadriFeatureSet GetFeatures(Cyvovo.Novapoint.Core.QuadriRefLink refLink)
        {
            if (m_fQuery == null)
            {
                m_fQuery = new Cyvovo.Novapoint.Core.QuadriFeatureQuery();
                m_fQuery.SelectAll = false;
                var sels = m_fQuery.SelectedFeatureTypes;
                sels.Add(m_fTypeId).SelectionMode = Cyvovo.Novapoint.Core.FeatureTypeSelectionMode.All;
            }
            return refLink.GetFeatures(m_fQuery);
        }

        /// <summary>
        /// Collects stretches on refLink, clamped to the given range, from current features (those
        /// with no VersionEndDate) that pass IsEqual. Returns null rather than an empty list when
        /// nothing matches, and callers test for null.
        /// </summary>
        public override List<RefLinkSection> GetMatchSegments(Cyvovo.Novapoint.Core.QuadriRefLink refLink, double relMinStart, double relMaxEnd)
        {
            var features = GetFeatures(refLink);
            if (features.Count <= 0)
                return null;
            List<RefLinkSection> res = null;
            for (int i = 0; i < features.Count; ++i)
            {
                var feature = features.GetItem(i);
                if(!feature.VersionEndDate.HasValue && IsEqual(feature))
                {
                    AddSection(refLink, feature.LocationalAttributes, ref res, relMinStart, relMaxEnd);
                }
            }
            return res;
        }

        void AddSection(Cyvovo.Novapoint.Core.QuadriRefLink refLink, Cyvovo.Novapoint.Core.QuadriBaseLocationalAttributeSet locSet, ref List<RefLinkSection> res, double relMinStart, double relMaxEnd)
        {
            for(int i=0; i<locSet.Count; i++)
            {
                var loc = locSet.GetLocationalAttributeAt(i);
                AddSection(refLink, loc, ref res, relMinStart, relMaxEnd);
            }
        }

        /// <summary>
        /// List extents are walked recursively; a line section counts only when it lies on refLink
        /// itself.
        /// </summary>
        void AddSection(Cyvovo.Novapoint.Core.QuadriRefLink refLink, Cyvovo.Novapoint.Core.QuadriBaseLocationalAttribute loc, ref List<RefLinkSection> res, double relMinStart, double relMaxEnd)
        {
            var locSetType = loc.LocationalAttributeType;
            if (locSetType.ExtentType == Cyvovo.Novapoint.Core.QuadriExtentType.ExtAttIsList)
            {
                var list = ((Cyvovo.Novapoint.Core.QuadriListExtentAttribute)loc).List;
                AddSection(refLink, list, ref res, relMinStart, relMaxEnd);
            }
            else if (locSetType.ExtentType == Cyvovo.Novapoint.Core.QuadriExtentType.ExtAttIsLineSection)
            {
                var lSec = (Cyvovo.Novapoint.Core.QuadriLineExtentAttribute)loc;
                if (lSec.RefLink.Equals(refLink))
                {
                    double start = lSec.Start;
                    double end = lSec.End;
                    
                    if (GetValidRange(relMinStart, relMaxEnd, ref start, ref end))
                    {
                        if (res == null)
                            res = new List<RefLinkSection>();
                        res.Add(new RefLinkSection() { RelStart = start, RelEnd = end });
                    }
                }
            }
        }

        /// <summary>
        /// Sets every tracked value to null and keeps the keys; the keys are copied first so the
        /// loop does not enumerate the dictionary it writes to.
        /// </summary>
        private void ResetValues()
        {
            foreach(var k in m_attrTypes.Keys.ToList())
                m_attrTypes[k] = null;
        }
        /// <summary>
        /// Copies the tracked attribute values from the first current feature on refLink, setting
        /// null for any attribute the feature lacks. If the link has no current feature of the
        /// type, the previous values stay. Does nothing until AddAttrTypeId has been called.
        /// </summary>
        public override void SetBaseRefLink(Cyvovo.Novapoint.Core.QuadriRefLink refLink)
        {
            if (UpdateBaseRefLinkWhileNavigating && m_attrTypes != null)
            {
                var features = GetFeatures(refLink);
                if (features.Count <= 0)
                    return;
                for (int i = 0; i < features.Count; ++i)
                {
                    var feature = features.GetItem(i);
                    if (!feature.VersionEndDate.HasValue)
                    {
                        var atSet = feature.Attributes;
                        foreach (var key in m_attrTypes.Keys.ToList())
                        {
                            Cyvovo.Novapoint.Core.QuadriBaseAttribute at;
                            if (atSet.TryGetAttribute(key, out at))
                                m_attrTypes[key] = at.GetValue();
                            else
                                m_attrTypes[key] = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers an attribute type to compare on; its value stays null until SetBaseRefLink
        /// reads one.
        /// </summary>
        public void AddAttrTypeId(int aTypeId)
        {
            if (m_attrTypes == null)
                m_attrTypes = new Dictionary<int, object>();
            m_attrTypes[aTypeId] = null;
        }

        /// <summary>
        /// Every tracked attribute must agree. A null tracked value requires the feature to lack
        /// the attribute or to hold null; a non-null value requires Equals on the two values. With
        /// nothing tracked, every feature matches.
        /// </summary>
        bool IsEqual(Cyvovo.Novapoint.Core.QuadriFeatureItem feature2Test)
        {
            if (m_attrTypes == null || m_attrTypes.Count == 0)
                return true;

            var atSet = feature2Test.Attributes;
            foreach(var kvp in m_attrTypes)
            {
                Cyvovo.Novapoint.Core.QuadriBaseAttribute at;
                var attr_value = kvp.Value;
                if (!atSet.TryGetAttribute(kvp.Key, out at))
                    at = null;
                var atValue = at?.GetValue();
                if (attr_value == null)
                {
                    if (atValue != null)
                        return false;
                }
                else
                {
                    if (atValue == null)
                        return false;
                    if (!attr_value.Equals(atValue))
                        return false;
                }
            }
            return true;
        }
        private int m_fTypeId = 0;
        private Dictionary<int, object> m_attrTypes = null;
    }
}

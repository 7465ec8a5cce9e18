/*
 * Represents one stretch of a reference link between two relative positions and keeps, for each
 * feature type, an ordered list of features in which each list position acts as a column slot.
 * Features arrive through the constructor, AddFeature or SetFeature, and Merge and Split join or
 * cut segments. UpdateNumerOfFeaturePerTypePerLocation grows a shared per-type count across
 * segments. ReorderFeatureToFollowColumn then uses those counts and a shared feature-id-to-slot
 * map to put each feature into a column, and it adds newly placed features to that map.
 * GetAttribute reads a value by type and slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Error;
using UtilFunc = Cyvovo.Beldalio.Core.UI.SegmentEditor.UtilFunc;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    public class SegmentInfor
    {
        public QuadriRefLink RefLink;
        public QuadriRefLinkPart RefLinkPart;

        public double RelFrom;
        public double RelTo;

        /// <summary>
        /// Keyed by FeatureTypeId. Entries may be null placeholders left by PrepareRoomForFeature
        /// or ReorderFeatureToFollowColumn.
        /// </summary>
        public Dictionary<int, List<QuadriFeatureItem>> m_features = new Dictionary<int, List<QuadriFeatureItem>>(); // To handle Multiple feature

        public Object Tag = null;
        public SegmentInfor(QuadriRefLink refLink, QuadriRefLinkPart refLinkPart, double relFrom, double relTo, QuadriFeatureItem feature )
        {
            RefLink = refLink;
            RefLinkPart = refLinkPart;

            RelFrom = relFrom;
            RelTo = relTo;
            // AddFeature gets no error manager here, so a duplicate would be dropped silently.
            if (feature != null)
                AddFeature(feature, null);
        }

        public override string ToString()
        {
            // For example, 0.25 and 0.5 format as "0.250 - 0.500", using the current culture's
            // separators.
            return String.Format("{0:N3} - {1:N3}", RelFrom, RelTo);
        }

        /// <summary>
        /// Creates and stores an empty list on first access, so even a read through this helper
        /// adds a key to m_features.
        /// </summary>
        List<QuadriFeatureItem> GetFeatureListByKey(int key)
        {
            List<QuadriFeatureItem> features;
            if (!m_features.TryGetValue(key, out features))
            {
                features = new List<QuadriFeatureItem>();
                m_features.Add(key, features);
            }
            return features;
        }
        public void PrepareRoomForFeature(int fTypeId, int numOfFeature)
        {
            List<QuadriFeatureItem> features = GetFeatureListByKey(fTypeId);
            features.Clear();
            // Resets the type's list to numOfFeature null slots so that SetFeature can fill them
            // by index.
            features.AddRange(new QuadriFeatureItem[numOfFeature]);
        }
        /// <summary>
        /// A feature already in its type's list, compared with Contains, is not added again. With a
        /// manager it is reported as an overlap under the "InSegmentationing" handler, and with a
        /// null manager it is ignored.
        /// </summary>
        public void AddFeature(QuadriFeatureItem feature, ErrorManager errMgr)
        {

            List<QuadriFeatureItem> features = GetFeatureListByKey(feature.FeatureTypeId);
            if (features.Contains(feature))
            {
                if (errMgr != null)
                {
                    var ovlErrHandler = errMgr.GetOrCreateHandler<FeatureOverlapExtentHandler>("InSegmentationing");
                    ovlErrHandler.AddError(feature, this);
                }
            }
            else
                features.Add(feature);
        }
        public void SetFeature(int index, QuadriFeatureItem feature)
        {
            // The index must already exist in the list, for example after PrepareRoomForFeature,
            // or the List indexer throws ArgumentOutOfRangeException.
            GetFeatureListByKey(feature.FeatureTypeId)[index] = feature;
        }

        /// <summary>
        /// Takes the union of the other segment's features per type, skipping any already present.
        /// RelFrom and RelTo stay unchanged.
        /// </summary>
        public void Merge(SegmentInfor other)
        {
            foreach (var pair in other.m_features)
            {
                var features = GetFeatureListByKey(pair.Key);
                foreach (var f in pair.Value)
                {
                    if (!features.Contains(f))
                        features.Add(f);
                }
            }
            if (RefLinkPart == null)
                RefLinkPart = other.RefLinkPart; // Get the part for the first Segment only
        }
        /// <summary>
        /// This segment keeps [RelFrom, splitRelVal] and the returned one covers [splitRelVal,
        /// RelTo]. For example, 0.2–0.8 split at 0.5 gives 0.2–0.5 here and 0.5–0.8 returned.
        /// </summary>
        public SegmentInfor Split(double splitRelVal, bool createNewFeature)
        {
            SegmentInfor Split = new SegmentInfor(this.RefLink, this.RefLinkPart, splitRelVal, this.RelTo, null);
            RelTo = splitRelVal;
            // When no new features are created, only the dictionary is copied, so both segments
            // hold the same list objects and a change to one list shows in both.
            if (createNewFeature)
            {
                QuadriFeatureSet  featureSet = RefLink.Project.GetEmptyFeatureSet();
                Split.m_features = new Dictionary<int, List<QuadriFeatureItem>>(m_features.Count); // Create a new one and clone all feature

                // Recreate the features to the split 
                foreach (var pair in m_features)
                {
                    List<QuadriFeatureItem> features = new List<QuadriFeatureItem>(pair.Value.Count);
                    Split.m_features.Add(pair.Key, features);
                    foreach (var feature in pair.Value)
                    {
                        // Null slots and read-only features are carried over as they are, so the
                        // slot positions stay aligned between the two halves.
                        if (feature != null && !feature.ReadOnly)
                        {
                            QuadriFeatureItem newF = featureSet.CreateFeatureCopy(feature, true); // Clone it
                            UtilFunc.UpdateExtent(feature, RefLink, splitRelVal, false); // Set Extent to Current
                            UtilFunc.UpdateExtent(newF, RefLink, splitRelVal, true); // Set Extent to Other

                            features.Add(newF); // to Other
                        }
                        else
                        {
                            features.Add(feature);
                        }
                    }
                }
            }
            else
            {
                // share the features dictionary
                Split.m_features = new Dictionary<int, List<QuadriFeatureItem>>(m_features);
            }
            return Split;
        }
        /// <summary>
        /// Converts the relative values to link length and needs pos to lie strictly inside, with a
        /// margin of 0.01 at each end. For example, with length 100, min 0.2 and max 0.5, pos
        /// 0.2001 maps to 20.01 and is not inside because it is not greater than 20.01.
        /// </summary>
        static bool IsInside(QuadriRefLink refLink, double min, double max, double pos)
        {
            var len = refLink.Length;
            min = min * len;
            max = max * len;
            pos = pos * len;

            return ((pos < max - 0.01) && (min + 0.01 < pos));
        }

        public bool IsInside(double pos)
        {
            return IsInside(RefLink, RelFrom, RelTo, pos);
        }

        public bool IsInside(QuadriRefLink refLink, double pos)
        {
            // Also requires that the given link equals this segment's link.
            return RefLink.Equals(refLink) && IsInside(refLink, RelFrom, RelTo, pos);
        }

        /// <summary>
        /// Returns null if the type has no list, the index is past its end, the slot is null or the
        /// attribute is absent. The feature out value is still set whenever the slot exists.
        /// </summary>
        public QuadriBaseAttribute GetAttribute(QuadriFeatureTypeItem fType, int index, QuadriAttributeType aType, out QuadriFeatureItem feature)
        {
            feature = null;
            List<QuadriFeatureItem> features;
            if (m_features.TryGetValue(fType.FeatureTypeId, out features))
            {
                if (index < features.Count)
                {
                    feature = features[index];
                    if (feature != null)
                    {
                        QuadriBaseAttribute attr;
                        QuadriAttributeSet attrSet = feature.Attributes; // Get this Feature Attribute
                        if (attrSet.TryGetAttribute(aType.Id, out attr))
                        {
                            return attr;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Raises each type's stored count to this segment's list length, with an absent key
        /// counting as 0. A stored 2 against a list of 3 becomes 3. Types that this segment lacks
        /// are left untouched.
        /// </summary>
        public void UpdateNumerOfFeaturePerTypePerLocation(Dictionary<int, int> fTypeId2Number)
        {
            foreach (var pair in m_features)
            {
                int maxNumber = 0;
                if (!fTypeId2Number.TryGetValue(pair.Key, out maxNumber))
                    maxNumber = 0;
                if (maxNumber < pair.Value.Count)
                {
                    maxNumber = pair.Value.Count;
                    fTypeId2Number[pair.Key] = maxNumber;
                }
            }
        }

        /// <summary>
        /// With a part, the relative span is scaled by the part's length over the part's relative
        /// span. For example, a span of 0.1 on a part from 0.2 to 0.6 with length 80 gives
        /// 0.1*80/0.4 = 20. A near-zero part span falls back to the link length.
        /// </summary>
        public double GetLength(bool fromLink)
        {
            if (fromLink && RefLinkPart != null)
            {
                double fromPartRel = RefLinkPart.StartPort.Location;
                double toPartRel = RefLinkPart.EndPort.Location;
                double partLenRel = toPartRel - fromPartRel;
                if (partLenRel > 0.00001)
                    return (RelTo - RelFrom) * RefLinkPart.Length / partLenRel;
            }
            return (RelTo - RelFrom) * RefLink.Length;
        }

        /// <summary>
        /// Rebuilds each counted type's list to size slots. A feature whose id is already mapped
        /// goes to its slot, and the others fill the free slots and are added to featureId2Index,
        /// so later segments place the same feature in the same column.
        /// </summary>
        public void ReorderFeatureToFollowColumn(Dictionary<int, int> featureId2Index, Dictionary<int, int> fTypeId2Number)
        {
            foreach (var pair in fTypeId2Number)
            {
                var size = pair.Value;
                var fTypeId = pair.Key;

                List<QuadriFeatureItem> correspondFeatures = null;

                if (m_features.TryGetValue(fTypeId, out correspondFeatures))
                {
                    int maxIdx = -1;
                    var ori = new List<QuadriFeatureItem>(correspondFeatures);
                    var inFutureFeature = new List<QuadriFeatureItem>();
                    correspondFeatures.Clear();
                    correspondFeatures.AddRange(new QuadriFeatureItem[size]);

                    // put any feature that follow the column layout
                    foreach (var feature in ori)
                    {
                        if (feature == null)
                            continue;
                        int index;
                        if (featureId2Index.TryGetValue(feature.FeatureId, out index))
                        {
                            maxIdx = System.Math.Max(maxIdx, index);
                            correspondFeatures[index] = feature;
                        }
                        else
                            inFutureFeature.Add(feature);
                    }

                    // The search for free slots starts again from slot 0.
                    maxIdx = 0;
                    foreach (var feature in inFutureFeature)
                    {
                        // Skips a later entry whose id was just added by an earlier entry in this
                        // same loop.
                        if (featureId2Index.ContainsKey(feature.FeatureId))
                            continue; // has been put in
                        while (correspondFeatures[maxIdx] != null)
                            maxIdx++;

                        correspondFeatures[maxIdx] = feature;
                        featureId2Index.Add(feature.FeatureId, maxIdx);
                    }
                }
                else
                {
                    // A type that this segment lacks still gets size empty slots, so every segment
                    // has the same column layout.
                    correspondFeatures = new List<QuadriFeatureItem>();
                    correspondFeatures.AddRange(new QuadriFeatureItem[size]);
                    m_features.Add(fTypeId, correspondFeatures);
                }
            }
        }

        /// <summary>
        /// Unlike GetFeatureListByKey, this method does not create an entry for a missing type.
        /// </summary>
        public bool ContainFeature(QuadriFeatureItem f)
        {
            List<QuadriFeatureItem> features;
            if (m_features.TryGetValue(f.FeatureTypeId, out features))
                return features.Contains(f);
            return false;
        }
    }
}

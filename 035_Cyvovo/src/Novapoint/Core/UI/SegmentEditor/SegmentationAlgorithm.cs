/*
 * Splits a reference link into ordered segments over relative positions and attaches features and
 * reference link parts to them. SetRefLink resets the list to one segment spanning the allowed
 * range, which is 0 to 1 or else the include section. Each Add first clips its range to that span.
 * It then walks the list, inserting segments for gaps and splitting existing ones so that the
 * range's ends become segment boundaries, and marks the segments it covers. Features enter through
 * their locational attributes, and GetResult copies the list out.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Error;
using Cyvovo.Core.Log;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    public class SegmentationAlgorithm
    {
        /// <summary>
        /// Add(feature) reads this link's NetElementId, so SetRefLink must have been given a link
        /// first.
        /// </summary>
        protected QuadriRefLink m_refLink;
        protected QuadriLocationRefLinkSection m_includeSection= null;

        /// <summary>
        /// Kept in ascending position order without overlap, because every insert in Add lands in
        /// front of the segment that follows it; the walk in Add relies on this order.
        /// </summary>
        protected List<SegmentInfor> m_segs = new List<SegmentInfor>();


        /// <summary>
        /// A derived class's SetRefLink override also runs here, because C# dispatches a virtual
        /// call made in a base constructor to the override.
        /// </summary>
        public SegmentationAlgorithm(QuadriRefLink refLink = null)
        {        
            if (refLink != null)
                SetRefLink(refLink, null);
        }

        /// <summary>
        /// Discards earlier segments. The seed range 0..1 is clipped by validateRange, so an
        /// include section from 0.7 to 0.3 yields one segment 0.3..0.7. If clipping rejects the
        /// range, the list stays empty.
        /// </summary>
        public virtual void SetRefLink(QuadriRefLink refLink, QuadriLocationRefLinkSection includeSection = null)
        {
            m_segs.Clear();
            m_refLink = refLink;
            m_includeSection = includeSection;
            double xFrom = 0;
            double xTo = 1;
            if (!validateRange(ref xFrom, ref xTo))
                return;
            m_segs.Add(new SegmentInfor(refLink, null, xFrom, xTo, null));                            
        }

        public SegmentInfor[] GetResult()
        {
            return m_segs.ToArray();
        }

        /// <summary>
        /// Clips from/to to the span [valFrom, valTo] and returns false when the range misses it.
        /// If from lies inside the span, to is clipped; if to lies inside, from is clipped.
        /// Otherwise an enclosing range is cut down, so -0.5..1.5 against 0..1 becomes 0..1, while
        /// 1.2..1.5 passes no test and returns false.
        /// </summary>
        protected bool validateRange(ref double from, ref double to)
        {            
            double valFrom = 0;
            double valTo = 1;
            // The two ends are taken in whichever order makes valFrom the smaller, so a section
            // stored in either direction gives the same span.
            if (m_includeSection != null)
            {
                valFrom = m_includeSection.EndPosition;
                valTo = m_includeSection.StartPosition;
                if (valFrom > valTo)
                {
                    valFrom = m_includeSection.StartPosition;
                    valTo = m_includeSection.EndPosition;
                }
            }
            if (from >= valFrom && from < valTo)
            {
                if (to > valTo)
                    to = valTo;
                return true;
            }
            else if (to > valFrom && to <= valTo)
            {
                if (from < valFrom)
                    from = valFrom;
                return true;
            }
            else
            {
                bool ret = false;
                if (valFrom >= from && valFrom < to)
                {
                    from = valFrom;
                    ret = true;
                }
                if (valTo > from && valTo < to)
                {
                    to = valTo;
                    ret = true;
                }
                return ret;
            }
        }

        /// <summary>
        /// Used when the new range covers an existing segment exactly; the feature is added with
        /// errMgr passed along.
        /// </summary>
        private void UpdateExistingSeg(SegmentInfor seg, QuadriFeatureItem feature, QuadriRefLinkPart refLinkPart, ErrorManager errMgr)
        {
            if (feature != null)
                seg.AddFeature(feature, errMgr);
            if (refLinkPart != null)
            {
                // A different part number means two parts overlap here. The error is logged, but
                // the new part still replaces the old one.
                if (seg.RefLinkPart != null && seg.RefLinkPart.RefLinkPartNumber != refLinkPart.RefLinkPartNumber)
                {
                    IUserLogItem err = new UserLogItem(int.MaxValue, String.Format(Resources.OverlapRefLinkPart, refLinkPart, m_refLink))
                    {
                        Item = refLinkPart
                    };
                    SegmentEditorControl.UserLog.Error(err);
                }
                seg.RefLinkPart = refLinkPart;
            }
        }

        /// <summary>
        /// curFrom marks the start of the part of the range not yet placed, and it moves forward
        /// segment by segment. An empty list, or a range starting after the last segment, is
        /// handled by a plain append, which can leave a gap.
        /// </summary>
        public void Add(double from, double to, QuadriFeatureItem feature, QuadriRefLinkPart refLinkPart, ErrorManager errMgr = null)
        {
            if (!validateRange(ref from, ref to))
                return;
            SegmentInfor newSeg = null;
            if (m_segs.Count == 0)
            {
                newSeg = new SegmentInfor(m_refLink, refLinkPart, from, to, feature);
                m_segs.Add(newSeg);
            }
            else if (from > m_segs[m_segs.Count - 1].RelTo)
            {
                newSeg = new SegmentInfor(m_refLink, refLinkPart, from, to, feature);
                m_segs.Add(newSeg);
            }
            else
            {
                double curFrom = from;

                // i is moved inside each branch, because an insert shifts the current segment one
                // index up.
                for (int i = 0; i < m_segs.Count; )
                {
                    SegmentInfor seg = m_segs[i];
                    // For a gap before seg, the gap is filled up to seg.RelFrom, and the loop then
                    // meets seg again with curFrom equal to its start.
                    if (curFrom < seg.RelFrom)
                    {
                        if (to <= seg.RelFrom)
                        {
                            newSeg = new SegmentInfor(m_refLink, refLinkPart, curFrom, to, feature);
                            m_segs.Insert(i, newSeg);
                            return;
                        }
                        //new Segment
                        newSeg = new SegmentInfor(m_refLink, refLinkPart, curFrom, seg.RelFrom, feature);
                        curFrom = seg.RelFrom;
                        m_segs.Insert(i, newSeg);
                        i++;
                    }
                    else
                    {
                        if (curFrom == seg.RelFrom)
                        {
                            // When the range ends inside seg, the head becomes a new segment
                            // holding the feature, combined with seg through Merge, and seg keeps
                            // the tail. For example, seg 0.2..0.6 with range 0.2..0.4 gives
                            // 0.2..0.4 and 0.4..0.6.
                            if (to < seg.RelTo)
                            {
                                newSeg = new SegmentInfor(m_refLink, refLinkPart, curFrom, to, feature);
                                newSeg.Merge(seg);
                                m_segs.Insert(i, newSeg);

                                seg.RelFrom = newSeg.RelTo;
                                return;
                            }
                            else if (to == seg.RelTo)
                            {
                                UpdateExistingSeg(seg, feature, refLinkPart, errMgr);
                                return;
                            }
                            else
                            {
                                // When the range runs past seg, the whole of seg is marked and
                                // placement continues from its end.
                                UpdateExistingSeg(seg, feature, refLinkPart, errMgr);
                                i++;
                                curFrom = seg.RelTo;
                            }
                        }
                        else if (curFrom == seg.RelTo)
                        {
                            // special case
                            if (to == seg.RelTo)
                            {
                                // check is there any point segment
                                if (i + 1 < m_segs.Count)
                                {
                                    SegmentInfor nextseg = m_segs[i + 1];
                                    if (nextseg.RelFrom == nextseg.RelTo && nextseg.RelFrom == curFrom)
                                    {
                                        UpdateExistingSeg(nextseg, feature, refLinkPart, errMgr);
                                        return;// exit
                                    }
                                }
                                // For a point at seg's end with no point segment already there, a
                                // copy over seg's full length is inserted before seg, and seg
                                // becomes the zero-length segment holding the feature. For
                                // example, seg 0.2..0.5 with point 0.5 gives 0.2..0.5 and
                                // 0.5..0.5.
                                newSeg = new SegmentInfor(m_refLink, null, seg.RelFrom, curFrom, null);
                                newSeg.Merge(seg);
                                m_segs.Insert(i, newSeg);

                                UpdateExistingSeg(seg, feature, refLinkPart, errMgr);
                                seg.RelFrom = curFrom;
                                return;
                            }
                            else
                            {
                                // A longer range that starts at seg's end belongs to the following
                                // segments.
                                i++; // skip
                            }                            
                        } else if (curFrom < seg.RelTo) // inside old segment
                        {
                            // When the range starts strictly inside seg, the head before curFrom
                            // is split off without a feature or part. If the range also ends
                            // inside seg, seg splits in three: 0.2..0.8 with range 0.4..0.6 gives
                            // 0.2..0.4, then 0.4..0.6 holding the feature, then 0.6..0.8.
                            if (to < seg.RelTo)
                            {
                                newSeg = new SegmentInfor(m_refLink, null, seg.RelFrom, curFrom, null);
                                newSeg.Merge(seg);
                                m_segs.Insert(i, newSeg);
                                i++;
                                newSeg = new SegmentInfor(m_refLink, refLinkPart, curFrom, to, feature);
                                newSeg.Merge(seg);
                                seg.RelFrom = newSeg.RelTo;
                                m_segs.Insert(i, newSeg);
                                return;
                            }
                            else if (to == seg.RelTo)
                            {
                                newSeg = new SegmentInfor(m_refLink, null, seg.RelFrom, curFrom, null);
                                newSeg.Merge(seg);
                                m_segs.Insert(i, newSeg);
                                UpdateExistingSeg(seg, feature, refLinkPart, errMgr);
                                seg.RelFrom = curFrom;
                                return;
                            }
                            // When the range runs past seg, seg keeps the part from curFrom onward
                            // and is marked, and the two i++ steps move past both the copy and
                            // seg.
                            newSeg = new SegmentInfor(m_refLink, null, seg.RelFrom, curFrom, null);
                            newSeg.Merge(seg);
                            m_segs.Insert(i, newSeg);
                            i++;
                            seg.RelFrom = newSeg.RelTo;
                            UpdateExistingSeg(seg, feature, refLinkPart, errMgr);
                            i++;
                            curFrom = seg.RelTo;
                        } else
                            i++; 
                    }

                }
                // Whatever remains beyond the last segment is appended.
                if (curFrom <= to)
                {
                    newSeg = new SegmentInfor(m_refLink, refLinkPart, curFrom, to, feature);
                    m_segs.Add(newSeg);
                }
            }
        }

        /// <summary>
        /// The feature's locational attributes must be a QuadriBaseLocationalAttributeSet; each
        /// extent in it is added if it lies on this reference link.
        /// </summary>
        public void Add(QuadriFeatureItem feature)
        {
            Add(feature, (QuadriBaseLocationalAttributeSet)feature.LocationalAttributes);          
        }

        private void Add(QuadriFeatureItem feature, QuadriBaseLocationalAttributeSet locSet)
        {
            for (int i = 0; i < locSet.Count; i++)
            {
                Add(feature, locSet.GetLocationalAttributeAt(i));
            }
        }

        private void Add(QuadriFeatureItem feature, QuadriBaseLocationalAttribute loc)
        {
            switch (loc.LocationalAttributeType.ExtentType)
            {
                // A list extent is handled by recursing into its nested set.
                case QuadriExtentType.List:
                    QuadriListExtentAttribute listExt = (QuadriListExtentAttribute)loc;
                    Add(feature, listExt.List);
                    break;
                // An extent on another net element is ignored, and a line adds its Start..End
                // range without a part.
                case QuadriExtentType.Line:
                    QuadriLineExtentAttribute lineExt = (QuadriLineExtentAttribute)loc;
                    if (lineExt.RefLink.NetElementId == m_refLink.NetElementId)
                    {
                        Add(lineExt.Start, lineExt.End, feature, null);
                    }
                    break;
                // A point becomes a zero-length range, which Add turns into a point segment.
                case QuadriExtentType.Point:
                    QuadriPointExtentAttribute pointExt = (QuadriPointExtentAttribute)loc;
                    if (pointExt.RefLink.NetElementId == m_refLink.NetElementId)
                    {
                        Add(pointExt.Location, pointExt.Location, feature, null);
                    }
                    break;
            }
        }
    }
}

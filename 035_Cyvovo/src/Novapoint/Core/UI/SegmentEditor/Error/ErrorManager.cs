/*
 * Collects segment-editor errors into named handlers and writes them to a user log. ErrorManager
 * creates one handler per name on first request, reuses it after that, and on Dump passes the log
 * to each handler. FeatureOverlapExtentHandler groups overlap segments by feature and net element.
 * On Dump, each group sorts its segments, joins consecutive ones, and emits one warning per merged
 * run.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Core.Log;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;
using Cyvovo.Beldalio.Core.UI.SegmentEditor.Error;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Error
{
    public class ErrorManager
    {

        Dictionary<string, IErrorHandler> m_handlers = new Dictionary<string, IErrorHandler>();

        public void Dump(IUserLog userLog)
        {
            foreach(KeyValuePair<string,IErrorHandler> item in m_handlers)
                item.Value.Dump(userLog);
        }

        public T GetOrCreateHandler<T>(string name) where T : IErrorHandler,new()
        {
            IErrorHandler value = null;
            // If the name already exists, the stored handler is returned. If that handler was
            // created as a different type, the cast throws InvalidCastException and nothing is
            // added.
            if (m_handlers.TryGetValue(name, out value))
                return (T)value;
            var newHandler = new T();
            m_handlers.Add(name, newHandler);
            return newHandler;
        }
    }


    class FeatureOverlapSegment
    {
        QuadriFeatureItem m_feature = null;
        public FeatureOverlapSegment(QuadriFeatureItem feature)
        {
            m_feature = feature;
        }
        List<SegmentInfor> m_segments = new List<SegmentInfor>();
        public void AddSegment(SegmentInfor seg)
        {
            m_segments.Add(seg);
        }

        /// <summary>
        /// For the feature overlaps spans, it may be overlapped one-by-one, we are going to merge them together, so one extent error item for all.
        /// </summary>
        public List<IUserLogItem> CreateLogItem()
        {
            List<IUserLogItem> results = new List<IUserLogItem>();
            // Sorting by RelFrom lets adjacency be tested by comparing one segment's RelTo with
            // the next segment's RelFrom.
            m_segments.Sort(delegate (SegmentInfor l, SegmentInfor r) { return Comparer<double>.Default.Compare(l.RelFrom, r.RelFrom); });

            // Reading index 0 needs at least one segment, and AddError always adds one right after
            // creating a group.
            SegmentInfor start = m_segments[0];
            SegmentInfor firstSeg = start;
            for (int i = 1, to = m_segments.Count - 1; i <= to; i++)
            {
                SegmentInfor seg = m_segments[i];

                if (start.RelTo != seg.RelFrom || i == to)  // finish a round merging,output
                {
                    // Both ends are scaled by the first segment's link length. For example, sorted
                    // spans [0,0.2], [0.2,0.5], [0.5,0.9] on a link of length 100 join at each
                    // step, and at the last index they yield one warning from 0 to 90.
                    double totalLen = firstSeg.RefLink.Length;
                    IUserLogItem item = new UserLogItem(int.MaxValue, string.Format(Resources.FeatureOverlapExtent, m_feature , firstSeg.RefLink , firstSeg.RelFrom * totalLen, seg.RelTo * totalLen)) { Item = m_feature };
                    results.Add(item);
                    // The segment that broke the chain starts the next run.
                    firstSeg = seg;
                }
                start = seg;
            }
            return results;
        }
    }


    public class FeatureOverlapExtentHandler : IErrorHandler
    {

        Dictionary<long, FeatureOverlapSegment> m_overlaps = new Dictionary<long, FeatureOverlapSegment>();

        public void Dump(IUserLog userLog)
        {
            foreach(KeyValuePair<long,FeatureOverlapSegment> item in m_overlaps)
            {
                var items = item.Value.CreateLogItem();
                foreach (IUserLogItem item2 in items)
                    userLog.Warn(item2);
            }
        }

        public void AddError(QuadriFeatureItem feature, SegmentInfor seg)
        {
            long featId = feature.FeatureId;
            // The feature id goes into the upper 32 bits and the net element id is added below it,
            // so each feature/element pair gets its own group. For example, feature 5 and element
            // 7 give 5 × 4294967296 + 7 = 21474836487.
            featId <<= 32;
            featId += seg.RefLink.NetElementId;
            FeatureOverlapSegment overlapSeg = null;
            if(!m_overlaps.TryGetValue(featId, out overlapSeg))
            {
                overlapSeg = new FeatureOverlapSegment(feature);
                m_overlaps.Add(featId, overlapSeg);
            }
            overlapSeg.AddSegment(seg);
        }
    }
}

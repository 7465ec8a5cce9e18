/*
 * Keeps items as an observable collection and raises CollectedReportTreshold after every change,
 * removals and clears included, whenever the count is at or above a threshold capped at 20.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace AnalyticsReporter
{
    public class CollectedUserReports<T> : ObservableCollection<T>
    {
        readonly int m_CollectedThreshold;

        public CollectedUserReports(int threshold)
        {
            // Values above 20 become 20, so a threshold of 50 fires on the twentieth item, while
            // zero or negative values fire on every change.
            m_CollectedThreshold = threshold > 20 ? 20 : threshold;
        }

        public CollectedUserReports(int threshold, IList<T> source) : base(source)
        {
            m_CollectedThreshold = threshold > 20 ? 20 : threshold;
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            if (this.Count >= m_CollectedThreshold)
            {
                OnReportTreshold(e);
            }
        }

        protected virtual void OnReportTreshold(EventArgs e)
        {
            EventHandler handler = CollectedReportTreshold;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event EventHandler CollectedReportTreshold;
    }
}

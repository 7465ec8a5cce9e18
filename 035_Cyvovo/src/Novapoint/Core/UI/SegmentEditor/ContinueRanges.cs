using System.Collections.Generic;
using System;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    /// <summary>
    /// Represent a set of continuous ranges.
    /// </summary>
    internal class ContinueRanges
    {
        // The step of continuous ranges.
        private int m_step;

        // The start or end station of picked features.
        private List<int> m_values = new List<int>();

        // The empty ranges. These empty ranges will be the new feature range candidates when user insert a new feature through gap filling operation.
        private List<KeyValuePair<int, int>> m_ranges = null;

        // The points should not be counted when calculating the empty ranges.
        private HashSet<int> m_notIncludeValuesWhenComputeEmptyRange = new HashSet<int>();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="step"> The step of continuous range.</param>
        public ContinueRanges(int step)
        {
            // Two stations count as continuous when they are equal or exactly one step apart.
            m_step = step;
        }
       
        /// <summary>
        /// Add a new value.
        /// </summary>
        /// <param name="value">                        The start/end station. </param>
        /// <param name="notIncludeWhenComputeEmptyRange">
        /// Indicate whether to include the station when computing the empty ranges.
        /// </param>
        public void Add(int value, bool notIncludeWhenComputeEmptyRange)
        {
            // Duplicates are kept; equal neighbours still count as continuous after sorting.
            m_values.Add(value);

            // Marks a station that an earlier refinement already used as a range bound, so it does
            // not count as a gap again.
            if (notIncludeWhenComputeEmptyRange)
                m_notIncludeValuesWhenComputeEmptyRange.Add(value);
        }

        /// <summary>
        /// Analyze the values and build the empty ranges.
        /// </summary>
        public void Build()
        {
            // With fewer than two stations no range can form. m_ranges stays null, so Ranges
            // returns null and NumRanges returns 0.
            if (m_values.Count <= 1)
                return;

            m_ranges = new List<KeyValuePair<int, int>>();
            // Sorting is required because runs are detected only between neighbouring values.
            m_values.Sort();
            int prev = m_values[0];
            int rangeBegin = prev;
            // Example with step 10 and values 0, 10, 10, 20, 50: the run 0..20 gets gapCount 3 and
            // is added as (0,20). The break at 50 closes that run, and 50 alone at the end yields
            // no range.
            for (int gapCount = 0, lastIndex = m_values.Count - 1, iter = 1; iter <= lastIndex; ++iter)
            {
                int cur = m_values[iter];
                
                bool isContinueRange = prev == cur || cur == (prev + m_step);
                // NOTE: a range could be refine multiple times. If a station has been refined in previous refine, the range's bound 
                // will change and "notIncludeValuesWhenComputeEmptyRange" is used to exlcude these stations from being computed twice.
                if (isContinueRange && !m_notIncludeValuesWhenComputeEmptyRange.Contains(cur))
                    ++gapCount;

                // A run closes at a break or at the last value. At a break it ends at prev,
                // because cur already starts the next run.
                if (!isContinueRange || iter == lastIndex)
                {                    
                    int rangeEnd = isContinueRange ? cur : prev;
                    // A run whose steps all land on excluded stations, or a single isolated value,
                    // produces no range.
                    if (gapCount > 0)
                        m_ranges.Add(new KeyValuePair<int, int>(rangeBegin, rangeEnd));

                    rangeBegin = cur;
                    gapCount = 0;
                }

                prev = cur;
            }
        }

        /// <summary>
        /// Gets the number of empty ranges.
        /// </summary>
        public int NumRanges
        {
            get { return m_ranges == null ? 0 : m_ranges.Count; }
        }

        /// <summary>
        /// Gets the continuous empty range list.
        /// </summary>
        public List<KeyValuePair<int, int>> Ranges
        {
            get { return m_ranges; }
        }
    }
}

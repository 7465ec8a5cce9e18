/*
 * Counts a task's steps up to a maximum and logs each step's message with the new count.
 */
using System;
using log4net;

namespace Cyvovo.Core.UI.Progress.Obsolete
{
    /// <summary>
    /// The progress item the older progress manager hands out.
    /// </summary>
    internal class ProgressItem : IProgressItem
    {
        private static readonly ILog m_Log = LogManager.GetLogger(typeof(ProgressItem));

        public long Maximum { get; set; }

        public long StepSize { get; set; } = 1;

        private long m_Value;

        public bool Done { get; set; }

        public void PerformStep(string message)
        {
            // The count stops at Maximum: with Maximum 10, StepSize 3 and a count of 9, the step
            // gives 10, not 12.
            m_Value = System.Math.Min(Maximum, m_Value + StepSize);
            m_Log.DebugFormat("{0} ({1}/{2})", message, m_Value, Maximum);
        }
    }
}

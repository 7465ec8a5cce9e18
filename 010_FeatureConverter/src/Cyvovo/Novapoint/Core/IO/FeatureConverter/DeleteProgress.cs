/*
 * Reports the progress of deleting features with the same pattern as the conversion reporter. The
 * constructor opens a custom progress dialog and then creates an item scaled to percent.
 * showProgress posts a message each time the whole percentage changes. complete or Dispose marks
 * the item done and closes the dialog once. ProgressManager.Instance() is fetched again at each
 * use rather than stored.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using Cyvovo.Core.UI.Progress.Obsolete;

namespace Cyvovo.Novapoint.Core.IO.FeatureConverter
{
    internal class DeleteProgress : IDisposable
    {
        #region Fields

        /// <summary>
        /// Null when ProgressManager.Instance() returned null at construction, or after complete or
        /// cleanup has closed the view.
        /// </summary>
        protected IProgressItem m_progressItem;

        protected int m_reportInterval;

        protected int m_prevpercentage;

        protected int m_max;

        #endregion


        #region Constructors and Destructors

        public DeleteProgress(int max)
            : base()
        {
            if (null != ProgressManager.Instance())
            {
                m_max = max;
                // Here the view is opened before the progress item is created, the reverse of the
                // order used by the conversion reporter.
                ProgressManager.Instance().OpenView(ProgressDialogType.Custom);
                IProgressItem progressItem = (m_progressItem = ProgressManager.Instance().CreateProgressItem());
                progressItem.Done = false;
                m_progressItem.StepSize = 1;
                m_progressItem.Name = "Feature Convert Process";
                m_progressItem.Minimum = 0;
                m_reportInterval = 1;
                m_progressItem.Maximum = 100;
                // For non-negative steps -1 is never a computed percentage, so the first report
                // always posts.
                m_prevpercentage = -1;
                return;
            }
            m_progressItem = null;
        }

        #endregion


        #region Methods

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // The flag is ignored; every Dispose call runs the same cleanup.
            CleanupProgressItem();
        }

        private void CleanupProgressItem()
        {
            IProgressItem progressItem = m_progressItem;
            if (null != progressItem)
            {
                progressItem.Done = true;
                ProgressManager.Instance().CloseView();
                m_progressItem = null;
            }
        }

        public void showProgress(int step)
        {
            if (null != m_progressItem)
            {
                int percentage;
                int max = m_max;
                // With max 400, steps 0 to 3 give 0 percent and step 4 gives 1, so only the first
                // step reaching each new percentage posts a message.
                percentage = step * 100 / max;
                if (m_prevpercentage != percentage && 0 == percentage % m_reportInterval)
                {
                    var strs = string.Format(Resources.DeletingFeature, percentage, step, max);
                    m_progressItem.PerformStep(strs);
                }
                // Updated even when nothing was posted, so the next comparison is always against
                // the latest computed percentage.
                m_prevpercentage = percentage;
            }
        }

        public void complete()
        {
            if (null != m_progressItem)
            {
                m_progressItem.PerformStep(Resources.DeletionCompleted);
                m_progressItem.Done = true;
                ProgressManager.Instance().CloseView();
                // Clearing the field makes a later Dispose find nothing to clean up, so CloseView
                // is not called twice.
                m_progressItem = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}

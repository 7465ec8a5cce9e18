/*
 * Reports the progress of a feature conversion through the shared ProgressManager. The constructor
 * creates a progress item and opens a custom dialog. showProgress turns a step count into a whole
 * percentage and posts a message only when that percentage changes. complete or Dispose marks the
 * item done and closes the dialog. Whichever of those runs first clears the item, so the other
 * then does nothing.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using Cyvovo.Core.UI.Progress.Obsolete;

namespace Cyvovo.Novapoint.Core.IO.FeatureConverter
{
    internal class CovertProgress : IDisposable
    {
        #region Fields

        /// <summary>
        /// Null when no ProgressManager was available at construction, or after the dialog has been
        /// closed; each public method checks it before touching the dialog.
        /// </summary>
        protected IProgressItem m_progressItem;

        protected int m_reportInterval;

        /// <summary>
        /// Starts at -1 so that the first showProgress call, even at 0 percent, always posts a
        /// message.
        /// </summary>
        protected int m_prevpercentage;

        protected int m_max;

        #endregion


        #region Constructors and Destructors

        public CovertProgress(int max)
            : base()
        {
            ProgressManager progressManager = ProgressManager.Instance();
            if (null != progressManager)
            {
                m_max = max;
                IProgressItem progressItem = (m_progressItem = progressManager.CreateProgressItem());
                progressItem.Done = false;
                m_progressItem.StepSize = 1;
                m_progressItem.Name = Resources.FeatureConvertProcess;
                m_progressItem.Minimum = 0;
                m_reportInterval = 1;
                // The item counts in percent rather than in steps, so m_max only scales the step
                // number inside showProgress.
                m_progressItem.Maximum = 100;
                m_prevpercentage = -1;
                progressManager.OpenView(ProgressDialogType.Custom);
                return;
            }
            m_progressItem = null;
        }

        #endregion


        #region Methods

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            CleanupProgressItem();
        }

        private void CleanupProgressItem()
        {
            IProgressItem progressItem = m_progressItem;
            if (null !=  progressItem)
            {
                progressItem.Done = true;
                var progressManager = ProgressManager.Instance();
                progressManager.CloseView();
                m_progressItem = null;
            }
        }

        public void showProgress(int step)
        {
            if (null !=  m_progressItem)
            {
                int percentage;
                int max = m_max;
                // Integer division truncates: with max 200, step 1 gives 0, and steps 2 and 3 both
                // give 1, so step 3 posts nothing.
                percentage = step * 100 / max;
                // With m_reportInterval fixed at 1 the modulo test always passes, so only the
                // change check filters messages.
                if (m_prevpercentage != percentage && 0 == percentage % m_reportInterval)
                {
                    var strs = string.Format(Resources.ConvertingFeature, percentage, step, max);
                    m_progressItem.PerformStep(strs);
                }
                m_prevpercentage = percentage;
            }
        }

        public void complete()
        {
            if (null !=  m_progressItem)
            {
                // Posts the completion message before marking the item done, then clears the field
                // so a later Dispose does not close the view a second time.
                m_progressItem.PerformStep(Resources.ConvertionCompleted);
                m_progressItem.Done = true;
                ProgressManager progressManager = ProgressManager.Instance();
                if (null !=  progressManager)
                {
                    progressManager.CloseView();
                }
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

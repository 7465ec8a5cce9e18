using Cyvovo.Core.Log;

namespace Cyvovo.Novapoint.Core.Tools.Utilities
{
    /// <summary>
    /// The changes a task tool makes to its model while it is active, as one transaction: begun when the tool
    /// is entered, kept when the tool is confirmed, and taken back when the tool ends without a confirm
    /// (a cancel).
    /// </summary>
    public class ToolTransactionHelper
    {
        private readonly TaskPerformerHelper m_Helper;
        private QuadriModel m_Model;
        private bool m_Confirmed;

        /// <summary>
        /// Creates the transaction of the tool whose task helper is <paramref name="helper"/>.
        /// </summary>
        public ToolTransactionHelper(TaskPerformerHelper helper)
        {
            m_Helper = helper;
        }

        /// <summary>
        /// Starts recording the changes made to the tool's current model.
        /// </summary>
        public void Begin()
        {
            End();
            m_Model = m_Helper.GetCurrentModel();
            m_Confirmed = false;
            m_Model?.BeginRecordChanges();
        }

        /// <summary>
        /// Keeps the changes made in the transaction, those made up to its end included.
        /// </summary>
        public void Confirm()
        {
            m_Confirmed = true;
        }

        /// <summary>
        /// Ends the transaction: the changes made since <see cref="Begin"/> are kept when it was confirmed, and
        /// taken back otherwise.
        /// </summary>
        public void End()
        {
            if (m_Model == null)
                return;
            QuadriModel model = m_Model;
            m_Model = null;
            if (!model.IsDisposed)
                model.EndRecordChanges(!m_Confirmed);
        }

        /// <summary>
        /// Whether the tool may be cancelled: not while its model is in a batch update (a computation is still
        /// writing to it). When it may, the user is told that the changes the tool made are taken back.
        /// </summary>
        public bool QueryCancel(IUserLog userLog)
        {
            if (m_Model == null || m_Model.IsDisposed)
                return true;
            if (m_Model.IsBatchUpdatePending)
            {
                userLog.Warn(new UserLogItem(0, "The tool cannot be cancelled while its model is being updated."));
                return false;
            }
            if (!m_Confirmed && m_Model.HasRecordedChanges())
                userLog.Info(new UserLogItem(0, "The changes the tool made to the model are taken back."));
            return true;
        }
    }
}

using System;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using QuadriBIMClientAPI.Model;
using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// A server operation (a share) on a workset as one transaction: the transaction file beside the workset tells,
    /// while it runs, how far it came, so that a workset left by an operation that did not finish is known when it
    /// is opened again. Commit and Rollback end it and take the file away.
    /// </summary>
    public class TransactionControl
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly TransactionMetaData m_MetaData;

        /// <param name="quadriModelFileName">The workset's model file.</param>
        public TransactionControl(string quadriModelFileName)
        {
            m_MetaData = new TransactionMetaData(quadriModelFileName);
        }

        internal TransactionControl(string quadriModelFileName, ServerOperationEnum serverOperation, ServerProperties worksetProperties)
        {
            m_MetaData = new TransactionMetaData(quadriModelFileName, serverOperation, 0, 0, 0);
            WorksetProperties = worksetProperties;
            m_MetaData.CreateTransactionFile(TransactionMetaData.TransactionStageEnum.CommitNotStarted);
        }

        /// <summary>The server properties of the workset the transaction runs on.</summary>
        public ServerProperties WorksetProperties { get; private set; }

        /// <summary>
        /// Whether the workset may be opened. A transaction that had not saved anything yet, or that reached the server,
        /// left nothing half done: its file is taken away. One that saved the workset but did not reach the server left
        /// local changes the server does not have: the user chooses whether to open the workset all the same.
        /// </summary>
        public bool CanOpenWorkset()
        {
            m_MetaData.ReadTransactionFile();
            if (m_MetaData.TransactionStage == TransactionMetaData.TransactionStageEnum.LocalSaveCompleted)
            {
                m_Log.WarnFormat("The workset was left in an unfinished {0}", m_MetaData.ServerOperationType);
                if (MessageBox.Show(ServerOperations.ParentForm, string.Format("The last {0} of this workset did not reach the server. Its changes are kept in the workset, not on the server.\nOpen the workset?", m_MetaData.ServerOperationType),
                    System.Windows.Forms.Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return false;
                }
            }
            m_MetaData.DeleteTransactionFiles();
            return true;
        }

        /// <summary>Ends the transaction: its changes reached the server.</summary>
        public void Commit()
        {
            m_MetaData.CreateTransactionFile(TransactionMetaData.TransactionStageEnum.ServerCommitCompleted);
            m_MetaData.DeleteTransactionFiles();
        }

        /// <summary>Ends the transaction that failed (with <paramref name="ex"/>, or cancelled when null): nothing reached the server.</summary>
        public void Rollback(Exception ex)
        {
            if (ex != null)
            {
                m_Log.Error("Transaction rolled back", ex);
            }
            m_MetaData.DeleteTransactionFiles();
        }

        /// <summary>Throws the exception the developer chose in the progress dialog, to try a transaction's failure.</summary>
        public void CheckForDebugExceptions()
        {
            ServerOperations.CheckForDebugExceptions();
        }
    }
}

/*
 * Records a server transaction's progress in a sidecar file next to a model file, so the state
 * survives a restart. The sidecar has the "InTransaction" extension and holds one key=value line
 * per field. CreateTransactionFile writes the current fields with a new stage, ReadTransactionFile
 * loads them back, and DeleteTransactionFiles removes the sidecar and a matching ".trs" file. When
 * the model name is null or empty, no file is read, written or deleted, but the stage is still
 * tracked in memory.
 */
using System;
using System.IO;
using System.Reflection;
using log4net;
using QuadriBIMClientAPI.Model;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    public class TransactionMetaData
    {
        public enum TransactionStageEnum { None, CommitNotStarted, LocalSaveCompleted, ServerCommitCompleted };
        private ServerOperationEnum m_ServerOperationType;
        private const String TRANSACTION_PARAM_SERVEROPERATION = "ServerOperation";
        private int m_TransactionId;
        private const String TRANSACTION_PARAM_ID = "Id";
        private int m_TransactionTimeout;
        private const String TRANSACTION_PARAM_TIMEOUT = "Timeout";
        private int m_TransactionTaskId;
        private const String TRANSACTION_PARAM_TASKID = "TaskId";
        private TransactionStageEnum m_TransactionStage;
        private const String TRANSACTION_PARAM_STAGE = "Stage";
        private const String IN_TRANSACTION_EXTENSION = "InTransaction";
        private readonly string m_QuadriModelName;

        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// All values start at zero or default, which suits reading an existing file with
        /// ReadTransactionFile.
        /// </summary>
        public TransactionMetaData(string quadriModelName)
        {
            m_QuadriModelName = quadriModelName;
            m_ServerOperationType = default(ServerOperationEnum);
            m_TransactionTaskId = 0;
            m_TransactionTimeout = 0;
            m_TransactionId = 0;
            m_TransactionStage = TransactionStageEnum.None;
        }

        /// <summary>
        /// The stage starts at None and only changes through CreateTransactionFile,
        /// ReadTransactionFile or DeleteTransactionFiles.
        /// </summary>
        public TransactionMetaData(string quadriModelName, ServerOperationEnum serverOperationType,
                                               int transactionTaskId, int transactionTimeout, int transactionId)
        {
            m_QuadriModelName = quadriModelName;
            m_ServerOperationType = serverOperationType;
            m_TransactionTaskId = transactionTaskId;
            m_TransactionTimeout = transactionTimeout;
            m_TransactionId = transactionId;
            m_TransactionStage = TransactionStageEnum.None;
        }

        /// <summary>
        /// The stage is stored even when there is no file name. StreamWriter replaces any existing
        /// file, so each call rewrites all five lines, for example "TaskId=42" and
        /// "Stage=LocalSaveCompleted".
        /// </summary>
        public void CreateTransactionFile(TransactionStageEnum transactionStage)
        {
            m_TransactionStage = transactionStage;
            String transactionFileName = GetTransactionFilename();
            if (transactionFileName != null)
            {
                // Key names and enum names written here must match what ReadTransactionFile
                // parses.
                using (StreamWriter file = new StreamWriter(transactionFileName))
                {
                    file.WriteLine("{0}={1}", TRANSACTION_PARAM_SERVEROPERATION, m_ServerOperationType.ToString());
                    file.WriteLine("{0}={1}", TRANSACTION_PARAM_TASKID, m_TransactionTaskId.ToString());
                    file.WriteLine("{0}={1}", TRANSACTION_PARAM_ID, m_TransactionId.ToString());
                    file.WriteLine("{0}={1}", TRANSACTION_PARAM_TIMEOUT, m_TransactionTimeout.ToString());
                    file.WriteLine("{0}={1}", TRANSACTION_PARAM_STAGE, m_TransactionStage.ToString());
                }
            }
        }

        /// <summary>
        /// The stage resets to None only if the sidecar existed. The ".trs" file is checked and
        /// deleted on its own, so either file can be missing.
        /// </summary>
        public void DeleteTransactionFiles()
        {
            String transactionFileName = GetTransactionFilename();
            if ((transactionFileName != null) && (File.Exists(transactionFileName)))
            {
                File.Delete(transactionFileName);
                m_TransactionStage = TransactionStageEnum.None;
                m_Log.DebugFormat("Transaction file '{0}' deleted", transactionFileName);
            }
            String trsFileName = String.IsNullOrEmpty(m_QuadriModelName) ? null : Path.ChangeExtension(m_QuadriModelName, "trs");
            if ((trsFileName != null) && (File.Exists(trsFileName)))
            {
                File.Delete(trsFileName);
                m_Log.DebugFormat("Trs file '{0}' deleted", trsFileName);
            }
        }

        /// <summary>
        /// Fields missing from the file keep their current values, and unknown keys are ignored. A
        /// line that fails to parse is logged and skipped, and later lines still apply.
        /// </summary>
        public void ReadTransactionFile()
        {
            string transactionFileName = GetTransactionFilename();
            if ((transactionFileName != null) && File.Exists(transactionFileName))
            {
                using (StreamReader file = new StreamReader(transactionFileName))
                {
                    String strLine;
                    while ((strLine = file.ReadLine()) != null)
                    {
                        try
                        {
                            // Lines without exactly one '=' give a token count other than two and
                            // are skipped, so a value containing '=' is also dropped.
                            String[] tokens = strLine.Split(new char[] { '=' });
                            if (tokens.Length == 2)
                            {
                                String key = tokens[0];
                                String value = tokens[1];
                                switch (key)
                                {
                                    case TRANSACTION_PARAM_SERVEROPERATION:
                                        // Enum.Parse expects the names written by ToString in
                                        // CreateTransactionFile.
                                        m_ServerOperationType = (ServerOperationEnum)Enum.Parse(typeof(ServerOperationEnum), value);
                                        break;
                                    case TRANSACTION_PARAM_TASKID:
                                        m_TransactionTaskId = Convert.ToInt32(value);
                                        break;
                                    case TRANSACTION_PARAM_ID:
                                        m_TransactionId = Convert.ToInt32(value);
                                        break;
                                    case TRANSACTION_PARAM_TIMEOUT:
                                        m_TransactionTimeout = Convert.ToInt32(value);
                                        break;
                                    case TRANSACTION_PARAM_STAGE:
                                        m_TransactionStage = (TransactionStageEnum)Enum.Parse(typeof(TransactionStageEnum), value);
                                        break;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            m_Log.Error(String.Format("Exception while reading transaction file '{0}' [{1}]", transactionFileName, ex.Message));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Swaps the model's extension. For example, "C:\data\road.qm" becomes
        /// "C:\data\road.InTransaction". Returns null when there is no model name.
        /// </summary>
        private String GetTransactionFilename()
        {
            if (!String.IsNullOrEmpty(m_QuadriModelName))
            {
                return Path.ChangeExtension(m_QuadriModelName, IN_TRANSACTION_EXTENSION);
            }
            return null;
        }

        public ServerOperationEnum ServerOperationType { get { return m_ServerOperationType; } }
        public int TransactionId { get { return m_TransactionId; } }
        public int TransactionTimeout { get { return m_TransactionTimeout; } }
        public int TransactionTaskId { get { return m_TransactionTaskId; } }
        public TransactionStageEnum TransactionStage { get { return m_TransactionStage; } }
    }
}

#nullable disable annotations

using System;
using System.Collections.Generic;
using System.IO;
using Cyvovo.Core.IO;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriModel: a model made of its information, its task tree and its project, saved and reloaded
    /// as one.
    /// </summary>
    public partial class QuadriModel
    {
        #region Constructors

        private QuadriModel(QuadriModel.Info info, QuadriTaskTree taskTree, QuadriProject project)
        {
            if (null == info)
            {
                throw new ArgumentNullException("info");
            }
            if (null == taskTree)
            {
                throw new ArgumentNullException("taskTree");
            }
            if (null == project)
            {
                throw new ArgumentNullException("project");
            }

            m_Info = info;
            m_TaskTree = taskTree;
            m_QuadriProject = project;
            ModelId = info.ModelId;
            m_TaskLocks = new TaskLockKeeper();
            m_TemporaryObjectManager = new TemporaryObjectManager(this);
            m_IdsOfModifiedTaskTypes = new HashSet<int>();

            project.SetModel(this);
            taskTree.SetModel(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// True once the model has been disposed.
        /// </summary>
        public bool IsDisposed
        {
            get
            {
                return m_Disposed;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Saves the project, the task tree and the model information, inside a transaction control file: while it
        /// is active the save has not finished, and opening the model is refused.
        /// </summary>
        private void InternalSave()
        {
            TransactionControlFile transactionControl = global::Module1.CreateTransactionControl(FileName);
            transactionControl.Begin(string.Format("Saving model '{0}'", Name));
            SaveProject();
            SaveTaskTree();
            m_Info.Save();
            transactionControl.End();
        }

        /// <summary>
        /// True when the database file has more than doubled since it was last purged (the engine compacts it on
        /// open when so).
        /// </summary>
        private static bool IsPurgeNeeded(string gddFileName, long lastPurgeFileSize)
        {
            if (!File.Exists(gddFileName))
            {
                return false;
            }
            long size = new FileInfo(gddFileName).Length;
            return lastPurgeFileSize > 0 && size > 2 * lastPurgeFileSize;
        }

        /// <summary>
        /// Reads the project and the task tree again from the model's files.
        /// </summary>
        private void ReloadModel()
        {
            EnsureNotDisposed();
            OnReloadModelStarting(new ModelEventArgs(this));

            string typeRegistryFileName = string.IsNullOrEmpty(m_Info.FeatureCatalogueFileName)
                ? null
                : Path.Combine(Path.GetDirectoryName(FileName), m_Info.FeatureCatalogueFileName);
            QuadriProject newProject = QuadriProject.OpenPersistent(Path.ChangeExtension(FileName, null), this, false,
                TypeRegistryNeededHelper(Category), typeRegistryFileName, m_Info);
            QuadriProject oldProject = m_QuadriProject;
            m_QuadriProject = newProject;
            if (null != oldProject)
            {
                ((IDisposable)oldProject).Dispose();
            }

            ReloadTaskModel();
            OnReloadModelPerformed(new ModelEventArgs(this));
        }

        #endregion
    }
}

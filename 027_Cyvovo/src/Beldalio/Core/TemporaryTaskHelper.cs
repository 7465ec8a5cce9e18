/*
 * Runs the creation or editing of a task on a QuadriModel as a temporary transaction that is later
 * either applied or rolled back. StartNew creates a hidden task definition with its own execution.
 * StartEdit adds a temporary execution to an existing definition and first copies that
 * definition's attachment files to a backup folder under the system temp path. Apply either makes
 * the new definition visible, or copies the temporary execution's property values and result
 * queries into the existing last execution and then deletes the temporary one. Rollback deletes
 * the new definition, or deletes the temporary execution and restores the backed-up attachments.
 * Once either Apply or Rollback has cleared the temporary execution, calling either of them again
 * throws InvalidOperationException.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core
{
    /// <summary>
    /// Class used for storing (serializing) and executing tasks.
    /// This class is for temporary usage only, doing the task in a "safe" transaction scoped environment
    /// </summary>
    public class TemporaryTaskHelper
    {
        /// <summary>
        /// Set only in edit mode. In new mode it stays null, and m_TemporaryTaskDefinition is set
        /// instead.
        /// </summary>
        private QuadriTaskDefinition	m_ExistingTaskDefinition;
        /// <summary>
        /// Apply and Rollback choose their branch by testing this field: non-null means new mode,
        /// null means edit mode.
        /// </summary>
        private QuadriTaskDefinition	m_TemporaryTaskDefinition;
        /// <summary>
        /// Set in both modes. While it is non-null a transaction is open, and Apply, Rollback and
        /// IsTemporaryTaskPresent all test it.
        /// </summary>
        private QuadriTaskExecution		m_TemporaryTaskExecution;

        private QuadriModel             m_CurrentModel;

        /// <summary>
        /// Shared across the whole transaction. It is initialized on the temporary execution so
        /// edits land there, and Apply and Rollback later reinitialize it.
        /// </summary>
        private TaskSerializerBase  	m_TaskSerializer;

        //Start new transaction Task, stores current values to current values to delete on NEW transaction completion (rollback)
        public static TemporaryTaskHelper StartNew( QuadriModel currentModel, TaskSerializerBase taskSerializer,
            [MarshalAs( UnmanagedType.U1 )] bool useCompositeTaskDefinition, string taskName)
        {
            if ( null == currentModel )
            {
                throw new ArgumentNullException( "currentModel" );
            }

            if ( null == taskSerializer )
            {
                throw new ArgumentNullException( "taskSerializer" );
            }

            // The private constructor only stores the model and serializer; BeginNewTask then
            // creates the hidden definition and its execution.
            TemporaryTaskHelper	starter = new TemporaryTaskHelper( currentModel, taskSerializer);
            starter.BeginNewTask( useCompositeTaskDefinition, taskName );
            return starter;
        }


        //Start Edit transaction Task, stores current values to current values to save on EDIT transaction completion (rollback)
        public static TemporaryTaskHelper StartEdit( QuadriTaskDefinition existingTaskDefinition, TaskSerializerBase taskSerializer )
        {
            if ( null == existingTaskDefinition )
            {
                throw new ArgumentNullException( "existingTaskDefinition" );
            }

            if ( null == taskSerializer )
            {
                throw new ArgumentNullException( "taskSerializer" );
            }

            // Edit mode takes the model from the existing definition, so the caller does not pass
            // one.
            TemporaryTaskHelper starter = new TemporaryTaskHelper(existingTaskDefinition.Model, taskSerializer );
            starter.BeginExistingTask(existingTaskDefinition );
            return starter;
        }

        /// <summary>
        /// Apply the temporary task to the model, finishing the temporary transaction task
        /// </summary>
        /// <param name="taskName">name of the task, only used for new tasks</param>
        /// <param name="parentFolder">the folder to place the task, only used for new tasks</param>
        public void Apply( string taskName, ITaskFolder parentFolder )
        {

            // Apply is only valid while a transaction is open, so a second Apply, or an Apply
            // after Rollback, fails here.
            if ( null == m_TemporaryTaskExecution )
            {
                throw new InvalidOperationException( "There is no temporary task to apply" );
            }

            QuadriModel	currentModel = m_CurrentModel;
            // The matching EndUpdate sits in the finally block, so it runs even when a step below
            // throws.
            currentModel.BeginUpdate();
            try
            {
                // A non-null temporary definition means the helper was started with StartNew.
                QuadriTaskDefinition newTask = m_TemporaryTaskDefinition;
                if (null != newTask)
                {
                    m_Log.DebugFormat("Apply (new) [temporaryTaskDefinition:{0}]", newTask);

                    // Rename if required
                    if (string.IsNullOrEmpty(taskName) )
                    {
                        // A null or empty name falls back to the name of the serializer's
                        // definition.
                        taskName = m_TaskSerializer.Definition.Name;
                    }
                    m_TemporaryTaskDefinition.Name = taskName;

                    // move to new parent if required.
                    if (null != parentFolder && parentFolder != m_TemporaryTaskDefinition.ParentFolder)
                    {
                        // The task is moved only when a folder is given and differs from its
                        // current parent; with null it stays where TaskRoot created it.
                        parentFolder.MoveInto(m_TemporaryTaskDefinition);
                        m_Log.DebugFormat("ApplyTemporaryTask: Task moved into {0}", parentFolder.Path);
                    }
                    DateTime now = DateTime.Now;
                    this.m_TemporaryTaskExecution.Time = now;
                    // Clearing Invisible undoes the hiding done in BeginNewTask, so this is the
                    // step that makes the task appear.
                    m_TemporaryTaskDefinition.Invisible = false;
                }
                else
                {
                    m_Log.DebugFormat("Apply (existing) [task:{0}]", m_ExistingTaskDefinition);

                    // Setting the time back to DateTime.MinValue undoes the ordering from
                    // BeginExistingTask, where the temporary execution was placed after the
                    // existing one. This happens before LastExecution is read on the next line.
                    m_TemporaryTaskExecution.Time = DateTime.MinValue;

                    QuadriTaskExecution existingExecution = m_ExistingTaskDefinition.LastExecution;

                    // Must uninit and init again to update buffered property values
                    m_TaskSerializer.Uninitialize();
                    // The serializer now points at the existing execution, so the SetPropertyValue
                    // calls below write into it.
                    m_TaskSerializer.Initialize(existingExecution);

                    // Copying properties over to Existing execution
                    GenericTaskSerializer	temporaryGenericTaskSerializer = new GenericTaskSerializer( m_TaskSerializer.Definition );
                    // A second serializer reads from the temporary execution. Each property of the
                    // definition is read there and written to the existing execution, so an edited
                    // value replaces the old one.
                    temporaryGenericTaskSerializer.InitializeTemporary( m_TemporaryTaskExecution );
					foreach( TaskPropertyDefinition propertyDefinition in m_TaskSerializer.Definition.Properties)
                    {
                        m_TaskSerializer.SetPropertyValue(propertyDefinition, temporaryGenericTaskSerializer.GetPropertyValue(propertyDefinition));
                    }
                    // Result queries are not task properties, so they are copied separately.
                    existingExecution.ResultQuery = this.m_TemporaryTaskExecution.ResultQuery;
                    existingExecution.NetElementResultQuery = this.m_TemporaryTaskExecution.NetElementResultQuery;

                    DateTime now = DateTime.Now;
                    existingExecution.Time = now;

                    // The temporary execution is deleted only after its values have been copied.
                    // The backups are then discarded because the edited attachments are kept.
                    m_ExistingTaskDefinition.DeleteTaskExecution(m_TemporaryTaskExecution.ID);
                    ClearAttachmentBackup();
                }
                // Clearing all three fields closes the transaction; IsTemporaryTaskPresent becomes
                // false.
                m_TemporaryTaskDefinition = null;
                m_TemporaryTaskExecution = null;
                m_ExistingTaskDefinition = null;
            }
            finally
            {
                currentModel.EndUpdate();
            }
        }
        public void Apply()
        {
            Apply(null, null);
        }

        //Rollback Task
        //remove temporary Date from temporary task in transaction
        public void Rollback()
        {
            QuadriTaskExecution	temporaryExecution = m_TemporaryTaskExecution;
            if ( null == temporaryExecution )
            {
                // Rollback also requires an open transaction.
                throw new InvalidOperationException( "There is no temporary task to rollback" );
            }


            m_Log.DebugFormat("Rollback [m_TemporaryTaskDefinition:{0}, m_TemporaryTaskExecution:{1}]",m_TemporaryTaskDefinition, temporaryExecution  );

            if ( null != m_TemporaryTaskDefinition )
            {
                // The serializer is still initialized on the temporary execution here, so its
                // attachment folder belongs to the new task. That folder is deleted recursively
                // before the definition itself.
                string tempAttachmentFolder = m_TaskSerializer.GetAttachmentFolderPath();
                if (Directory.Exists(tempAttachmentFolder))
                {
                    Directory.Delete(tempAttachmentFolder, true);
                    m_Log.DebugFormat("Temporary attachment folder deleted: {0}", tempAttachmentFolder);
                }
                m_TemporaryTaskDefinition.Delete();
                m_TemporaryTaskDefinition = null;
                m_TemporaryTaskExecution = null;
                m_TaskSerializer.Uninitialize();
                m_ExistingTaskDefinition = null;
            }
            else
            {
                // Edit mode: the temporary execution is removed through the definition that owns
                // it.
                QuadriTaskDefinition	modificationDefinition = m_TemporaryTaskExecution.Definition;
                modificationDefinition.DeleteTaskExecution( m_TemporaryTaskExecution.ID );
                m_TemporaryTaskExecution = null;

                // Must uninit and init again to update buffered property values
                m_TaskSerializer.Uninitialize();
                // If the existing definition has no last execution, the serializer is left
                // uninitialized.
                QuadriTaskExecution	existingExecution = m_ExistingTaskDefinition.LastExecution;
                if ( null != existingExecution )
                {
                    m_TaskSerializer.Initialize( existingExecution );
                }

                // Copies the files saved by BackupAttachments back over the originals, discarding
                // any attachment edits.
                RestoreAttachments();
            }
        }

	    public QuadriTaskExecution TemporaryTaskExecution
	    {  
		    get { return m_TemporaryTaskExecution; }
	    }

        public QuadriTaskDefinition TemporaryTaskDefinition
        {
            get { return m_TemporaryTaskDefinition; }
        }

        /// <summary>
        /// True from a successful start until Apply or Rollback completes.
        /// </summary>
        public bool IsTemporaryTaskPresent
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                if (null == this)
                {
                    return false;
                }
                return (null != m_TemporaryTaskExecution);
            }
        }


        // Initialize Local variables and create a new temporary task transaction
        private void BeginNewTask( [MarshalAs( UnmanagedType.U1 )] bool useCompositeTaskDefinition, string taskName)
        {
            // Refuses to start a second transaction on a helper that already has one open.
            if( null != m_TemporaryTaskExecution)
            {
                throw new InvalidOperationException( "Temporary Task Transaction is already started" );
            }

            QuadriTaskDefinition taskDefinition;            
            if (useCompositeTaskDefinition)
            {
                taskDefinition = m_CurrentModel.TaskRoot.CreateCompositeTaskDefinition(m_TaskSerializer.Definition, taskName);
            }
            else
            {
                taskDefinition = m_CurrentModel.TaskRoot.CreateTaskDefinition(m_TaskSerializer.Definition, taskName);
            }

            m_TemporaryTaskDefinition = taskDefinition;
            // The definition stays hidden until Apply; Rollback deletes it instead.
            m_TemporaryTaskDefinition.Invisible = true;
            m_TemporaryTaskExecution = TaskPerformerHelper.CreateTaskExecution( this.m_TemporaryTaskDefinition,this.m_TaskSerializer);
            m_Log.DebugFormat("BeginNewTask [TemporaryTaskDefinition: {0}, Type:{1}]", m_TemporaryTaskDefinition , this.m_TaskSerializer.Definition.Name);
        }

        // Initialize Local variables and create a new temporary task transaction
        private void BeginExistingTask(QuadriTaskDefinition existingTaskDefinition)
        {
            if ( null == existingTaskDefinition )
            {
                throw new ArgumentNullException( "existingTaskDefinition" );
            }
            if( null != m_TemporaryTaskExecution)
            {
                throw new InvalidOperationException( "Temporary Task Transaction is already started" );
            }
            m_ExistingTaskDefinition	= existingTaskDefinition;

            // Captured before CreateNewExecution, so it refers to the execution that is being
            // edited.
            QuadriTaskExecution	existingExecution = existingTaskDefinition.LastExecution;

            // Backups are taken before any temporary execution exists, so they hold the attachment
            // files as they were before editing.
            BackupAttachments();

            // Create new Task execution
            QuadriTaskExecution	temporaryExecution
                = existingTaskDefinition.CreateNewExecution( TEMPORARY_TASK_TITLE );
            m_TemporaryTaskExecution = temporaryExecution;
            temporaryExecution.IsTemporary = true;

            // The temporary execution must be later than the last execution

            if ( null != existingExecution )
            {
                DateTime	existingTime = existingExecution.Time;
                DateTime	temporaryExecutionTime = m_TemporaryTaskExecution.Time;
                // For example, if the existing time is 10:00:05 and the new execution got
                // 10:00:05, the temporary time becomes 10:00:06. Equal times are bumped as well
                // because the test uses >=.
                if ( existingTime >= temporaryExecutionTime )
                {
                    DateTime	newTime = existingTime.AddSeconds( 1 );
                    m_TemporaryTaskExecution.Time = newTime;
                }
            }

            // initialize task serializer with new task execution
            m_TaskSerializer.InitializeTemporary( m_TemporaryTaskExecution );
            // After the serializer is pointed at the temporary execution, its version is set to
            // the definition's current version.
            m_TaskSerializer.Version = m_TaskSerializer.Definition.CurrentVersion;
        }

        //CTOR private
        private TemporaryTaskHelper(QuadriModel currentModel, TaskSerializerBase taskSerializer)
        {
            m_CurrentModel = currentModel;
            m_TaskSerializer = taskSerializer;
        }

        private void BackupAttachments()
        {
            // Each backup gets a unique folder under the system temp path, named by a new GUID.
            // The folder is created only when the first file is actually copied.
            m_AttachmentBackupFolder = new DirectoryInfo(Path.Combine(
                Path.GetTempPath(), Guid.NewGuid().ToString()));

            if (null == m_AttachmentBackups)
            {
                m_AttachmentBackups = new List<AttachmentBackupInfo>();
            }

            // A separate serializer opened on the existing definition resolves the full paths of
            // the current attachments.
            GenericTaskSerializer existingSerializer = new GenericTaskSerializer(m_TaskSerializer.Definition);
            existingSerializer.InitializeNormal(m_ExistingTaskDefinition);

            foreach (TaskPropertyDefinition propertyDefinition in m_TaskSerializer.Definition.Properties)
            {
                // Single attachments give one path and attachment lists give several; a null list
                // is skipped, and all other property types are ignored.
                if (propertyDefinition.Datatype == TaskPropertyType.Attachment)
                {
                    string originalFile = existingSerializer.GetFullPathOfAttachment(propertyDefinition);
                    BackupAttachmentFile(originalFile, m_AttachmentBackupFolder);
                }
                else
                {
                    if (propertyDefinition.Datatype == TaskPropertyType.AttachmentList)
                    {
                        string[] originalFiles = existingSerializer.GetFullPathOfAttachments(propertyDefinition);

                        if (null != originalFiles)
                        {
                            foreach (string originalFile in originalFiles)
                            {
                                BackupAttachmentFile(originalFile, m_AttachmentBackupFolder);
                            }
                        }
                    }
                }
            }
        }


        private void RestoreAttachments()
        {
            Exception copyException = null;

            if (null != m_AttachmentBackups)
            {
                foreach (AttachmentBackupInfo attachmentBackup in m_AttachmentBackups)
                {

                    // There are up to three attempts (i = 1, 2, 3), with a 3-second sleep after
                    // each failure. For example, two failures followed by a success restore the
                    // file after about 6 seconds and reset copyException.
                    for (int i = 1; i < 4; i++ )
                    {
                        try
                        {
                            attachmentBackup.BackupFile.CopyTo(attachmentBackup.OriginalFile.FullName, true);
                            m_Log.DebugFormat(
                                "Attachment backup restored {0} -> {1}",
                                attachmentBackup.BackupFile, attachmentBackup.OriginalFile);
                            copyException = null;
                            break;
                        }
                        catch (Exception exc)
                        {
                            copyException = exc;
                            Thread.Sleep(3000);
                            m_Log.DebugFormat(
                                "Error restoring attachment backup {0} -> {1} .Retry ({2}).",
                                attachmentBackup.BackupFile, attachmentBackup.OriginalFile, i);
                        }
                    }

                    // After three failed attempts the error is logged and rethrown. The remaining
                    // backups are then left unrestored and the backup folder is not cleared.
                    if (null != copyException)
                    {
                        m_Log.Error(
                            string.Format("Error restoring attachment backup {0} -> {1}",
                            attachmentBackup.BackupFile, attachmentBackup.OriginalFile), copyException);
                        throw copyException;
                    }

                    

                }
                // The backup is cleared only after every file has been restored.
                ClearAttachmentBackup();
            }

            

        }

        private void ClearAttachmentBackup()
        {
            Exception deleteException = null;

            // A delete failure is logged, not thrown. The folder and list fields are reset either
            // way, but only when a backup folder was set.
            if (null != m_AttachmentBackupFolder)
            {
                if (m_AttachmentBackupFolder.Exists)
                {
                    try
                    {
                        m_AttachmentBackupFolder.Delete(true);
                        m_Log.DebugFormat("Attachment backup folder '{0}' deleted",
                            m_AttachmentBackupFolder);
                    }
                    catch (Exception exc)
                    {
                        deleteException = exc;
                        m_Log.Error(
                            string.Format("Error deleting task attachment backup folder '{0}'",
                            m_AttachmentBackupFolder), deleteException);
                    }
                }

                m_AttachmentBackupFolder = null;

                if (null != m_AttachmentBackups)
                {
                    m_AttachmentBackups.Clear();
                    m_AttachmentBackups = null;
                }
            }
        }

        private void BackupAttachmentFile(
            string fileToBackup,
            DirectoryInfo backupFolder)
        {

            // Blank paths are skipped silently, while paths to missing files only log a warning.
            if (!string.IsNullOrWhiteSpace(fileToBackup))
            {
                FileInfo originalFileInfo = new System.IO.FileInfo(fileToBackup);
                if (originalFileInfo.Exists)
                {
                    // The folder is created on demand, so an edit with no existing attachment
                    // files leaves no folder behind.
                    if (!m_AttachmentBackupFolder.Exists)
                    {
                        m_AttachmentBackupFolder.Create();
                        m_AttachmentBackupFolder.Refresh();
                        m_Log.DebugFormat("Attachment backup folder '{0}' created. [Exists:{1}]",
                            m_AttachmentBackupFolder, m_AttachmentBackupFolder.Exists);
                    }


                    FileInfo backupFileInfo = new FileInfo(Path.Combine(
                        m_AttachmentBackupFolder.FullName, originalFileInfo.Name));

                    // Name clashes get a prefix. If three attachments from different folders are
                    // named a.txt, they are stored as a.txt, ca.txt and cca.txt.
                    string additionalLetter = string.Empty;
                    if (backupFileInfo.Exists)
                    {
                        do
                        {
                            additionalLetter = additionalLetter + "c";
                            backupFileInfo = new FileInfo(Path.Combine(
                                m_AttachmentBackupFolder.FullName, additionalLetter + originalFileInfo.Name));
                        } while (backupFileInfo.Exists);
                    }

                    // The copy does not overwrite, which the loop above allows because it picks a
                    // name that does not exist yet.
                    originalFileInfo.CopyTo(backupFileInfo.FullName);

                    AttachmentBackupInfo backupInfo = new AttachmentBackupInfo(
                        originalFileInfo, backupFileInfo);
                    m_AttachmentBackups.Add(backupInfo);

                    m_Log.DebugFormat("Backup of attachment made ({0} -> {1})",
                        backupInfo.OriginalFile, backupInfo.BackupFile);
                }
                else
                {
                    m_Log.WarnFormat("Unable to backup attachment '{0}' File not found", originalFileInfo);
                }
            }
        }

        /// <summary>
        /// Pairs each original attachment file with its backup copy so RestoreAttachments can copy
        /// it back.
        /// </summary>
        private class AttachmentBackupInfo
        {
            private FileInfo m_OriginalFile;
            private FileInfo m_BackupFile;

            public AttachmentBackupInfo(
                FileInfo originalFile,
                FileInfo backupFile)
            {
                m_OriginalFile = originalFile;
                m_BackupFile = backupFile;
                if (null == originalFile)
                    throw new ArgumentNullException("originalFile");
                if (null == backupFile)
                    throw new ArgumentNullException("backupFile");
            }

            public FileInfo OriginalFile
            {
                get { return m_OriginalFile; }
            }

            public FileInfo BackupFile
            {
                get { return m_BackupFile; }
            }
        }

        
        /// <summary>
        /// Title passed to CreateNewExecution for the temporary execution in edit mode.
        /// </summary>
        private const string	TEMPORARY_TASK_TITLE	= "TEMP";

        private static readonly ILog m_Log = LogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );
        /// <summary>
        /// Both backup fields are null when no backup is active. The list is created in
        /// BackupAttachments, and both are reset by ClearAttachmentBackup.
        /// </summary>
        private DirectoryInfo m_AttachmentBackupFolder;
        private List<AttachmentBackupInfo> m_AttachmentBackups;
    }
}

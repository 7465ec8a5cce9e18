using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The files kept inside the task file under one property (a blob attachment list).
    /// </summary>
    public class TaskAttachmentFileList
    {
        private readonly List<TaskAttachmentFile> m_AttachmentFiles;

        public TaskAttachmentFileList()
        {
            m_AttachmentFiles = new List<TaskAttachmentFile>();
        }

        public TaskAttachmentFileList(IEnumerable<TaskAttachmentFile> attachmentFiles)
        {
            m_AttachmentFiles = new List<TaskAttachmentFile>(attachmentFiles);
        }

        public List<TaskAttachmentFile> AttachmentFiles
        {
            get { return m_AttachmentFiles; }
        }

        /// <summary>
        /// Stores the files as they are now under <paramref name="propertyName"/> of <paramref name="properties"/>.
        /// </summary>
        public void PersistLocalChangesToBlob(TaskPropertyHelper properties, string propertyName)
        {
            properties.set_BlobAttachmentListProperties(propertyName, this);
        }

        /// <summary>
        /// Lets go of the files' contents.
        /// </summary>
        public void CleanUp()
        {
            m_AttachmentFiles.Clear();
        }
    }
}

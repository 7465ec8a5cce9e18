using System.IO;

namespace Cyvovo.Core.Templates
{
    /// <summary>
    /// Class containting an FileInfo object to be used as file reference for derived template objects
    /// </summary>
    public abstract class TemplateFileInfoBase
    {
        private FileInfo m_FileInfo;

        protected TemplateFileInfoBase()
        {
        }

        protected TemplateFileInfoBase(FileInfo fileInfo)
        {
            m_FileInfo = fileInfo;
        }

        /// <summary>
        /// Get/Set file name 
        /// </summary>
        public string FileName
        {
            // Returns an empty string, not null, when no file is set.
            get => m_FileInfo != null ? m_FileInfo.FullName : string.Empty;
            // Setting a null or empty name throws from the FileInfo constructor.
            set => m_FileInfo = new FileInfo(value);
        }

        /// <summary>
        /// Get/Set FileInfo object reference
        /// </summary>
        public FileInfo FileInfo
        {
            get => m_FileInfo;
            set => m_FileInfo = value;
        }
    }
}

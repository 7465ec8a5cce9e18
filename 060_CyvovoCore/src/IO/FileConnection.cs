/*
 * Local-file connection whose only state besides Args is a file name, which FileName and
 * ConnectionString both read and write. NumFiles reports one for a non-empty name and zero for an
 * empty one. Exists and DeleteFile pass that name straight to the file system.
 */
using System.IO;

namespace Cyvovo.Core.IO
{
    public class FileConnection : IConnection
    {
        /// <summary>
        /// Kept for IConnection consumers; nothing in this class reads it.
        /// </summary>
        protected ConnectionArgs m_Args;
        protected string m_FileName = "";

        #region Constructors

        public FileConnection()
        {
            m_FileName = "";
        }

        public FileConnection(string filename)
        {
            m_FileName = filename;
        }
        #endregion


        #region Public Methods
        public virtual string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }


        public virtual int NumFiles
        {
            get
            {
                if (m_FileName.Length <= 0)
                    return 0;
                return 1;
            }
        }


        public virtual string ConnectionString
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        public virtual bool Exists()
        {
            return File.Exists(m_FileName);
        }

        public virtual void DeleteFile()
        {
            // The existence check comes first, so a missing file is skipped instead of being
            // passed to File.Delete.
            if (Exists())
                File.Delete(m_FileName);
        }
        #endregion
        

        #region IConnection implementation

        public virtual ConnectionTypes ConnectionType
        {
            get { return ConnectionTypes.Local; }
        }

        public override string ToString()
        {
            return m_FileName;
        }

        public ConnectionArgs Args
        {
            get { return m_Args; }
            set { m_Args = value; }
        }

        #endregion
    }
}

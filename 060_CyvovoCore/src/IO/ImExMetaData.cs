/*
 * Metadata for an import or export run: format, version, file name, date and process status. The
 * first four setters call NotifyChanged only when the value actually changes, while ProcessStatus
 * is set without notification. The copy constructor copies those four through the setters but not
 * the status, which starts again at Ok.
 */
using System;
using Cyvovo.Core.Model;

namespace Cyvovo.Core.IO
{
    public class ImExMetadata : MetaDataBase
    {
        private string m_Format = "";
        private string m_Version = "";
        private string m_Filename = "";
        private DateTime m_Date = DateTime.MinValue;
        private ImExProcessStatus m_ProcessStatus = ImExProcessStatus.Ok;

        public ImExMetadata() { }
        /// <summary>
        /// A null previousMetaData throws NullReferenceException, and each copied value that
        /// differs from the field's default triggers NotifyChanged.
        /// </summary>
        public ImExMetadata(ImExMetadata previousMetaData)
        {
            this.Date = previousMetaData.Date;
            this.Filename = previousMetaData.Filename;
            this.Version = previousMetaData.Version;
            this.Format = previousMetaData.Format;
        }

        public string Format
        {
            get { return m_Format; }
            set
            {
                if (value != m_Format)
                {
                    m_Format = value;
                    NotifyChanged();
                }
            }
        }

        public string Version
        {
            get { return m_Version; }
            set
            {
                if (value != m_Version)
                {
                    m_Version = value;
                    NotifyChanged();
                }
            }
        }

        public string Filename
        {
            get { return m_Filename; }
            set
            {
                if (value != m_Filename)
                {
                    m_Filename = value;
                    NotifyChanged();
                }
            }
        }

        public DateTime Date
        {
            get { return m_Date; }
            set
            {
                if (value != m_Date)
                {
                    m_Date = value;
                    NotifyChanged();
                }
            }
        }


        public ImExProcessStatus ProcessStatus
        {
            get { return m_ProcessStatus; }
            set { m_ProcessStatus = value; }
        }
    }
}

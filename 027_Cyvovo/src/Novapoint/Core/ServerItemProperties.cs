/*
 * Holds the connection, login, proxy, retry and timeout settings for one server entry. Most
 * property setters raise Changed only when the new value differs from the stored one. The
 * exceptions are ProjectId, SynchronizationId, WorksetId and TcpsProjectId, which never notify.
 * BeginUpdate and EndUpdate form a nesting counter. While the counter is above zero, changes only
 * set a pending flag, and the EndUpdate that brings it back to zero raises a single Changed. The
 * calls must be paired, because an EndUpdate with no open BeginUpdate throws.
 */
using System;

namespace Cyvovo.Novapoint.Core
{
    public class ServerItemProperties
    {
        /// <summary>
        /// The string fields start as null. ServerXml.ReadFromXml fills every optional one with ""
        /// when its element is missing, so a loaded instance and a freshly constructed one differ
        /// in null versus empty.
        /// </summary>
        string m_Alias;
        string m_ServerName;
        string m_Port;
        string m_ModelSchemaName;
        string m_AuthMethod;
        string m_IdentityServerName;
        string m_IdentityServerPort;
        SSOLoginProviders m_SSOLoginProvider;
        string m_LoginUrl;
        string m_LogoutUrl;
        string m_PortalGatewayName;
        string m_PortalGatewayPort;
        ProxyState m_ProxySetting;
        string m_ProxyName;
        string m_ProxyPort;
        string m_SSOLoginUrl;
        bool m_UseSSOLogin = false;
        bool m_KeepServerAccessLog = false;
        /// <summary>
        /// A new instance has zero retries, but ServerXml.ReadFromXml uses 1 when the MaxRetries
        /// element is missing or not an integer.
        /// </summary>
        int m_MaxRetries = 0;
        int m_WaitPeriodInit = 0;
        int m_WaitPeriodIncrement = 0;
        int m_TimeoutShare = 0;
        int m_TimeoutReceive = 0;
        int m_TimeoutReserve = 0;
        string m_ModelGuid;
        string m_UserName;
        int m_ProjectId = 0;
        int m_SynchronizationId = 0;
        int m_WorksetId = 0;
        bool m_UseSSL = false;
        string m_ApplicationName;
        string m_QMMName;
        string m_RequestCompression;
        int m_CommitFeaturePacketSize = 0;

        /// <summary>
        /// Depth of open BeginUpdate calls. NotifyChanged defers while it is above zero, and
        /// EndUpdate never lets it go below zero.
        /// </summary>
        private int m_UpdateCount;
        /// <summary>
        /// Set when a notifying setter changes a value during an open update batch. Cleared after
        /// the outermost EndUpdate has raised Changed.
        /// </summary>
        private bool m_ChangesPending;

        /// <summary>
        /// The explicit zero and false match the field defaults, so every new instance starts
        /// outside any update batch with nothing pending.
        /// </summary>
        public ServerItemProperties()
        {
            m_UpdateCount = 0;
            m_ChangesPending = false;
        }

        /// <summary>
        /// Raised synchronously from inside the setter or from EndUpdate with EventArgs.Empty and
        /// this instance as sender. A handler therefore runs before the set or EndUpdate call
        /// returns.
        /// </summary>
        public event EventHandler<EventArgs> Changed;        

        public string Alias
        {
            get { return m_Alias; }
            set
            {
                // String != compares by value and ordinally, so assigning an equal string raises
                // nothing. Going from null to "" counts as a change and does notify.
                if (m_Alias != value)
                {
                    m_Alias = value;
                    // Either raises Changed at once or only marks it pending, depending on whether
                    // an update batch is open.
                    NotifyChanged();
                }
            }
        }

        public string ServerName
        {
            get { return m_ServerName; }
            set
            {
                if (m_ServerName != value)
                {
                    m_ServerName = value;
                    NotifyChanged();
                }
            }
        }

        public string Port
        {
            get { return m_Port; }
            set
            {
                if (m_Port != value)
                {
                    m_Port = value;
                    NotifyChanged();
                }
            }
        }

        public string ModelSchemaName
        {
            get { return m_ModelSchemaName; }
            set
            {
                if (m_ModelSchemaName != value)
                {
                    m_ModelSchemaName = value;
                    NotifyChanged();
                }
            }
        }

        public string AuthMethod
        {
            get { return m_AuthMethod; }
            set
            {
                if (m_AuthMethod != value)
                {
                    m_AuthMethod = value;
                    NotifyChanged();
                }
            }
        }

        public string IdentityServerName
        {
            get { return m_IdentityServerName; }
            set
            {
                if (m_IdentityServerName != value)
                {
                    m_IdentityServerName = value;
                    NotifyChanged();
                }
            }
        }

        public string IdentityServerPort
        {
            get { return m_IdentityServerPort; }
            set
            {
                if (m_IdentityServerPort != value)
                {
                    m_IdentityServerPort = value;
                    NotifyChanged();
                }
            }
        }

        public string LoginUrl
        {
            get { return m_LoginUrl; }
            set
            {
                if (m_LoginUrl != value)
                {
                    m_LoginUrl = value;
                    NotifyChanged();
                }
            }
        }

        public string LogoutUrl
        {
            get { return m_LogoutUrl; }
            set
            {
                if (m_LogoutUrl != value)
                {
                    m_LogoutUrl = value;
                    NotifyChanged();
                }
            }
        }

        public string PortalGatewayName
        {
            get { return m_PortalGatewayName; }
            set
            {
                if (m_PortalGatewayName != value)
                {
                    m_PortalGatewayName = value;
                    NotifyChanged();
                }
            }
        }

        public string PortalGatewayPort
        {
            get { return m_PortalGatewayPort; }
            set
            {
                if (m_PortalGatewayPort != value)
                {
                    m_PortalGatewayPort = value;
                    NotifyChanged();
                }
            }
        }

        /// <summary>
        /// Enum values compare by their underlying number, so only a different member notifies.
        /// </summary>
        public ProxyState ProxySetting
        {
            get { return m_ProxySetting; }
            set
            {
                if (m_ProxySetting != value)
                {
                    m_ProxySetting = value;
                    NotifyChanged();
                }
            }
        }

        public string ProxyName
        {
            get { return m_ProxyName; }
            set
            {
                if (m_ProxyName != value)
                {
                    m_ProxyName = value;
                    NotifyChanged();
                }
            }
        }

        public string ProxyPort
        {
            get { return m_ProxyPort; }
            set
            {
                if (m_ProxyPort != value)
                {
                    m_ProxyPort = value;
                    NotifyChanged();
                }
            }
        }

        /// <summary>
        /// Url to redirect user to server for single sign on
        /// </summary>
        public string SSOLoginUrl
        {
            get { return m_SSOLoginUrl; }
            set
            {
                if (m_SSOLoginUrl != value)
                {
                    m_SSOLoginUrl = value;
                    NotifyChanged();
                }
            }
        }

        /// <summary>
        /// Read from and written to the file as "True"/"False" text by ServerXml, with false as the
        /// fallback when the text does not parse.
        /// </summary>
        public Boolean UseSSOLogin
        {
            get { return m_UseSSOLogin; }
            set
            {
                if (m_UseSSOLogin != value)
                {
                    m_UseSSOLogin = value;
                    NotifyChanged();
                }
            }
        }


        /// <summary>
        /// Like UseSSOLogin, this defaults to false when the file's text is missing or unparseable.
        /// </summary>
        public Boolean KeepServerAccessLog
        {
            get { return m_KeepServerAccessLog; }
            set
            {
                if (m_KeepServerAccessLog != value)
                {
                    m_KeepServerAccessLog = value;
                    NotifyChanged();
                }
            }
        }

        /// <summary>
        /// The number of requests that should be attempted before throwing an exception
        /// </summary>
        public int MaxRetries
        {
            get { return m_MaxRetries; }
            set
            {
                if (m_MaxRetries != value)
                {
                    m_MaxRetries = value;
                    NotifyChanged();
                }
            }
        }

        /// <summary>
        /// The initial wait period in milliseconds before trying again after a failed request
        /// </summary>
        public int WaitPeriodInit
        {
            get { return m_WaitPeriodInit; }
            set
            {
                if (m_WaitPeriodInit != value)
                {
                    m_WaitPeriodInit = value;
                    NotifyChanged();
                }
            }
        }

        /// <summary>
        /// The amount of time in milliseconds that should be added to the time between requests after each failed request
        /// </summary>
        public int WaitPeriodIncrement
        {
            get { return m_WaitPeriodIncrement; }
            set
            {
                if (m_WaitPeriodIncrement != value)
                {
                    m_WaitPeriodIncrement = value;
                    NotifyChanged();
                }
            }
        }

        /// <summary>
        /// The three timeout properties are plain integers with no range check. ServerXml reads
        /// each as 0 when absent or not an integer.
        /// </summary>
        public int TimeoutShare
        {
            get { return m_TimeoutShare; }
            set
            {
                if (m_TimeoutShare != value)
                {
                    m_TimeoutShare = value;
                    NotifyChanged();
                }
            }
        }

        public int TimeoutReceive
        {
            get { return m_TimeoutReceive; }
            set
            {
                if (m_TimeoutReceive != value)
                {
                    m_TimeoutReceive = value;
                    NotifyChanged();
                }
            }
        }

        public int TimeoutReserve
        {
            get { return m_TimeoutReserve; }
            set
            {
                if (m_TimeoutReserve != value)
                {
                    m_TimeoutReserve = value;
                    NotifyChanged();
                }
            }
        }

        public string ModelGuid
        {
            get { return m_ModelGuid; }
            set
            {
                if (m_ModelGuid != value)
                {
                    m_ModelGuid = value;
                    NotifyChanged();
                }
            }
        }

        public string UserName
        {
            get { return m_UserName; }
            set
            {
                if (m_UserName != value)
                {
                    m_UserName = value;
                    NotifyChanged();
                }
            }
        }

        /// <summary>
        /// Plain setter: assigning a different value never raises Changed, even inside an update
        /// batch.
        /// </summary>
        public int ProjectId
        {
            get { return m_ProjectId; }
            set { m_ProjectId = value; }
        }

        /// <summary>
        /// Never notifies. ServerXml.Save also replaces whatever the caller set here with the value
        /// already stored in the target file.
        /// </summary>
        public int SynchronizationId
        {
            get { return m_SynchronizationId; }
            set { m_SynchronizationId = value; }
        }

        /// <summary>
        /// Like SynchronizationId, this never notifies, and Save overwrites it from the existing
        /// file before writing.
        /// </summary>
        public int WorksetId
        {
            get { return m_WorksetId; }
            set { m_WorksetId = value; }
        }

        /// <summary>
        /// The Brimeto Connect project the model belongs to; empty for a model of no Connect project.
        /// </summary>
        public string TcpsProjectId { get; set; }

        /// <summary>
        /// Follows the same change-only notification as the other boolean settings; a missing or
        /// unparseable file value reads as false.
        /// </summary>
        public bool UseSSL
        {
            get { return m_UseSSL; }
            set
            {
                if (m_UseSSL != value)
                {
                    m_UseSSL = value;
                    NotifyChanged();
                }
            }
        }

        public string ApplicationName
        {
            get { return m_ApplicationName; }
            set
            {
                if (m_ApplicationName != value)
                {
                    m_ApplicationName = value;
                    NotifyChanged();
                }
            }
        }

        public string QMMName
        {
            get { return m_QMMName; }
            set
            {
                if (m_QMMName != value)
                {
                    m_QMMName = value;
                    NotifyChanged();
                }
            }
        }
        public string RequestCompression
        {
            get { return m_RequestCompression; }
            set
            {
                if (m_RequestCompression != value)
                {
                    m_RequestCompression = value;
                    NotifyChanged();
                }
            }
        }

        /// <summary>
        /// No range check is applied here. ServerXml reads 0 when the element is missing or not an
        /// integer.
        /// </summary>
        public int CommitFeaturePacketSize
        {
            get { return m_CommitFeaturePacketSize; }
            set
            {
                if (m_CommitFeaturePacketSize != value)
                {
                    m_CommitFeaturePacketSize = value;
                    NotifyChanged();
                }
            }
        }

        /// <summary>
        /// When the file has no parseable provider name, ServerXml leaves this property at its
        /// default, so no notification happens on load.
        /// </summary>
        public SSOLoginProviders SSOLoginProvider
        {
            get { return m_SSOLoginProvider; }
            set
            {
                if (m_SSOLoginProvider != value)
                {
                    m_SSOLoginProvider = value;
                    NotifyChanged();
                }
            }
        }

        /// <summary>
        /// Calls may nest. For example, Begin, Begin, set Alias, End leaves the count at 1 with a
        /// change pending, and the second End then raises exactly one Changed.
        /// </summary>
        public void BeginUpdate()
        {
            m_UpdateCount++;
        }

        public void EndUpdate()
        {
            // A zero count means there is no matching BeginUpdate, which is reported as an error
            // rather than ignored.
            if (m_UpdateCount > 0)
            {
                m_UpdateCount--;
                // A batch in which no notifying setter changed a value ends without raising
                // anything.
                if ((0 == m_UpdateCount) && m_ChangesPending)
                {
                    // The count is already zero here, so NotifyChanged raises the event directly
                    // instead of deferring again. A handler that sets a property also gets an
                    // immediate nested Changed.
                    NotifyChanged();
                    // Cleared after the event so the next batch starts with nothing pending.
                    m_ChangesPending = false;
                }
            }
            else
            {
                // Thrown whenever the count is already zero, including a second EndUpdate after a
                // balanced pair.
                throw new System.InvalidOperationException("EndUpdate called without a prior call to BeginUpdate");
            }
        }

        /// <summary>
        /// Overridable hook for derived classes. The null-conditional call makes it a no-op when
        /// nobody has subscribed.
        /// </summary>
        protected virtual void OnChanged(EventArgs e)
        {
            Changed?.Invoke(this, e);
        }

        /// <summary>
        /// Single path all notifying setters use. Inside a batch it only records that a change
        /// happened, so N changes in a batch collapse into one event.
        /// </summary>
        protected void NotifyChanged()
        {
            if (m_UpdateCount > 0)
            {
                m_ChangesPending = true;
            }
            else
            {
                OnChanged(EventArgs.Empty);
            }
        }
    }
}

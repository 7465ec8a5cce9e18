/*
 * Reads and writes one server's settings as a ".Server.xml" file holding a Servers root with a
 * single Server element, one child element per ServerItemProperties value. LoadAsProperties checks
 * the name and that the file exists, opens the shared m_FileStream, parses and maps the elements,
 * and closes the stream in a finally block. Save first loads the existing file to keep its
 * WorksetId and SynchronizationId, then truncates and rewrites it. The target file must therefore
 * already exist. Because the instance owns only one stream field, only one load or save can be in
 * progress per instance, and CreateStream throws if one is already open. Static CreateFileName
 * overloads build file paths from a model or from a root path and alias.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;

using log4net;

namespace Cyvovo.Novapoint.Core
{
    public class ServerXml : IDisposable
    {
        /// <summary>
        /// VerifyFilename requires this suffix, compared without regard to case. CreateFileName
        /// appends or substitutes it.
        /// </summary>
        public const string FileExtension       = ".Server.xml";

        /// <summary>
        /// Shared by all instances and used only to record a load failure before the exception is
        /// rethrown.
        /// </summary>
        private static readonly ILog m_Log                 = LogManager.GetLogger(typeof(ServerXml));

        /// <summary>
        /// Reading and writing look elements up by these names, so changing one changes the file
        /// format. A file written with the old name would then read that field as its default.
        /// </summary>
        private const string TAG_SERVERS                    = "Servers";
        private const string TAG_SERVER                     = "Server";
        private const string TAG_ALIAS                      = "Alias";
        private const string TAG_SERVER_NAME                = "ServerName";
        private const string TAG_PORT                       = "Port";
        private const string TAG_MODEL_SCHEMA_NAME          = "ModelSchemaName";
        private const string TAG_AUTH_METHOD                = "AuthMethod";
        private const string TAG_IDENTITY_SERVER_NAME       = "IdentityServerName";
        private const string TAG_IDENTITY_SERVER_PORT       = "IdentityServerPort";
        private const string TAG_LOGIN_URL                  = "LoginUrl";
        private const string TAG_LOGOUT_URL                 = "LogoutUrl";
        private const string TAG_PORTAL_GATEWAY_NAME        = "PortalGatewayName";
        private const string TAG_PORTAL_GATEWAY_PORT        = "PortalGatewayPort";
        private const string TAG_PROXY_SETTING              = "ProxySetting";
        private const string TAG_PROXY_NAME                 = "ProxyName";
        private const string TAG_PROXY_PORT                 = "ProxyPort";
        private const string TAG_SSO_LOGIN_URL              = "SSOLoginUrl";
        private const string TAG_USE_SSO_LOGIN              = "UseSSOLogin";
        private const string TAG_KEEP_SERVER_ACCESS_LOG     = "KeepServerAccessLog";
        private const string TAG_MAX_RETRIES                = "MaxRetries";
        private const string TAG_WAIT_PERIOD_INIT           = "WaitPeriodInit";
        private const string TAG_WAIT_PERIOD_INCREMENT      = "WaitPeriodIncrement";
        private const string TAG_TIMEOUT_SHARE              = "TimeoutShare";
        private const string TAG_TIMEOUT_RESERVE            = "TimeoutReserve";
        private const string TAG_TIMEOUT_RECEIVE            = "TimeoutReceive";
        private const string TAG_MODEL_GUID                 = "ModelGuid";
        private const string TAG_USER_NAME                  = "UserName";
        private const string TAG_PROJECT_ID                 = "ProjectId";
        private const string TAG_TCPS_PROJECT_ID            = "TcpsProjectId";
        private const string TAG_SYNCHRONIZATION_ID         = "SynchronizationId";
        private const string TAG_WORKSET_ID                 = "WorksetId";
        private const string TAG_USE_SSL                    = "UseSSL";
        private const string TAG_APPLICATION_NAME           = "ApplicationName";
        private const string TAG_QMM_NAME                   = "QMMName";
        private const string TAG_REQUEST_COMPRESSION        = "RequestCompression";
        private const string TAG_COMMIT_FEATURE_PACKET_SIZE = "CommitFeaturePacketSize";
        private const string TAG_SSOLOGINPROVIDER           = "SSOLoginProvider";

        /// <summary>
        /// Non-null only while a Load or Save is running. CreateStream refuses to open a second
        /// stream while this is set.
        /// </summary>
        FileStream m_FileStream;

        public ServerXml()
        {
            m_FileStream = null;
        }

        /// <summary>
        /// Loads the given file and converts to a ServerItem to be returned.
        /// </summary>
        /// <param name="filename">The file to load.</param>
        /// <returns>The loaded/converted ServerItem.</returns>
        public ServerItem Load(string filename)
        {
            // Any exception from LoadAsProperties propagates unchanged, so no ServerItem is built
            // from a bad file.
            return new ServerItem(LoadAsProperties(filename));
        }

        /// <summary>
        /// Loads the given file into an instance of ServerItemProperties
        /// </summary>
        /// <param name="filename">The file to load.</param>
        /// <returns>The loaded properties.</returns>
        public ServerItemProperties LoadAsProperties(string filename)
        {
            XmlElement serversElement = null;

            // Validation comes before CreateStream because that opens with OpenOrCreate. Without
            // the existence check, loading a missing name would create an empty file and then fail
            // to parse it.
            VerifyFilename(filename);
            VerifyFileExists(filename);

            CreateStream(filename);

            ServerItemProperties server = null;

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(m_FileStream);
                serversElement = doc.DocumentElement;
                // Accepts either a Servers root, whose first child node is taken as the Server
                // element, or a bare Server root.
                if (null != serversElement)
                {
                    // Only the first child is read, so further Server elements are ignored. If
                    // that first node is a comment, the "as" cast yields null and the load fails
                    // with the XmlException below.
                    if (serversElement.LocalName == TAG_SERVERS && serversElement.ChildNodes.Count > 0)
                        serversElement = serversElement.ChildNodes[0] as XmlElement;
                }

                if (null != serversElement && serversElement.LocalName == TAG_SERVER)
                {
                    server = ReadFromXml(serversElement);
                }
                else
                {
                    // This is caught by the surrounding catch, logged, and rethrown like any parse
                    // error.
                    throw new XmlException(String.Format("No <Server> root tag found in '{0}'", filename));
                }
            }
            catch (Exception e)
            {
                // Every failure, including a missing required element from ReadFromXml, is logged.
                // The bare throw then rethrows it with its original stack trace.
                m_Log.Error(String.Format("Some formatting error in the xml file: '{0}'", filename), e);
                throw;                
            }
            finally
            {
                // Runs on success and on failure, so the field is null again afterwards and the
                // instance can load or save once more.
                DestroyStream();
            }

            return server;
        }        

        /// <summary>
        /// Save the serverProperties to the given server file.
        /// </summary>
        /// <param name="serverProperties">The server data to save.</param>
        /// <param name="filename">The file server to save.</param>
        public void Save(ServerItemProperties serverProperties, string filename)
        {
            if (null == serverProperties)
                throw new ArgumentNullException("server");

            if (String.IsNullOrEmpty(filename))
                throw new ArgumentNullException("filename");

            //
            // to preserve worksets, pull worksetId of old file and re-insert into serverProperties
            //
            ServerItemProperties oldServerProperties = null;
            // This load requires the target file to exist, end in ".Server.xml" and contain a
            // valid Server element; otherwise Save throws before writing anything.
            oldServerProperties = LoadAsProperties(filename) as ServerItemProperties;

            // The caller's values for these two IDs are discarded. For example, a caller WorksetId
            // of 5 and a file value of 3 writes 3 back out.
            serverProperties.WorksetId = oldServerProperties.WorksetId;
            serverProperties.SynchronizationId = oldServerProperties.SynchronizationId;
 
            //
            // write data to file
            //
            CreateStream(filename);
            // OpenOrCreate does not truncate. Without this, a shorter new document would leave
            // trailing bytes of the old one and corrupt the XML.
            m_FileStream.SetLength(0);  // remove previous content

            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            xmlSettings.Indent = true;

            // The XmlWriter writes into the shared stream with indentation, so each setting sits
            // on its own line.
            XmlWriter serversWriter = System.Xml.XmlWriter.Create(m_FileStream, xmlSettings);
            WriteToXml(serversWriter, serverProperties);
            // Closing the writer flushes its buffered output into the stream; this must happen
            // before the stream is flushed and closed.
            serversWriter.Close();

            m_FileStream.Flush();
            // Closes the file and clears the field so the same instance can be used for another
            // Load or Save.
            DestroyStream();
        }        

        /// <summary>
        /// Save the given server to the given server file.
        /// </summary>
        /// <param name="server">The server data to save.</param>
        /// <param name="filename">The file server to save.</param>
        public void Save(ServerItem server, string filename)
        {
            if (null == server)
                throw new ArgumentNullException("server");

            // Delegates to the properties overload, so the same existing-file and ID-preserving
            // rules apply.
            Save(server.Properties, filename);
        }

        /// <summary>
        /// Create the relative path to the server file that the given model.
        /// </summary>
        /// <param name="model">The model to create the file name for.</param>
        /// <returns>A relative path to a server file or a blank string.</returns>
        public static String CreateFileName(QuadriModel model)
        {
            // Both a null model and a model without a file name give "", so callers must check for
            // an empty result.
            if (null == model)
                return "";

            if (String.IsNullOrEmpty(model.FileName))
                return "";

            // String.Replace is case-sensitive and replaces every occurrence. For example,
            // "Road.QuadriModel" becomes "Road.Server.xml", and a name without that text is
            // returned unchanged.
            return model.FileName.Replace(".QuadriModel", FileExtension);
        }

        /// <summary>
        /// Create the absolutly path to the server.xml file that represents the given server and name file locates in rootPath.
        /// </summary>
        /// <param name="RootPath">The rootpath to get the file from.</param>
        /// <param name="server">The server to create the filename from.</param>
        /// <returns></returns>
        public static String CreateFileName(String rootPath, ServerItem server)
        {
            if (null == server)
                throw new ArgumentNullException("server");

            // The alias becomes the file's base name, so two servers with the same alias map to
            // the same file.
            return CreateFileName(rootPath, server.Alias);
        }

        /// <summary>
        /// Create the absolutly path to the server.xml file that represents the given server name and name file locates in rootPath.
        /// </summary>
        /// <param name="RootPath">The rootpath to get the file from.</param>
        /// <param name="name">The cells should correpsond with the given name.</param>
        /// <returns></returns>
        public static String CreateFileName(String rootPath, String name)
        {
            ValidatePathAndName(rootPath, name);

            // For example, rootPath "Models" and name "Main" give "Models\Main.Server.xml". The
            // backslash is always inserted, so a rootPath already ending in one yields a doubled
            // separator.
            return String.Format("{0}\\{1}{2}", rootPath, name, FileExtension);
        }       

        /// <summary>
        /// Builds a fresh ServerItemProperties with no Changed subscribers, so the notifications
        /// its setters raise here reach no one. Only Alias, ServerName and Port must be present;
        /// every other element falls back to "" or to the default passed in.
        /// </summary>
        private ServerItemProperties ReadFromXml(XmlElement serverElement)
        {
            if (null == serverElement)
                throw new ArgumentNullException("serverElement");

            ServerItemProperties properties = new ServerItemProperties();

            // Required Attributes

            properties.Alias = GetTextOfRequiredXmlChildElement(serverElement, TAG_ALIAS);
            properties.ServerName = GetTextOfRequiredXmlChildElement(serverElement, TAG_SERVER_NAME);
            properties.Port = GetTextOfRequiredXmlChildElement(serverElement, TAG_PORT);

            // Optional Attributes

            properties.ApplicationName = GetTextOfXmlChildElement(serverElement, TAG_APPLICATION_NAME);
            properties.ModelSchemaName = GetTextOfXmlChildElement(serverElement, TAG_MODEL_SCHEMA_NAME);
            properties.AuthMethod = GetTextOfXmlChildElement(serverElement, TAG_AUTH_METHOD);
            properties.IdentityServerName = GetTextOfXmlChildElement(serverElement, TAG_IDENTITY_SERVER_NAME);
            properties.IdentityServerPort = GetTextOfXmlChildElement(serverElement, TAG_IDENTITY_SERVER_PORT);
            properties.LoginUrl = GetTextOfXmlChildElement(serverElement, TAG_LOGIN_URL);
            properties.LogoutUrl = GetTextOfXmlChildElement(serverElement, TAG_LOGOUT_URL);
            properties.PortalGatewayName = GetTextOfXmlChildElement(serverElement, TAG_PORTAL_GATEWAY_NAME);
            properties.PortalGatewayPort = GetTextOfXmlChildElement(serverElement, TAG_PORTAL_GATEWAY_PORT);
            ProxyState proxy = ProxyState.NO_PROXY;
            // Enum.TryParse here is case-sensitive and also accepts numeric text. When the element
            // is missing or unrecognised, the property keeps its default, because the assignment
            // is skipped.
            if (Enum.TryParse(GetTextOfXmlChildElement(serverElement, TAG_PROXY_SETTING), out proxy))
                properties.ProxySetting = proxy;
            properties.ProxyName = GetTextOfXmlChildElement(serverElement, TAG_PROXY_NAME);
            properties.ProxyPort = GetTextOfXmlChildElement(serverElement, TAG_PROXY_PORT);
            properties.SSOLoginUrl = GetTextOfXmlChildElement(serverElement, TAG_SSO_LOGIN_URL);
            properties.UseSSOLogin = GetBoolOfXmlChildElement(serverElement, TAG_USE_SSO_LOGIN, false);
            properties.KeepServerAccessLog = GetBoolOfXmlChildElement(serverElement, TAG_KEEP_SERVER_ACCESS_LOG, false);
            // A missing or non-integer MaxRetries reads as 1, not 0, so loaded settings attempt at
            // least one request unless the file says otherwise.
            properties.MaxRetries = GetIntegerOfXmlChildElement(serverElement, TAG_MAX_RETRIES, 1);
            properties.WaitPeriodInit = GetIntegerOfXmlChildElement(serverElement, TAG_WAIT_PERIOD_INIT, 0);
            properties.WaitPeriodIncrement = GetIntegerOfXmlChildElement(serverElement, TAG_WAIT_PERIOD_INCREMENT, 0);
            properties.RequestCompression = GetTextOfXmlChildElement(serverElement, TAG_REQUEST_COMPRESSION);
            properties.CommitFeaturePacketSize = GetIntegerOfXmlChildElement(serverElement, TAG_COMMIT_FEATURE_PACKET_SIZE, 0);
            properties.UseSSL = GetBoolOfXmlChildElement(serverElement, TAG_USE_SSL, false);
            properties.QMMName = GetTextOfXmlChildElement(serverElement, TAG_QMM_NAME);
            properties.ModelGuid = GetTextOfXmlChildElement(serverElement, TAG_MODEL_GUID);
            properties.UserName = GetTextOfXmlChildElement(serverElement, TAG_USER_NAME);
            properties.TimeoutShare = GetIntegerOfXmlChildElement(serverElement, TAG_TIMEOUT_SHARE, 0);
            properties.TimeoutReserve = GetIntegerOfXmlChildElement(serverElement, TAG_TIMEOUT_RESERVE, 0);
            properties.TimeoutReceive = GetIntegerOfXmlChildElement(serverElement, TAG_TIMEOUT_RECEIVE, 0);
            properties.ProjectId = GetIntegerOfXmlChildElement(serverElement, TAG_PROJECT_ID, 0);
            // TcpsProjectId is "" when absent, which its doc comment treats as a model belonging
            // to no Connect project.
            properties.TcpsProjectId = GetTextOfXmlChildElement(serverElement, TAG_TCPS_PROJECT_ID);
            properties.WorksetId = GetIntegerOfXmlChildElement(serverElement, TAG_WORKSET_ID, 0); 
            properties.SynchronizationId = GetIntegerOfXmlChildElement(serverElement, TAG_SYNCHRONIZATION_ID, 0);
            SSOLoginProviders provider = SSOLoginProviders.DEFAULT;
            // Same rule as ProxySetting: an unknown provider name leaves SSOLoginProvider at its
            // default.
            if (Enum.TryParse(GetTextOfXmlChildElement(serverElement, TAG_SSOLOGINPROVIDER), out provider))
                properties.SSOLoginProvider = provider;

            return properties;
        }

        /// <summary>
        /// Writes the Servers/Server wrapper that LoadAsProperties unwraps. Element order here
        /// differs from the reading order, which does not matter because reading looks each element
        /// up by name.
        /// </summary>
        private void WriteToXml(XmlWriter xmlWriter, ServerItemProperties serverProperties)
        {
            //
            // write root elements to document
            //
            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement(TAG_SERVERS);
            xmlWriter.WriteStartElement(TAG_SERVER);
            //
            // write local attributes to document
            //
            WriteXmlElement(xmlWriter, TAG_ALIAS,                   serverProperties.Alias);
            WriteXmlElement(xmlWriter, TAG_SERVER_NAME,             serverProperties.ServerName);
            WriteXmlElement(xmlWriter, TAG_PORT,                    serverProperties.Port);
            WriteXmlElement(xmlWriter, TAG_APPLICATION_NAME,        serverProperties.ApplicationName);
            WriteXmlElement(xmlWriter, TAG_QMM_NAME,                serverProperties.QMMName);
            // bool.ToString writes "True"/"False", which Boolean.TryParse reads back regardless of
            // case, so booleans round-trip.
            WriteXmlElement(xmlWriter, TAG_USE_SSL,                 serverProperties.UseSSL.ToString());
            WriteXmlElement(xmlWriter, TAG_AUTH_METHOD,             serverProperties.AuthMethod);
            WriteXmlElement(xmlWriter, TAG_IDENTITY_SERVER_NAME,    serverProperties.IdentityServerName);
            WriteXmlElement(xmlWriter, TAG_IDENTITY_SERVER_PORT,    serverProperties.IdentityServerPort);
            WriteXmlElement(xmlWriter, TAG_LOGIN_URL,               serverProperties.LoginUrl);
            WriteXmlElement(xmlWriter, TAG_LOGOUT_URL,              serverProperties.LogoutUrl);
            WriteXmlElement(xmlWriter, TAG_PORTAL_GATEWAY_NAME,     serverProperties.PortalGatewayName);
            WriteXmlElement(xmlWriter, TAG_PORTAL_GATEWAY_PORT,     serverProperties.PortalGatewayPort);
            // Enum.GetName returns null for a value that is not a defined member. That writes an
            // empty element, which reads back as the property's default.
            WriteXmlElement(xmlWriter, TAG_PROXY_SETTING,           Enum.GetName(typeof(ProxyState), serverProperties.ProxySetting));
            WriteXmlElement(xmlWriter, TAG_PROXY_NAME,              serverProperties.ProxyName);
            WriteXmlElement(xmlWriter, TAG_PROXY_PORT,              serverProperties.ProxyPort);
            WriteXmlElement(xmlWriter, TAG_SSO_LOGIN_URL,           serverProperties.SSOLoginUrl);
            WriteXmlElement(xmlWriter, TAG_USE_SSO_LOGIN,           serverProperties.UseSSOLogin.ToString());
            WriteXmlElement(xmlWriter, TAG_KEEP_SERVER_ACCESS_LOG,  serverProperties.KeepServerAccessLog.ToString());
            WriteXmlElement(xmlWriter, TAG_MAX_RETRIES,             serverProperties.MaxRetries.ToString());
            WriteXmlElement(xmlWriter, TAG_WAIT_PERIOD_INIT,        serverProperties.WaitPeriodInit.ToString());
            WriteXmlElement(xmlWriter, TAG_WAIT_PERIOD_INCREMENT,   serverProperties.WaitPeriodIncrement.ToString());
            WriteXmlElement(xmlWriter, TAG_REQUEST_COMPRESSION,     serverProperties.RequestCompression);
            WriteXmlElement(xmlWriter, TAG_COMMIT_FEATURE_PACKET_SIZE, serverProperties.CommitFeaturePacketSize.ToString());
            WriteXmlElement(xmlWriter, TAG_TIMEOUT_SHARE,           serverProperties.TimeoutShare.ToString());
            WriteXmlElement(xmlWriter, TAG_TIMEOUT_RESERVE,         serverProperties.TimeoutReserve.ToString());
            WriteXmlElement(xmlWriter, TAG_TIMEOUT_RECEIVE,         serverProperties.TimeoutReceive.ToString());
            // A null string writes an empty element, which reads back as "", not null.
            WriteXmlElement(xmlWriter, TAG_USER_NAME,               serverProperties.UserName);
            WriteXmlElement(xmlWriter, TAG_MODEL_SCHEMA_NAME,       serverProperties.ModelSchemaName);
            WriteXmlElement(xmlWriter, TAG_MODEL_GUID,              serverProperties.ModelGuid);
            WriteXmlElement(xmlWriter, TAG_PROJECT_ID,              serverProperties.ProjectId.ToString());
            WriteXmlElement(xmlWriter, TAG_TCPS_PROJECT_ID,         serverProperties.TcpsProjectId);
            WriteXmlElement(xmlWriter, TAG_WORKSET_ID,              serverProperties.WorksetId.ToString());
            WriteXmlElement(xmlWriter, TAG_SYNCHRONIZATION_ID,      serverProperties.SynchronizationId.ToString());
            WriteXmlElement(xmlWriter, TAG_SSOLOGINPROVIDER,        Enum.GetName(typeof(SSOLoginProviders), serverProperties.SSOLoginProvider));

            //
            // close local elements and attributes
            //
            xmlWriter.WriteEndElement();
            // The two end calls close Server and then Servers; leaving one out would produce a
            // document LoadAsProperties cannot parse.
            xmlWriter.WriteEndElement();
        }        
        
        /// <summary>
        /// A null writer makes this a silent no-op, and a null value writes an element with no
        /// text.
        /// </summary>
        private void WriteXmlElement(XmlWriter xmlWriter, string elementName, string elementValue)
        {
            if (null != xmlWriter)
            {
                xmlWriter.WriteStartElement(elementName);
                xmlWriter.WriteString(elementValue);
                xmlWriter.WriteEndElement();
            }
        }

        private string GetTextOfRequiredXmlChildElement(XmlElement parentElement, string childName)
        {
            // The "child::" XPath axis matches only direct children. The first match wins, and
            // InnerText joins all text nested inside it.
            XmlNode node = parentElement.SelectSingleNode("child::" + childName);
            if (null != node)
            {
                // An empty element returns "" and still counts as present, so a required field can
                // be loaded as an empty string.
                return node.InnerText;
            }

            throw new XmlException(String.Format("Required element '{0}' is missing", childName));
        }

        private string GetTextOfXmlChildElement(XmlElement parentElement, string childName)
        {
            XmlNode node = parentElement.SelectSingleNode("child::" + childName);
            if (null != node)
            {
                return node.InnerText;
            }

            // Returning "" rather than null lets the integer and boolean readers fall back to
            // their defaults.
            return "";
        }

        private int GetIntegerOfXmlChildElement(XmlElement parentElement, string childName, int defaultValue)
        {
            string text = GetTextOfXmlChildElement(parentElement, childName);
            // For example, "250" gives 250, while "", "abc" or a value beyond Int32 range gives
            // defaultValue.
            return ConvertToInt(text, defaultValue);
        }

        private bool GetBoolOfXmlChildElement(XmlElement parentElement, string childName, bool defaultValue)
        {
            string text = GetTextOfXmlChildElement(parentElement, childName);
            return ConvertToBool(text, defaultValue);
        }

        /// <summary>
        /// Refuses to replace an open stream so a nested Load or Save on the same instance cannot
        /// drop the file handle in use.
        /// </summary>
        private void CreateStream(string filename)
        {
            if (null != m_FileStream)
            {
                throw new InvalidOperationException("FileStream already initialized!");
            }
            else
            {
                // ReadWrite access serves both loading and saving. FileShare.Read lets others read
                // the file but not write it while it is open.
                m_FileStream = new FileStream(filename, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
            }
        }

        /// <summary>
        /// Safe to call repeatedly: once the field is null it does nothing. Load's finally and
        /// Dispose both rely on that.
        /// </summary>
        private void DestroyStream()
        {
            FileStream stream = m_FileStream;  // local copy

            if (null != stream)
            {
                stream.Close();
                m_FileStream = null;
            }
        }

        private void VerifyFilename(string filename)
        {
            if (String.IsNullOrEmpty(filename))
            {
                throw new ArgumentNullException("filename");
            }
            else if (!filename.EndsWith(ServerXml.FileExtension, StringComparison.InvariantCultureIgnoreCase))
            {
                throw new ArgumentException(String.Format("Filename isn't valid. Does not contain the proper extension: {0}", ServerXml.FileExtension));
            }
        }

        private void VerifyFileExists(string filename)
        {
            // Without this check, CreateStream's OpenOrCreate would silently create the missing
            // file.
            if (!File.Exists(filename))
            {
                throw new ArgumentException(String.Format("The file does not exist: {0}", filename));
            }
        }

        /// <summary>
        /// Only emptiness is checked; the characters in rootPath and name are not validated.
        /// </summary>
        private static void ValidatePathAndName(String rootPath, String name)
        {
            if (String.IsNullOrEmpty(rootPath))
                throw new ArgumentNullException("rootPath");

            if (String.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
        }

        private int ConvertToInt(string text, int defaultValue)
        {
            int value;
            // Int32.TryParse follows the current culture and rejects overflow, in which case
            // defaultValue is returned.
            return (Int32.TryParse(text, out value) ? value : defaultValue);
        }

        private bool ConvertToBool(string text, bool defaultValue)
        {
            bool value;
            // Boolean.TryParse accepts only "true" or "false" in any casing, after trimming
            // whitespace; "1", "yes" and "" return defaultValue.
            return (Boolean.TryParse(text, out value) ? value : defaultValue);
        }

        #region IDisposable Members

        private void ReleaseResources()
        {
            DestroyStream();
        }

        // Called by Dispose()
        protected virtual void Dispose(bool disposing)
        {
            // With disposing false nothing is closed, because the FileStream is a managed object
            // that handles its own cleanup.
            if (disposing)
                ReleaseResources();
        }

        public void Dispose()
        {
            Dispose(true);
            // Once resources are released there is nothing left for finalization, so the runtime
            // is told to skip it.
            GC.SuppressFinalize(this);
        }

        #endregion

    }

}

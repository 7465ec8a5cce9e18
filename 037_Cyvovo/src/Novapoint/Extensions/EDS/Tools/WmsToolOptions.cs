/*
 * Holds the WMS settings a tool edits and fetches the server's capabilities document for the
 * current URL. Setting WmsUrl normalizes it, drops the parsed Server, fetches capabilities at
 * once, and raises a change. Capabilities are downloaded to temp files and remembered per URL for
 * the life of the instance, and a Server is built from the file on demand. CrsSet derives the CRS
 * codes available for the selected layers by flattening the capabilities layer tree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using log4net;
using Cyvovo.Core.Tools;
using Cyvovo.Beldalio.Extensions.EDS.WmsCapabilitiesParser;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.EDS.WmsCapabilitiesParser;
using Cyvovo.Novapoint.Terrain.WMS;

namespace Cyvovo.Novapoint.Extensions.EDS.Tools
{
    public class WmsToolOptions : ToolOptions
    {
        #region Fields
        private string m_WmsModelGuid = String.Empty;

        private string m_CachePath = String.Empty;
        private string m_Crs = String.Empty;
        private string m_WmsLayers = String.Empty;
        private string m_WmsUrl = String.Empty;
        private QuadriModel m_Model;
        private WmsModel m_WmsModel;
        /// <summary>
        /// Parsed capabilities for the current URL; null until GetCapabilities builds it, and reset
        /// whenever the URL changes.
        /// </summary>
        private Server m_Server = null;
        private readonly HashSet<String> m_CrsSet = new HashSet<string>();
        /// <summary>
        /// Maps a URL to its downloaded temp file. Failed downloads are never stored, so the next
        /// call tries again.
        /// </summary>
        private readonly Dictionary<string, string> m_CapabilitiesUrlToFile= new Dictionary<string, string>();
       #endregion
        
        #region Methods
        public WmsToolOptions()
        {
        }

        public override void Reset()
        {
            BeginUpdate();
            WmsUrl = String.Empty;
            WmsLayers = String.Empty;
            Crs = String.Empty;
            CurrentModel = null;
            WmsModel = null;
            EndUpdate();
        }
        #endregion

        #region Properties
        public String WmsUrl
        {
            get { return m_WmsUrl; }
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    value = value.Trim();
                    if (value.EndsWith("?"))
                    {
                        value = value.Substring(0, value.Length - 1);
                    }
                }
                if (value != m_WmsUrl)
                {
                    m_WmsUrl = value;
                    if (!String.IsNullOrEmpty(m_WmsUrl) && !m_WmsUrl.StartsWith("http://") && !m_WmsUrl.StartsWith("https://"))
                    {
                        m_WmsUrl = m_WmsUrl.Insert(0, "http://");
                    }
                    m_Server = null;
                    GetCapabilities();
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// Returns null for an empty URL; otherwise builds the Server once per URL from the file
        /// that GetCapabilitiesFile returns.
        /// </summary>
        internal Capabilities GetCapabilities()
        {
            if (String.IsNullOrEmpty(m_WmsUrl))
            {
                return null;
            }
            if (m_Server == null)
            {
                m_Server = new Server(GetCapabilitiesFile());
            }
            return m_Server.Capabilities;
        }

        /// <summary>
        /// The request appends "SERVICE=WMS&amp;REQUEST=GetCapabilities" after "&amp;" when the URL
        /// already has a query and after "?" when it does not. On any exception the temp file is
        /// deleted and null is returned.
        /// </summary>
        private string GetCapabilitiesFile()
        {
            if (!m_CapabilitiesUrlToFile.ContainsKey(m_WmsUrl))
            {
                var capabilitiesFile = Path.GetTempFileName();

                var postFix = this.m_WmsUrl.Contains("?") ? "&" : "?";

                string authorization = null;
                string authStringEnd = null;
                if (m_WmsUrl.Contains("@"))
                {
                    authStringEnd = m_WmsUrl.Split('@').First().Split(new[] { "://" }, StringSplitOptions.None).Last();
                    authorization = "basic " + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(authStringEnd));
                }

                WebClient client = new WebClient();
                try
                {
                    if (authorization != null)
                    {
                        client.Headers.Add(HttpRequestHeader.Authorization, authorization);
                    }

                    string url = this.m_WmsUrl + postFix + "SERVICE=WMS&REQUEST=GetCapabilities";
                    string loggedUrl = authStringEnd != null ? url.Replace(authStringEnd + "@", string.Empty) : url;
                    m_Log.Debug(string.Format("Getting Capabilities from '{0}'...", loggedUrl));
                    client.DownloadFile(url, capabilitiesFile);
                    m_Log.Info($"Capabilities downloaded from '{loggedUrl}' and stored in file '{capabilitiesFile}'");
                    m_CapabilitiesUrlToFile[this.m_WmsUrl] = capabilitiesFile;
                }
                catch (Exception ex)
                {
                    m_Log.Error("Unable to get WMS Capabilities. Exception!!", ex);
                    File.Delete(capabilitiesFile);
                    return null;
                }
            }

            return m_CapabilitiesUrlToFile[this.m_WmsUrl];
        }

        public String WmsLayers
        {
            get { return m_WmsLayers; }
            set
            {
                if (value != m_WmsLayers)
                {
                    m_WmsLayers = value;
                    NotifyChange();
                }
            }
        }

        public String Crs
        {
            get { return m_Crs; }
            set
            {
                if (value != m_Crs)
                {
                    m_Crs = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// Recomputed on every read and can trigger a download. WmsLayers is split on commas, and
        /// the names are matched exactly as split, without trimming. Each wanted name is removed at
        /// its first match, so a name that appears twice in the tree contributes once. For example,
        /// a selected layer with Srs {A} under a parent with {B} yields {A, B}.
        /// </summary>
        public HashSet<String> CrsSet
        {
            get
            {
                var crsSet = new HashSet<string>();
                var wmsCap = GetCapabilities();
                if (wmsCap != null)
                {
                    HashSet<string> wanted = new HashSet<string>();

                    string[] layers = m_WmsLayers.Split(',');
                    foreach (string layer in layers)
                    {
                        wanted.Add(layer);
                    }

                    foreach (WmsLayer lay in GetAllLayers(wmsCap))
                    {
                        if (wanted.Contains(lay.Name))
                        {
                            wanted.Remove(lay.Name);
                            foreach (string llcrs in GetCRSForLayer(lay))
                            {
                                crsSet.Add(llcrs);
                            }
                        }
                    }
                }
                return crsSet;
            }
        }

        /// <summary>
        /// Flattens the whole layer tree below the top-level layers, collecting them in a HashSet.
        /// </summary>
        internal HashSet<WmsLayer> GetAllLayers(Capabilities cap)
        {
            HashSet<WmsLayer> list = new HashSet<WmsLayer>();
            foreach (WmsLayer layer in cap.WmsLayers)
            {
                list.Add(layer);
                foreach (WmsLayer kiddo in GetAllLayers(layer)) list.Add(kiddo);
            }
            return list;
        }

        private IEnumerable<WmsLayer> GetAllLayers(WmsLayer layer)
        {
            HashSet<WmsLayer> list = new HashSet<WmsLayer>();
            foreach (WmsLayer child in layer.WmsLayers)
            {
                list.Add(child);
                foreach (WmsLayer kiddo in GetAllLayers(child)) list.Add(kiddo);
            }
            return list;
        }

        /// <summary>
        /// Combines the layer's own Srs with its direct parent's only; codes listed further up the
        /// tree are not included.
        /// </summary>
        private HashSet<String> GetCRSForLayer(WmsLayer layer)
        {
            HashSet<string> crsSet = new HashSet<string>();
            if (layer != null)
            {
                foreach (string s in layer.Srs)
                {
                    crsSet.Add(s);
                }
                if (layer.Parent != null)
                {
                    foreach (string s in layer.Parent?.Srs)
                    {
                        crsSet.Add(s);
                    }
                }
            }

            return crsSet;
        }

        public QuadriModel CurrentModel
        {
            get { return m_Model; }
            set
            {
                if (value != m_Model)
                {
                    m_Model = value;
                    NotifyChange();
                }
            }
        }

        public WmsModel WmsModel
        {
            get { return m_WmsModel; }
            set
            {
                if (value != m_WmsModel)
                {
                    m_WmsModel = value;
                    NotifyChange();
                }
            }
        }
        #endregion

        /// <summary>
        /// One logger shared by all instances, used by GetCapabilitiesFile.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    }
}

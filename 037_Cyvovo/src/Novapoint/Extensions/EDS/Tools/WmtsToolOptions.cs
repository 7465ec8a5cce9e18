using System;
using System.Windows.Forms;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Terrain.WMTS;
using Cyvovo.Novapoint.Extensions.EDS.Properties;
using Cyvovo.Novapoint.Extensions.EDS.WmtsCapabilities;

namespace Cyvovo.Novapoint.Extensions.EDS.Tools
{
    public class WmtsToolOptions : ToolOptions
    {
        private string m_WmtsModelGuid = string.Empty;
        public string m_Format;
        private string m_Style;
        private string m_WmtsUrl;
        private QuadriModel m_Model;
        private WmtsModel m_WmtsModel;
        private string m_WmtsLayer;
        private Capabilities m_Capabilities;
        private string m_Crs;
        private string m_CachePath = string.Empty;

        public WmtsToolOptions()
        {
        }

        /// <summary>
        /// Clearing WmtsUrl also clears the style and the capabilities; format and CRS are kept.
        /// </summary>
        public override void Reset()
        {
            BeginUpdate();
            WmtsUrl = null;
            CurrentModel = null;
            WmtsModel = null;
            Layer = null;
            EndUpdate();
        }

        public QuadriModel CurrentModel
        {
            get
            {
                return m_Model;
            }
            set
            {
                if (value != m_Model)
                {
                    m_Model = value;
                    NotifyChange();
                }
            }
        }

        public WmtsModel WmtsModel
        {
            get
            {
                return m_WmtsModel;
            }
            set
            {
                if (value != m_WmtsModel)
                {
                    m_WmtsModel = value;
                    NotifyChange();
                }
            }
        }

        public string WmtsUrl
        {
            get
            {
                return m_WmtsUrl;
            }

            set
            {
                if (value != m_WmtsUrl)
                {
                    // layers are parsed later
                    m_WmtsLayer = null;
                    // Cleared so that Capabilities reloads for the new URL.
                    m_Capabilities = null;
                    m_Style = null;

                    m_WmtsUrl = value;
                    if (!string.IsNullOrEmpty(m_WmtsUrl) && !m_WmtsUrl.StartsWith("http://") && !m_WmtsUrl.StartsWith("https://"))
                    {
                        m_WmtsUrl = m_WmtsUrl.Insert(0, "http://");
                    }

                    NotifyChange();
                }
            }
        }

        public string Layer
        {
            get
            {
                return m_WmtsLayer;
            }

            set
            {
                if (value != m_WmtsLayer)
                {
                    m_WmtsLayer = value;
                    NotifyChange();
                }
            }
        }

        public string Style
        {
            get
            {
                return m_Style;
            }

            set
            {
                if (value != m_Style)
                {
                    m_Style = value;
                    NotifyChange();
                }
            }
        }

        public string Format
        {
            get
            {
                return m_Format;
            }

            set
            {
                if (value != m_Format)
                {
                    m_Format = value;
                    NotifyChange();
                }
            }
        }

        internal Capabilities Capabilities
        {
            get
            {
                // Loaded at most once per URL, and only when a URL is set; otherwise null is
                // returned.
                if (m_Capabilities == null && !string.IsNullOrEmpty(m_WmtsUrl))
                {
                    try
                    {
                        var uri = new Uri(m_WmtsUrl);
                        var wmtsClient = new WmtsClient(new Uri(m_WmtsUrl));
                        // Check Querystring and set WMTScapabilities
                        m_Capabilities = wmtsClient.Capabilities;

                        // Correct output Querystring
                        m_WmtsUrl = wmtsClient.BaseUri.ToString();

                        // The URL field is written directly, not through the setter, so the layer
                        // and style chosen for it survive the normalisation.
                        NotifyChange();
                    }
                    catch (UriFormatException)
                    {
                        MessageBoxButtons buttons = MessageBoxButtons.OK;
                        MessageBox.Show(Resources.InvalidUrl + ": " + m_WmtsUrl, Resources.Error, buttons);
                        // Going through the setter clears the URL and the capabilities, so the
                        // getter returns null; exceptions other than UriFormatException reach the
                        // caller.
                        WmtsUrl = null;
                    }
                }

                return m_Capabilities;
            }
        }

        public string CRS
        {
            get
            {
                return m_Crs;
            }
            set
            {
                if (value != m_Crs)
                {
                    m_Crs = value;
                    NotifyChange();
                }
            }
        }

        public bool IsModelDirty
        {
            get
            {
                // Compares the URL text with layer 0's ToString, so an equivalent URL written
                // differently counts as dirty, and CRS is not compared. For example, when
                // everything matches and only Style changes, the result becomes true.
                return WmtsModel == null || WmtsModel.GetLayer(0) == null || WmtsUrl != WmtsModel.GetLayer(0).ToString() || Layer != WmtsModel.SelectedLayer || Style != WmtsModel.SelectedStyle || Format != WmtsModel.SelectedFormat;
            }
        }

        public bool CancelUpdate { get; internal set; }
    }
}

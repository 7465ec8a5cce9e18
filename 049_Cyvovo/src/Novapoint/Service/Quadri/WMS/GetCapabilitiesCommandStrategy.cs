/*
 * Supplies WMS map settings for a capabilities command, read from WMS.Config.xml in the
 * application configuration directory.
 */
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using static Cyvovo.Novapoint.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.Model;
using Cyvovo.Core;
using System.Xml;
using System.IO;
using log4net;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Service.Quadri.WMS
{
    public class GetCapabilitiesCommandStrategy : ServerCommandInvokerStrategy
    {
        protected ILog m_log;

        public GetCapabilitiesCommandStrategy()
            : base()
        {
            m_log = LogManager.GetLogger(typeof(GetCapabilitiesCommandStrategy));
        }

        /// <summary>
        /// Reads the url, name and title from /wms/url, /wms/mapName and /wms/mapTitle, and each
        /// element that is missing falls back to its built-in default. If the file does not exist,
        /// none of the three ref arguments is changed, so callers keep the values they passed in.
        /// </summary>
        protected void getMapInfo(ref string url, ref string name, ref string title)
        {
            XmlDocument xmlDoc = new XmlDocument();
            DirectoryInfo setting = NovapointConfiguration.AppConfigurationDirectory;
            string fileName = Path.Combine(setting.FullName, "WMS.Config.xml");
            
            if (File.Exists(fileName))
            {
                // XmlDocument.Load throws on malformed XML, and nothing in this method catches
                // that exception.
                xmlDoc.Load(fileName);
                XmlNode wms_url = xmlDoc.SelectSingleNode("/wms/url");
                if (null != wms_url)
                    url = wms_url.InnerText;
                else
                    url = "http://localhost/dcm/wms/";
                XmlNode mapName = xmlDoc.SelectSingleNode("/wms/mapName");
                if (null != mapName)
                    name = mapName.InnerText;
                else
                    name = "DCM:WMS";
                XmlNode mapTitle = xmlDoc.SelectSingleNode("/wms/mapTitle");
                if (null != mapTitle)
                    title = mapTitle.InnerText;
                else
                    title = "First prototype of DCM:WMS";
            }
        }
    }
}

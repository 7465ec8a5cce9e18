using System;
using System.IO;
using log4net;
using QuadriBIMClientAPI.Model;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// The model server client's helpers: the name a model goes by and the server properties of its workset, kept
    /// beside the model in "&lt;model name&gt;.Server.xml".
    /// </summary>
    public class Utilities
    {
        private static readonly ILog m_Log = LogManager.GetLogger(typeof(Utilities));

        /// <summary>
        /// The model's file without its extension: the name its server file is made of ("Road.QuadriModel" gives
        /// "Road", whose server file is "Road.Server.xml"). Empty when there is no model or it has no file.
        /// </summary>
        public static string GetQuadriModelNameFromQuadriModel(QuadriModel model)
        {
            if (model == null || string.IsNullOrEmpty(model.FileName))
            {
                return string.Empty;
            }

            return Path.Combine(Path.GetDirectoryName(model.FileName) ?? string.Empty, Path.GetFileNameWithoutExtension(model.FileName));
        }

        /// <summary>
        /// The server properties of the model's workset; null when the model is no workset of a server.
        /// </summary>
        public static ServerProperties getWorksetProperties(QuadriModel model)
        {
            return getWorksetProperties(GetQuadriModelNameFromQuadriModel(model));
        }

        /// <summary>
        /// The server properties of the workset of the model of this name (see
        /// <see cref="GetQuadriModelNameFromQuadriModel"/>); null when it has no server file.
        /// </summary>
        public static ServerProperties getWorksetProperties(string quadriModelName)
        {
            return ReadServerPropertiesFromFile(quadriModelName + QuadriModel.ServerFileExtension);
        }

        /// <summary>
        /// The server properties a server file holds; null when there is no such file or it cannot be read.
        /// </summary>
        public static ServerProperties ReadServerPropertiesFromFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                return null;
            }

            ServerItemProperties item;
            try
            {
                using (var serverXml = new ServerXml())
                {
                    item = serverXml.LoadAsProperties(fileName);
                }
            }
            catch (Exception ex)
            {
                m_Log.Error("Could not read the server file " + fileName, ex);
                return null;
            }

            return new ServerProperties
            {
                ServerName = item.ServerName,
                Port = item.Port,
                QMMName = item.QMMName,
                UserName = item.UserName,
                UseSSL = item.UseSSL,
                UseSSOLogin = item.UseSSOLogin,
                ProxySetting = (QuadriBIMClientAPI.Model.ProxyState)(int)item.ProxySetting,
                ProxyName = item.ProxyName,
                ProxyPort = item.ProxyPort,
                ModelSchemaName = item.ModelSchemaName,
                ModelGuid = item.ModelGuid,
                ProjectId = item.ProjectId,
                WorksetId = item.WorksetId,
            };
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using log4net;
using QuadriBIMClientAPI.Model;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Application;
using ObjectSizeUtilities = Cyvovo.Novapoint.Forms.ObjectSizeWindow.ObjectSizeUtilities;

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

        /// <summary>
        /// The folder of the server connections (one servers XML file a server, "&lt;name&gt;.Server.xml").
        /// </summary>
        public static string ServerConnectionsFolder => Path.Combine(EnvironmentBase.UserDataPath, "Servers");

        /// <summary>
        /// A server connection file.
        /// </summary>
        public class FileProperties
        {
            public FileProperties(string fullFileName)
            {
                FullFileName = fullFileName;
            }

            /// <summary>
            /// The file's name with its extension, e.g. "Road.Server.xml".
            /// </summary>
            public string FileName => Path.GetFileName(FullFileName);

            public string FullFileName { get; private set; }
        }

        /// <summary>
        /// The server connection files, by name; none when the folder does not exist.
        /// </summary>
        public static List<FileProperties> MakeListOfServerPropertiesFiles()
        {
            if (!Directory.Exists(ServerConnectionsFolder))
            {
                return new List<FileProperties>();
            }

            return Directory.GetFiles(ServerConnectionsFolder, "*" + QuadriModel.ServerFileExtension)
                .OrderBy(file => file, StringComparer.OrdinalIgnoreCase)
                .Select(file => new FileProperties(file)).ToList();
        }

        /// <summary>
        /// The index in the list of the connection to the server the model's workset comes from (the same server,
        /// port and web application); -1 when the model has no server file or no connection names its server.
        /// </summary>
        /// <param name="quadriModelName">The model's name (see <see cref="GetQuadriModelNameFromQuadriModel"/>).</param>
        /// <param name="serverPropertiesFiles">The connections.</param>
        /// <param name="path">The connection's file; empty when none.</param>
        /// <param name="schemaName">The model schema of the workset; empty when none.</param>
        public static int FindServerPropertiesFileIdx(string quadriModelName, List<FileProperties> serverPropertiesFiles, out string path, out string schemaName)
        {
            path = string.Empty;
            schemaName = string.Empty;
            ServerProperties worksetProperties = getWorksetProperties(quadriModelName);
            if (worksetProperties == null)
            {
                return -1;
            }

            schemaName = worksetProperties.ModelSchemaName ?? string.Empty;
            for (int i = 0; i < serverPropertiesFiles.Count; i++)
            {
                ServerProperties serverProperties = ReadServerPropertiesFromFile(serverPropertiesFiles[i].FullFileName);
                if (serverProperties != null && serverProperties.Address == worksetProperties.Address)
                {
                    path = serverPropertiesFiles[i].FullFileName;
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Logs on to the server as the user signed in to the program (signed in first when not yet); false when no
        /// user is signed in afterwards or the server refuses the sign-in's token.
        /// </summary>
        /// <param name="serverProperties">The server.</param>
        /// <param name="cancelled">True when the program's sign-in ended without a user.</param>
        public static bool DoSingleSignOnLogin(ServerProperties serverProperties, out bool cancelled)
        {
            cancelled = false;
            IAccessManager accessManager = ApplicationBase.AccessManager;
            if (accessManager == null)
            {
                return false;
            }

            if (!accessManager.IsSignedIn)
            {
                accessManager.SignIn();
                if (!accessManager.IsSignedIn)
                {
                    cancelled = true;
                    return false;
                }
            }

            return ServerManagerFactory.Instance().connect(accessManager.CurrentUser.SignInName, accessManager.CurrentSession.Id_token, serverProperties);
        }
        /// <summary>
        /// Whether the server of the session has the workset's model and project; false when the model has no server
        /// file.
        /// </summary>
        public static bool CheckProjectAndModelExistence(string quadriModelName)
        {
            ServerProperties worksetProperties = getWorksetProperties(quadriModelName);
            if (worksetProperties == null)
            {
                return false;
            }

            Archive archive = ServerManagerFactory.Instance().getArchive();
            if (archive == null || !string.Equals(archive.GUID, worksetProperties.ModelGuid, StringComparison.OrdinalIgnoreCase))
            {
                m_Log.WarnFormat("The server has no model {0} (the model of {1})", worksetProperties.ModelGuid, quadriModelName);
                return false;
            }
            if (ServerManagerFactory.Instance().taskTypeGet(worksetProperties.ProjectId) == null)
            {
                m_Log.WarnFormat("The server has no project {0} (the project of {1})", worksetProperties.ProjectId, quadriModelName);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Whether a server operation on the model succeeded; a failure is told in the user log.
        /// </summary>
        public static bool CheckErrorCode(ServerOperationStatusCodeEnum status, string quadriModelName)
        {
            if (status == ServerOperationStatusCodeEnum.SUCCESS)
            {
                return true;
            }

            ApplicationBase.GetUserLogger(typeof(Utilities)).ErrorFormat("The server operation on {0} failed: {1}", Path.GetFileName(quadriModelName), status);
            return false;
        }

        /// <summary>
        /// Whether the model has changes not shared yet: new, changed or deleted objects or net elements, or new or
        /// changed task executions.
        /// </summary>
        public static bool IsLocallyChanged(QuadriModel model)
        {
            QuadriFeatureSet features = ObjectSizeUtilities.GetModifiedFeatures(model, null, CancellationToken.None);
            if (features != null && features.Count > 0)
            {
                return true;
            }
            QuadriNetElementSet netElements = ObjectSizeUtilities.GetModifiedNetElements(model, null);
            if (netElements != null && netElements.Count > 0)
            {
                return true;
            }
            return ObjectSizeUtilities.CountDeletedFeatures(model, null) > 0 ||
                   model.TaskTree.TaskIndex.All.OfType<QuadriTaskDefinition>().Any(ObjectSizeUtilities.HasNewOrModifiedTaskExecutions);
        }

        /// <summary>
        /// Whether the task type has changes not shared yet: a task definition new or changed executions, a folder such
        /// a task definition below it.
        /// </summary>
        public static bool TaskTypeHasChanges(QuadriTaskType taskType)
        {
            var definition = taskType as QuadriTaskDefinition;
            if (definition != null && ObjectSizeUtilities.HasNewOrModifiedTaskExecutions(definition))
            {
                return true;
            }
            var folder = taskType as ITaskFolder;
            bool changed = false;
            folder?.ForEachTaskDefinition(below => changed |= ObjectSizeUtilities.HasNewOrModifiedTaskExecutions(below));
            return changed;
        }

        /// <summary>
        /// What a share of <paramref name="itemsToShare"/> sends, for a window to show: a query of its features and
        /// one of its net elements in the model.
        /// </summary>
        public static List<object> GetObjectsToShare(QuadriModel model, ItemsToShare itemsToShare)
        {
            QuadriFeatureQuery features = new QuadriFeatureQuery(model.ModelId);
            features.SelectAll = false;
            features.SetFeatureInstances(itemsToShare.FeatureIDs);
            return new List<object> { features, QuadriNetElementQuery.CreateInstanceQuery(model.ModelId, itemsToShare.NetElementIDs) };
        }

        /// <summary>
        /// Whether objects or net elements the workset holds read-only (not reserved) were changed: such changes
        /// cannot be shared.
        /// </summary>
        public static bool ChangesToReadOnlyObjects(QuadriModel model)
        {
            QuadriFeatureSet features = ObjectSizeUtilities.GetModifiedFeatures(model, null, CancellationToken.None);
            for (int i = 0; features != null && i < features.Count; i++)
            {
                if (features.GetItem(i).ReadOnly)
                {
                    return true;
                }
            }
            QuadriNetElementSet netElements = ObjectSizeUtilities.GetModifiedNetElements(model, null);
            for (int i = 0; netElements != null && i < netElements.Count; i++)
            {
                if (netElements.GetItem(i).IsReadOnly)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Starts the server operation on the workset as a transaction (see TransactionControl); null when the model is
        /// no workset of a server.
        /// </summary>
        public static TransactionControl CreateTransaction(QuadriModel model, ServerOperationEnum serverOperation, bool toMemory, bool shareAll, string title, string description)
        {
            ServerProperties worksetProperties = getWorksetProperties(model);
            if (worksetProperties == null)
            {
                return null;
            }
            m_Log.InfoFormat("{0}: {1} of {2} ({3}, {4})", title, serverOperation, model.Name, shareAll ? "all" : "selected", toMemory ? "in memory" : "saved first");
            return new TransactionControl(model.FileName, serverOperation, worksetProperties);
        }

        /// <summary>
        /// Writes the workset's server properties to its server file, in place of what the file held.
        /// </summary>
        public static void SaveWorksetServerPropertiesToFile(string fileName, ServerProperties worksetProperties)
        {
            var item = new ServerItemProperties
            {
                Alias = Path.GetFileName(fileName).Replace(QuadriModel.ServerFileExtension, ""),
                ServerName = worksetProperties.ServerName,
                Port = worksetProperties.Port,
                QMMName = worksetProperties.QMMName,
                UserName = worksetProperties.UserName,
                UseSSL = worksetProperties.UseSSL,
                UseSSOLogin = worksetProperties.UseSSOLogin,
                ProxySetting = (ProxyState)(int)worksetProperties.ProxySetting,
                ProxyName = worksetProperties.ProxyName,
                ProxyPort = worksetProperties.ProxyPort,
                ModelSchemaName = worksetProperties.ModelSchemaName,
                ModelGuid = worksetProperties.ModelGuid,
                ProjectId = worksetProperties.ProjectId,
            };
            // the servers XML keeps the workset id of the file it replaces: the file is first written with the new one
            File.WriteAllText(fileName, string.Format("<Servers><Server><Alias/><ServerName/><Port/><WorksetId>{0}</WorksetId></Server></Servers>", worksetProperties.WorksetId));
            using (var serverXml = new ServerXml())
            {
                serverXml.Save(item, fileName);
            }
        }

        /// <summary>
        /// Deletes the folder with all it holds; the files that cannot be deleted (in use) are kept and added to
        /// <paramref name="undeletedFiles"/>, with the folders holding them.
        /// </summary>
        public static void DeletePathRecursiveWithCallback(string path, List<string> undeletedFiles)
        {
            foreach (string file in Directory.GetFiles(path))
            {
                try
                {
                    File.SetAttributes(file, FileAttributes.Normal);
                    File.Delete(file);
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    m_Log.Warn("Could not delete " + file, ex);
                    undeletedFiles.Add(file);
                }
            }
            foreach (string folder in Directory.GetDirectories(path))
            {
                DeletePathRecursiveWithCallback(folder, undeletedFiles);
            }
            if (!undeletedFiles.Any(file => file.StartsWith(path, StringComparison.OrdinalIgnoreCase)))
            {
                Directory.Delete(path);
            }
        }
    }
}

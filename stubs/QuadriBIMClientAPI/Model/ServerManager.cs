// Stand-in for the model server client library (QuadriBIMClientAPI): the session with a model server,
// reached over HTTP at the address of its ServerProperties (see QuadriBIMClientAPI.Server.QuadriServer).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace QuadriBIMClientAPI.Model
{
    public class ServerManager
    {
        private readonly List<string> m_logFiles = new List<string>();
        private ServerProperties m_serverProperties;
        private string m_session;
        private string m_userName;
        private readonly Stack<KeyValuePair<string, Stopwatch>> m_timing = new Stack<KeyValuePair<string, Stopwatch>>();
        private double m_progress;

        /// <summary>Raised when the server warns that its storage runs low.</summary>
        public event QuadriLowSpaceWarningDelegate QuadriLowSpaceWarning;

        /// <summary>Raised when logging on to a server needs a user name and password.</summary>
        public event CredentialsRequiredDelegate CredentialsRequired;

        /// <summary>
        /// Logs on to the server. False when the server refuses the user; a server that cannot be
        /// reached throws a ServerAccessException.
        /// </summary>
        public bool connect(string userName, string password, ServerProperties serverProperties)
        {
            string session;
            HttpStatusCode status = Send(serverProperties, null, "logon", "", userName + "\n" + password, out session);
            if (status != HttpStatusCode.OK)
            {
                return false;
            }

            m_serverProperties = serverProperties;
            m_session = session;
            m_userName = userName;
            return true;
        }

        /// <summary>True when logged on to the server these properties name.</summary>
        public bool isConnected(ServerProperties serverProperties)
        {
            return m_session != null && serverProperties != null && m_serverProperties.Address == serverProperties.Address;
        }

        public void logout()
        {
            if (m_session == null)
            {
                return;
            }

            string answer;
            try
            {
                Send(m_serverProperties, m_session, "logoff", "", "", out answer);
            }
            catch (ServerAccessException)
            {
                // a server that cannot be reached any more: the session ends here all the same
            }
            m_session = null;
            m_userName = null;
        }

        public string loggedInUser()
        {
            return m_userName;
        }

        public string loggedInUserName()
        {
            return m_userName;
        }

        public ServerProperties getSelectedServerProperties()
        {
            return m_serverProperties;
        }

        /// <summary>The access logs this session wrote, one a server.</summary>
        public List<string> getLogfileNames()
        {
            return m_logFiles.Where(File.Exists).ToList();
        }

        /// <summary>The model schemas of the server, by schema name; null when not logged on.</summary>
        public Dictionary<string, ModelSchemaInfo> getModelSchemaInfos()
        {
            string answer;
            if (m_session == null || Send(m_serverProperties, m_session, "schemas", "", "", out answer) != HttpStatusCode.OK)
            {
                return null;
            }

            return Records(answer).ToDictionary(fields => fields[0], fields => new ModelSchemaInfo(fields[1], fields[2]));
        }

        /// <summary>
        /// The change sets shared to the workset's project since the workset last received.
        /// </summary>
        public ServerOperationStatusCodeEnum getTransactionLog(string quadriModelName, ServerProperties worksetProperties, out ServerUpdates serverUpdates)
        {
            serverUpdates = new ServerUpdates();
            if (!isConnected(worksetProperties))
            {
                return ServerOperationStatusCodeEnum.NOT_CONNECTED;
            }

            string answer;
            string query = "project=" + worksetProperties.ProjectId + "&workset=" + Uri.EscapeDataString(worksetProperties.WorksetId != 0 ? worksetProperties.WorksetId.ToString(CultureInfo.InvariantCulture) : quadriModelName);
            HttpStatusCode status = Send(m_serverProperties, m_session, "receive", query, "", out answer);
            if (status == HttpStatusCode.NotFound)
            {
                return ServerOperationStatusCodeEnum.PROJECT_NOT_FOUND;
            }
            if (status != HttpStatusCode.OK)
            {
                return ServerOperationStatusCodeEnum.FAILED;
            }

            // The objects changed go into the workset's model as the engine holds it open, the feature types named as
            // its feature catalogue names them.
            nvdb.ProjectData workset = OpenWorkset(quadriModelName);
            Func<string, string> typeName = typeId =>
            {
                nvdb.FeatureTypeData type = null;
                return workset != null && workset.TypeRegistry != null && workset.TypeRegistry.FeatureTypes.TryGetValue(int.Parse(typeId, CultureInfo.InvariantCulture), out type) ? type.Name : typeId;
            };
            var changedObjects = new List<Guid>();
            var changedTasks = new List<string[]>();
            string[] blocks = answer.Split(new[] { "\n--\n" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string block in blocks)
            {
                string[] lines = block.Split('\n');
                var transaction = new Transaction(lines[0], lines[1], lines.Length > 2 ? lines[2] : "");
                foreach (string[] change in lines.Skip(3).Select(line => line.Split('\t')))
                {
                    // a task: name TAB change (TAB its folder's GUID TAB the task as the task file holds it, base64); an
                    // object: "feature" or "netelement" TAB type TAB id TAB change
                    if (change.Length == 2 || change.Length == 4 && change[0] != "feature" && change[0] != "netelement")
                    {
                        transaction.TaskTypeList.Add(new TaskTypeChange(change[0], (ChangeTypeEnum)Enum.Parse(typeof(ChangeTypeEnum), change[1])));
                        if (change.Length == 4)
                        {
                            changedTasks.Add(change);
                        }
                    }
                    else if (change[0] == "feature")
                    {
                        FeatureTypeChange featureType = transaction.FeatureTypeList.FirstOrDefault(type => type.Name == typeName(change[1]));
                        if (featureType == null)
                        {
                            featureType = new FeatureTypeChange(typeName(change[1]));
                            transaction.FeatureTypeList.Add(featureType);
                        }
                        if (change.Length > 4)
                        {
                            changedObjects.Add(new Guid(change[4]));
                        }
                        featureType.FeatureList.Add(new Feature(int.Parse(change[2], CultureInfo.InvariantCulture), (ChangeTypeEnum)Enum.Parse(typeof(ChangeTypeEnum), change[3])));
                    }
                    else
                    {
                        NetElementTypeChange netElementType = transaction.NetElementTypeList.FirstOrDefault(type => type.Name == change[1]);
                        if (netElementType == null)
                        {
                            netElementType = new NetElementTypeChange(change[1]);
                            transaction.NetElementTypeList.Add(netElementType);
                        }
                        netElementType.NetElementList.Add(new NetElement(int.Parse(change[2], CultureInfo.InvariantCulture), (ChangeTypeEnum)Enum.Parse(typeof(ChangeTypeEnum), change[3])));
                    }
                }
                serverUpdates.TransactionList.Add(transaction);
                ReportProgress(100.0 * serverUpdates.TransactionList.Count / blocks.Length);
            }
            // The tasks changed go into the workset's task tree as the engine holds it open, which is saved to its task file.
            nvdb.TaskManagerData tasks = OpenTaskTree(quadriModelName);
            if (tasks != null && changedTasks.Count > 0)
            {
                foreach (string[] change in changedTasks)
                {
                    tasks.Take(Encoding.UTF8.GetString(Convert.FromBase64String(change[3])), new Guid(change[2]));
                }
                tasks.Save(tasks.FileName);
            }
            if (workset != null && changedObjects.Count > 0)
            {
                string objects;
                if (Send(m_serverProperties, m_session, "objects", "project=" + worksetProperties.ProjectId.ToString(CultureInfo.InvariantCulture), "", out objects) != HttpStatusCode.OK)
                {
                    return ServerOperationStatusCodeEnum.FAILED;
                }
                string objectsFile = Path.GetTempFileName();
                try
                {
                    File.WriteAllText(objectsFile, objects, Encoding.UTF8);
                    TakeObjects(workset, nvdb.ProjectData.Load(objectsFile, workset.TypeRegistry), changedObjects);
                }
                finally
                {
                    File.Delete(objectsFile);
                }
            }
            return ServerOperationStatusCodeEnum.SUCCESS;
        }

        /// <summary>The model (archive) the session works in: that of the server properties' model schema.</summary>
        public Archive getArchive()
        {
            string answer;
            if (m_session == null || Send(m_serverProperties, m_session, "archive", "schema=" + Uri.EscapeDataString(m_serverProperties.ModelSchemaName ?? ""), "", out answer) != HttpStatusCode.OK)
            {
                return null;
            }
            string[] fields = answer.Split('\t');
            return new Archive(fields[0], fields[1], new CoordRefSystem(int.Parse(fields[2], CultureInfo.InvariantCulture)));
        }

        /// <summary>What the server tells of itself and of the logged on user; null when not logged on.</summary>
        public QuadriInstanceInfo getQuadriInstanceInfo()
        {
            string answer;
            if (m_session == null || Send(m_serverProperties, m_session, "instance", "", "", out answer) != HttpStatusCode.OK)
            {
                return null;
            }
            string[] fields = answer.Split('\t');
            return new QuadriInstanceInfo(fields[0], bool.Parse(fields[1]), bool.Parse(fields[2]));
        }

        /// <summary>
        /// Makes a new workset of the workset properties' project (its number goes to their WorksetId) and downloads the
        /// project's objects, in the model database's XML form, beside the workset's model ("&lt;model&gt;.Download.xml");
        /// the project's reservations go to <paramref name="lockList"/>. The server keeps its objects in the coordinate
        /// system of its model: a workset in another gets none (FAILED).
        /// </summary>
        /// <param name="quadriModelFullName">The workset's model, without its extension.</param>
        public ServerOperationStatusCodeEnum downloadQuadriModel(string quadriModelFullName, ServerProperties worksetProperties, CoordRefSystem worksetCRS, out List<LockWrapper> lockList)
        {
            lockList = new List<LockWrapper>();
            if (!isConnected(worksetProperties))
            {
                return ServerOperationStatusCodeEnum.NOT_CONNECTED;
            }
            Archive archive = getArchive();
            if (archive == null || archive.CRS.CoordSys != worksetCRS.CoordSys)
            {
                return ServerOperationStatusCodeEnum.FAILED;
            }

            string answer;
            HttpStatusCode status = Send(m_serverProperties, m_session, "download", "project=" + worksetProperties.ProjectId.ToString(CultureInfo.InvariantCulture), "", out answer);
            if (status != HttpStatusCode.OK)
            {
                return status == HttpStatusCode.NotFound ? ServerOperationStatusCodeEnum.PROJECT_NOT_FOUND : ServerOperationStatusCodeEnum.FAILED;
            }
            int end = answer.IndexOf('\n');
            worksetProperties.WorksetId = int.Parse(answer.Substring(0, end), CultureInfo.InvariantCulture);
            string objects = answer.Substring(end + 1);
            if (objects.Length > 0)
            {
                File.WriteAllText(quadriModelFullName + ".Download.xml", objects, Encoding.UTF8);
            }
            lockList = getListOfLocksIDsOnly();
            return ServerOperationStatusCodeEnum.SUCCESS;
        }

        /// <summary>
        /// The project a project address names (the server's address with the model schema, model and project, as
        /// <see cref="QuadriProjectURL"/> writes it), logged on to its server with the user name and password
        /// a listener of <see cref="CredentialsRequired"/> gives when not logged on there; null when none gives them. An address
        /// naming no project throws a UriFormatException; a server that refuses the user or has no such project a
        /// ServerAccessException.
        /// </summary>
        public ServerProject getServerProjectFromURI(string uri)
        {
            var address = new Uri(uri);
            var parameters = address.Query.TrimStart('?').Split('&').Select(p => p.Split('=')).Where(p => p.Length == 2)
                .ToDictionary(p => Uri.UnescapeDataString(p[0]), p => Uri.UnescapeDataString(p[1]));
            int projectId;
            string schema;
            if (!parameters.TryGetValue("project", out string project) || !int.TryParse(project, NumberStyles.Integer, CultureInfo.InvariantCulture, out projectId)
                || !parameters.TryGetValue("schema", out schema))
            {
                throw new UriFormatException("'" + uri + "' names no project of a model server");
            }
            parameters.TryGetValue("model", out string model);
            var serverProperties = new ServerProperties
            {
                ServerName = address.Host, Port = address.Port.ToString(CultureInfo.InvariantCulture), QMMName = address.AbsolutePath.Trim('/'),
                UseSSL = address.Scheme == Uri.UriSchemeHttps, ModelSchemaName = schema, ModelGuid = model, ProjectId = projectId,
            };

            if (!isConnected(serverProperties))
            {
                // The server logged on to is the selected one while the listeners are asked (they name it to the user);
                // each listener is asked in turn until one gives a user name.
                ServerProperties selected = m_serverProperties;
                m_serverProperties = serverProperties;
                string userName = null, password = null;
                foreach (CredentialsRequiredDelegate listener in CredentialsRequired?.GetInvocationList() ?? new Delegate[0])
                {
                    userName = m_userName;
                    listener(ref userName, ref password);
                    if (userName != null)
                    {
                        break;
                    }
                }
                if (userName == null)
                {
                    m_serverProperties = selected;
                    return null;
                }
                if (!connect(userName, password, serverProperties))
                {
                    m_serverProperties = selected;
                    throw new ServerAccessException(NvdbExceptionType.LoginFailed, "The server " + serverProperties.Address + " refused the user " + userName);
                }
            }
            m_serverProperties = serverProperties;
            ServerProject serverProject = (getProjectList() ?? new List<ServerProject>()).FirstOrDefault(candidate => candidate.Id == projectId);
            if (serverProject == null)
            {
                throw new ServerAccessException(NvdbExceptionType.Expected, "The server " + serverProperties.Address + " has no project " + projectId + " of " + schema);
            }
            return serverProject;
        }

        /// <summary>
        /// Writes the objects of the project the selection selects into the model database file; the server keeps no
        /// selection of the engine, so a selection with an engine's selection property behind it throws a
        /// ServerAccessException, and one without (every object) gets them all.
        /// </summary>
        public void getData(string fileName, ServerProject project, SelectionCriteriaAdv selection)
        {
            if (selection != null && !selection.SelectsAll)
            {
                throw new ServerAccessException(NvdbExceptionType.Expected, "The server selects a project's objects by no selection property of the engine");
            }
            string answer;
            if (m_session == null)
            {
                throw new ServerAccessException(NvdbExceptionType.LoginFailed, "Not logged on");
            }
            if (Send(m_serverProperties, m_session, "objects", "project=" + project.Id.ToString(CultureInfo.InvariantCulture), "", out answer) != HttpStatusCode.OK)
            {
                throw new ServerAccessException(NvdbExceptionType.Expected, answer);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
            File.WriteAllText(fileName, answer, Encoding.UTF8);
        }

        /// <summary>The user logged on, as a user of a project.</summary>
        public User createLoggedInUser()
        {
            return new User(m_userName);
        }

        /// <summary>Saves the task type's users (those of a project) on the server.</summary>
        public void taskTypeUpdate(TaskType taskType)
        {
            var project = taskType as ServerProject;
            string answer;
            Send(m_serverProperties, m_session, "tasktypeupdate", "project=" + taskType.Id.ToString(CultureInfo.InvariantCulture),
                project == null ? "" : string.Join("\n", project.UserList.Select(user => user.Id)), out answer);
        }

        /// <summary>The feature catalogue the session's model schema uses; null when not logged on or the server has none.</summary>
        public TypeRegistryInfoWrapper getTypeRegistryInfo()
        {
            string answer;
            if (m_session == null || Send(m_serverProperties, m_session, "typeregistry", "schema=" + Uri.EscapeDataString(m_serverProperties.ModelSchemaName ?? ""), "", out answer) != HttpStatusCode.OK)
            {
                return null;
            }
            string[] fields = answer.Split('\t');
            return new TypeRegistryInfoWrapper(int.Parse(fields[0], CultureInfo.InvariantCulture), fields[1], fields[2], fields[3],
                DateTime.Parse(fields[4], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind));
        }

        /// <summary>The reservations of the session's project (that of the server properties), with the tasks each holds.</summary>
        public List<LockWrapper> getListOfLocksIDsOnly()
        {
            string answer;
            if (m_session == null || Send(m_serverProperties, m_session, "locks", "project=" + m_serverProperties.ProjectId.ToString(CultureInfo.InvariantCulture), "", out answer) != HttpStatusCode.OK)
            {
                return new List<LockWrapper>();
            }
            return Records(answer).Select(fields =>
            {
                var lockWrapper = new LockWrapper(int.Parse(fields[0], CultureInfo.InvariantCulture), fields[1]);
                lockWrapper.FeatureTypes.AddRange(fields[2].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(task => new LockedFeatureType(int.Parse(task, CultureInfo.InvariantCulture), LockTypeEnum.Task, true)));
                return lockWrapper;
            }).ToList();
        }

        /// <summary>
        /// Reserves the tasks (by task type id) for the workset (which gets its number here when it has none: in its
        /// WorksetId), or releases them. When other worksets hold some of the tasks, nothing is reserved and their
        /// reservations (with those tasks) go to <paramref name="itemsLockedByAnotherUser"/>. The stand-in's reservations
        /// hold tasks only: the task manager, the task lock mapping and the last two flags change nothing here, and no
        /// change sets come with a reservation (<paramref name="serverUpdates"/> is empty).
        /// </summary>
        public ServerOperationStatusCodeEnum reserve(string quadriModelName, ServerProperties worksetProperties, IntPtr taskManager, bool release, List<int> taskTypeIds,
            ref ServerUpdates serverUpdates, ref List<LockWrapper> itemsLockedByAnotherUser, ref List<LockWrapper> lockWrappersWithErrors,
            Dictionary<int, List<int>> taskLockMapping, bool dependencies, bool releaseUnsharedTasks)
        {
            serverUpdates = new ServerUpdates();
            itemsLockedByAnotherUser = new List<LockWrapper>();
            lockWrappersWithErrors = new List<LockWrapper>();
            if (!isConnected(worksetProperties))
            {
                return ServerOperationStatusCodeEnum.NOT_CONNECTED;
            }

            string answer;
            HttpStatusCode status = Send(m_serverProperties, m_session, release ? "release" : "reserve",
                "project=" + worksetProperties.ProjectId.ToString(CultureInfo.InvariantCulture) + "&workset=" + worksetProperties.WorksetId.ToString(CultureInfo.InvariantCulture),
                string.Join("\n", taskTypeIds.Select(id => id.ToString(CultureInfo.InvariantCulture))), out answer);
            if (status == HttpStatusCode.Conflict)
            {
                foreach (IGrouping<string, string[]> workset in Records(answer).GroupBy(fields => fields[0]))
                {
                    var held = new LockWrapper(int.Parse(workset.Key, CultureInfo.InvariantCulture), workset.First()[1]);
                    held.FeatureTypes.AddRange(workset.Select(fields => new LockedFeatureType(int.Parse(fields[2], CultureInfo.InvariantCulture), LockTypeEnum.Task, true)));
                    itemsLockedByAnotherUser.Add(held);
                }
                return ServerOperationStatusCodeEnum.FAILED;
            }
            if (status != HttpStatusCode.OK)
            {
                return status == HttpStatusCode.NotFound ? ServerOperationStatusCodeEnum.PROJECT_NOT_FOUND : ServerOperationStatusCodeEnum.FAILED;
            }
            if (!release)
            {
                worksetProperties.WorksetId = int.Parse(answer, CultureInfo.InvariantCulture);
            }
            return ServerOperationStatusCodeEnum.SUCCESS;
        }

        /// <summary>
        /// The objects the tasks of the workset's project produced (affected) and changed (modified), by task type id, as
        /// the server holds them. The stand-in server keeps the tasks of a project, not their result objects, so the maps
        /// get nothing from it.
        /// </summary>
        public ServerOperationStatusCodeEnum downloadResultObjectsToTaskTypes(string quadriModelName, ServerProperties worksetProperties,
            ref Dictionary<int, HashSet<int>> taskTypeIdAffectedEntities, ref Dictionary<int, HashSet<int>> taskTypeIdModifiedEntities)
        {
            taskTypeIdAffectedEntities = taskTypeIdAffectedEntities ?? new Dictionary<int, HashSet<int>>();
            taskTypeIdModifiedEntities = taskTypeIdModifiedEntities ?? new Dictionary<int, HashSet<int>>();
            return isConnected(worksetProperties) ? ServerOperationStatusCodeEnum.SUCCESS : ServerOperationStatusCodeEnum.NOT_CONNECTED;
        }

        /// <summary>
        /// What sharing the tasks <paramref name="taskTypeIds"/> takes with it: those tasks with every task type below
        /// them in the workset's task tree, and the features their results hold (affected or modified).
        /// </summary>
        public unsafe ItemsToShare getShareDependencies(string quadriModelName, IntPtr taskManager, List<int> taskTypeIds,
            Dictionary<int, HashSet<int>> taskTypeIdAffectedEntities, Dictionary<int, HashSet<int>> taskTypeIdModifiedEntities)
        {
            var items = new ItemsToShare();
            var selected = new HashSet<int>(taskTypeIds);
            foreach (nvdb.TaskTypeData taskType in TaskTypes(nvdb.NativeStore.Get<nvdb.TaskManagerData>((void*)taskManager).Root))
            {
                for (nvdb.TaskTypeData above = taskType; above != null; above = above.Parent)
                {
                    if (selected.Contains(above.Id))
                    {
                        items.TaskTypeIDs.Add(taskType.Id);
                        break;
                    }
                }
            }
            foreach (int id in items.TaskTypeIDs)
            {
                foreach (Dictionary<int, HashSet<int>> entities in new[] { taskTypeIdAffectedEntities, taskTypeIdModifiedEntities })
                {
                    HashSet<int> features;
                    if (entities != null && entities.TryGetValue(id, out features))
                    {
                        items.FeatureIDs.UnionWith(features);
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// Shares the workset's tasks (all, or those <paramref name="itemsToShare"/> names) to its project as one change
        /// set with the description; the server tells which of them are new to the project and which changed, and
        /// leaves out those it holds as they are. The server keeps the workset's task type ids, so none change
        /// (<paramref name="taskTypeIdChangeDictionary"/> gets nothing); with <paramref name="logInstances"/> each task
        /// sent is written to the session's share log. A refused share throws a ServerAccessException.
        /// </summary>
        public unsafe void saveExistingQuadriModel(string quadriModelName, ServerProperties worksetProperties, IntPtr taskManager, bool storeToDisk,
            bool logInstances, string description, ItemsToShare itemsToShare, Dictionary<int, int> taskTypeIdChangeDictionary)
        {
            if (!isConnected(worksetProperties))
            {
                throw new ServerAccessException(NvdbExceptionType.ConnectionFailed, "Not logged on to the server " + worksetProperties.ServerName);
            }
            var lines = new List<string> { (description ?? "").Replace('\r', ' ').Replace('\n', ' ') };
            foreach (nvdb.TaskTypeData taskType in TaskTypes(nvdb.NativeStore.Get<nvdb.TaskManagerData>((void*)taskManager).Root))
            {
                if (taskType.Parent != null && (itemsToShare == null || itemsToShare.TaskTypeIDs.Contains(taskType.Id)))
                {
                    string state = string.Join("|", taskType.Name, taskType.Description, taskType.Tasks.Count.ToString(CultureInfo.InvariantCulture),
                        taskType.Tasks.Select(task => task.Time.Ticks).DefaultIfEmpty().Max().ToString(CultureInfo.InvariantCulture));
                    lines.Add("task\t" + taskType.Guid + "\t" + state + "\t" + taskType.Name + "\t" + taskType.Parent.Guid + "\t"
                        + Convert.ToBase64String(Encoding.UTF8.GetBytes(nvdb.TaskManagerData.Record(taskType))));
                }
            }
            if (logInstances)
            {
                string logFile = Path.Combine(Path.GetTempPath(), "ServerShare_" + Path.GetFileName(quadriModelName) + ".log");
                m_logFiles.Add(logFile);
                File.AppendAllLines(logFile, lines);
            }
            nvdb.ProjectData workset = OpenWorkset(quadriModelName);
            if (workset != null)
            {
                // The objects go with their tasks: every one of the workset's, or those of the tasks shared (their results
                // and the features the tasks made), in the model database's XML form; the deleted ones by their GUID.
                Func<nvdb.FeatureData, bool> isShared = feature => itemsToShare == null || itemsToShare.FeatureIDs.Contains(feature.Id) || feature.TaskIds.Overlaps(itemsToShare.TaskTypeIDs);
                var objects = new nvdb.ProjectData();
                foreach (nvdb.FeatureData feature in workset.Features.Values.Where(isShared))
                {
                    objects.Features.Add(feature.Id, feature);
                }
                lines.Add("objects\t" + Convert.ToBase64String(Encoding.UTF8.GetBytes(objects.Record())));
                lines.AddRange(workset.DeletedFeatures.Values.Where(isShared).Select(feature => "deleted\t" + feature.Guid));
            }

            string answer;
            HttpStatusCode status = Send(m_serverProperties, m_session, "share", "project=" + worksetProperties.ProjectId.ToString(CultureInfo.InvariantCulture)
                + "&workset=" + worksetProperties.WorksetId.ToString(CultureInfo.InvariantCulture), string.Join("\n", lines), out answer);
            if (status != HttpStatusCode.OK)
            {
                throw new ServerAccessException(NvdbExceptionType.Unknown, "The server refused the share: " + answer);
            }
        }

        /// <summary>
        /// The database of the workset's model as the engine holds it open (the model database file beside the model, by
        /// the model's name without its extension, written with either separator); null when the engine holds none.
        /// </summary>
        private static nvdb.ProjectData OpenWorkset(string quadriModelName)
        {
            Func<string, string> full = name => Path.GetFullPath(name.Replace('\\', Path.DirectorySeparatorChar));
            string fileName = full(quadriModelName + ".GDD");
            return nvdb.NativeStore.All<nvdb.ProjectData>().LastOrDefault(project => project.FileName != null
                && string.Equals(full(project.FileName), fileName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The task tree of the workset's model as the engine holds it open (its task file beside the model); null when the engine holds none.</summary>
        private static nvdb.TaskManagerData OpenTaskTree(string quadriModelName)
        {
            Func<string, string> full = name => Path.GetFullPath(name.Replace('\\', Path.DirectorySeparatorChar));
            string fileName = full(quadriModelName + ".GDTasks");
            return nvdb.NativeStore.All<nvdb.TaskManagerData>().LastOrDefault(tree => tree.FileName != null
                && string.Equals(full(tree.FileName), fileName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Takes the objects of the given GUIDs as the project holds them into the workset: a feature new to it is added,
        /// one it holds gets the project's name, dates, phase and values, and one the project no longer holds is deleted.
        /// </summary>
        private static void TakeObjects(nvdb.ProjectData workset, nvdb.ProjectData project, IEnumerable<Guid> guids)
        {
            foreach (Guid guid in guids.Distinct())
            {
                nvdb.FeatureData local = workset.Features.Values.FirstOrDefault(feature => feature.Guid == guid);
                nvdb.FeatureData shared = project.Features.Values.FirstOrDefault(feature => feature.Guid == guid);
                if (shared == null)
                {
                    if (local != null)
                    {
                        workset.Features.Remove(local.Id);
                        workset.DeletedFeatureIds.Add(local.Id);
                        workset.DeletedFeatures[local.Id] = local;
                    }
                    continue;
                }
                if (local == null)
                {
                    local = workset.CreateFeature(shared.FeatureTypeId);
                    local.Guid = guid;
                }
                local.Name = shared.Name;
                local.Phase = shared.Phase;
                local.VersionStartDate = shared.VersionStartDate;
                local.VersionEndDate = shared.VersionEndDate;
                local.Attributes.Clear();
                foreach (KeyValuePair<int, object> value in shared.Attributes)
                {
                    local.Attributes[value.Key] = value.Value;
                }
                local.GenericProperties.Clear();
                foreach (KeyValuePair<string, KeyValuePair<string, string>> property in shared.GenericProperties)
                {
                    local.GenericProperties[property.Key] = property.Value;
                }
                local.IsDirty = true;
            }
        }

        private static IEnumerable<nvdb.TaskTypeData> TaskTypes(nvdb.TaskTypeData folder)
        {
            yield return folder;
            foreach (nvdb.TaskTypeData child in folder.Children)
            {
                foreach (nvdb.TaskTypeData taskType in TaskTypes(child))
                {
                    yield return taskType;
                }
            }
        }

        /// <summary>The numbers of the reservations of the session's project.</summary>
        public List<int> getListOfLockIds()
        {
            return getListOfLocksIDsOnly().Select(lockWrapper => lockWrapper.Id).ToList();
        }

        /// <summary>Releases what the workset has reserved.</summary>
        public ServerOperationStatusCodeEnum unlockModel(string quadriModelName, ServerProperties worksetProperties)
        {
            if (!isConnected(worksetProperties))
            {
                return ServerOperationStatusCodeEnum.NOT_CONNECTED;
            }
            string answer;
            HttpStatusCode status = Send(m_serverProperties, m_session, "unlock", "project=" + worksetProperties.ProjectId.ToString(CultureInfo.InvariantCulture) +
                "&workset=" + worksetProperties.WorksetId.ToString(CultureInfo.InvariantCulture), "", out answer);
            return status == HttpStatusCode.OK ? ServerOperationStatusCodeEnum.SUCCESS
                : status == HttpStatusCode.NotFound ? ServerOperationStatusCodeEnum.PROJECT_NOT_FOUND : ServerOperationStatusCodeEnum.FAILED;
        }

        /// <summary>The projects of the session's model schema, by name; null when not logged on.</summary>
        public List<ServerProject> getProjectList()
        {
            string answer;
            if (m_session == null || Send(m_serverProperties, m_session, "projects", "schema=" + Uri.EscapeDataString(m_serverProperties.ModelSchemaName ?? ""), "", out answer) != HttpStatusCode.OK)
            {
                return null;
            }
            return Records(answer).Select(ToProject).ToList();
        }

        /// <summary>The task type of this number (a project); null when the server has none or when not logged on.</summary>
        public TaskType taskTypeGet(int id)
        {
            string answer;
            if (m_session == null || Send(m_serverProperties, m_session, "tasktype", "project=" + id.ToString(CultureInfo.InvariantCulture), "", out answer) != HttpStatusCode.OK)
            {
                return null;
            }
            return Records(answer).Select(ToProject).FirstOrDefault();
        }

        /// <summary>Starts the progress of the next operation from nothing.</summary>
        public void progressReset()
        {
            m_progress = 0;
        }

        /// <summary>Starts timing an operation of the given number of steps in the timing log.</summary>
        public void timingLogStart(string operation, int steps)
        {
            m_timing.Clear();
            timingLogSubOperationBegin(operation + " (" + steps.ToString(CultureInfo.InvariantCulture) + " steps)");
        }

        /// <summary>Starts timing a step of the running operation and reports it as the current step.</summary>
        public void timingLogSubOperationBegin(string message)
        {
            m_timing.Push(new KeyValuePair<string, Stopwatch>(message, Stopwatch.StartNew()));
            ServerCallback.Instance().SetMessage(message);
        }

        /// <summary>Writes the time the current step took to the timing log.</summary>
        public void timingLogSubOperationEnd()
        {
            if (m_timing.Count == 0)
            {
                return;
            }
            KeyValuePair<string, Stopwatch> step = m_timing.Pop();
            string logFile = Path.Combine(Path.GetTempPath(), "ServerTiming.log");
            if (!m_logFiles.Contains(logFile))
            {
                m_logFiles.Add(logFile);
            }
            File.AppendAllText(logFile, string.Format(CultureInfo.InvariantCulture, "{0:o}\t{1}{2}\t{3} ms\n", DateTime.UtcNow,
                new string(' ', 2 * m_timing.Count), step.Key, step.Value.ElapsedMilliseconds));
        }

        /// <summary>Ends the timed operation, with any steps still open.</summary>
        public void timingLogStop()
        {
            while (m_timing.Count > 0)
            {
                timingLogSubOperationEnd();
            }
        }

        private void ReportProgress(double progress)
        {
            if (progress > m_progress)
            {
                m_progress = progress;
                ServerCallback.Instance().SetProgress(progress);
            }
        }

        private static ServerProject ToProject(string[] fields)
        {
            var project = new ServerProject
            {
                Id = int.Parse(fields[0], CultureInfo.InvariantCulture), Name = fields[1], ServerGuid = fields[2], Description = fields[3], Incomplete = fields.Length < 5,
            };
            if (!project.Incomplete)
            {
                project.UserList.AddRange(fields[4].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(user => new User(user)));
            }
            return project;
        }

        private static IEnumerable<string[]> Records(string answer)
        {
            return answer.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(line => line.Split('\t'));
        }

        private HttpStatusCode Send(ServerProperties serverProperties, string session, string operation, string query, string body, out string answer)
        {
            var uri = new UriBuilder(new Uri(serverProperties.Address, operation)) { Query = query }.Uri;
            var request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = "POST";
            request.Proxy = serverProperties.ProxySetting == ProxyState.ManualProxy
                ? new WebProxy(serverProperties.ProxyName, int.Parse(serverProperties.ProxyPort, CultureInfo.InvariantCulture))
                : serverProperties.ProxySetting == ProxyState.SystemProxy ? WebRequest.DefaultWebProxy : null;
            if (session != null)
            {
                request.Headers["Session"] = session;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            HttpWebResponse response;
            try
            {
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse)
            {
                response = (HttpWebResponse)ex.Response;
            }
            catch (WebException ex)
            {
                throw new ServerAccessException(NvdbExceptionType.ConnectionFailed, "The server " + serverProperties.Address + " cannot be reached", ex);
            }

            using (response)
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                answer = reader.ReadToEnd();
            }
            WriteAccessLog(serverProperties, operation, response.StatusCode);
            return response.StatusCode;
        }

        private void WriteAccessLog(ServerProperties serverProperties, string operation, HttpStatusCode status)
        {
            string logFile = Path.Combine(Path.GetTempPath(), string.Format(CultureInfo.InvariantCulture, "ServerAccess_{0}_{1}.log", serverProperties.ServerName, serverProperties.Port));
            if (!m_logFiles.Contains(logFile))
            {
                m_logFiles.Add(logFile);
            }
            File.AppendAllText(logFile, string.Format(CultureInfo.InvariantCulture, "{0:o}\t{1}\t{2}\n", DateTime.UtcNow, operation, (int)status));
        }
    }
}

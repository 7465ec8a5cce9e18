// Stand-in for the model server. It runs on this machine (loopback) and keeps its model schemas, projects,
// worksets and change sets in memory; the client library (ServerManager) talks to it over HTTP with plain
// text: one record a line, fields split by tabs. Any user name that is not empty logs on.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace QuadriBIMClientAPI.Server
{
    /// <summary>The model server: schemas, projects and the change sets shared to each project.</summary>
    public class QuadriServer : IDisposable
    {
        private class Project
        {
            public int Id;
            public string Name;
            public string Description;
            public string Schema;
            public readonly List<string[]> ChangeSets = new List<string[]>();
            public readonly List<string> Users = new List<string>();
            // the state of each task shared to the project, by task GUID
            public readonly Dictionary<string, string> Tasks = new Dictionary<string, string>();
            // the project's objects in the model database's XML form; null for none
            public string Objects;
            // the tasks (task type ids) each workset has reserved, by workset id
            public readonly Dictionary<int, List<int>> Locks = new Dictionary<int, List<int>>();
            public readonly Dictionary<int, string> LockHolders = new Dictionary<int, string>();
        }

        private readonly object m_lock = new object();
        // model name, model (archive) GUID, the EPSG code of its coordinate system and comments, by schema name
        private readonly Dictionary<string, string[]> m_schemas = new Dictionary<string, string[]>();
        private readonly List<Project> m_projects = new List<Project>();
        private readonly Dictionary<string, string> m_sessions = new Dictionary<string, string>();
        private readonly HashSet<string> m_administrators = new HashSet<string>();
        // the feature catalogue of each schema: id, name, standard, version, date
        private readonly Dictionary<string, string[]> m_featureCatalogues = new Dictionary<string, string[]>();
        private readonly string m_guid = Guid.NewGuid().ToString();
        private int m_lastWorksetId;
        // change sets each workset has received, by workset id
        private readonly Dictionary<string, int> m_received = new Dictionary<string, int>();
        private readonly HttpListener m_listener = new HttpListener();

        /// <param name="port">The port on this machine.</param>
        /// <param name="webApplication">The path the server answers under (the servers XML's QMMName).</param>
        public QuadriServer(int port, string webApplication)
        {
            Address = new Uri(string.Format(CultureInfo.InvariantCulture, "http://127.0.0.1:{0}/{1}", port,
                string.IsNullOrEmpty(webApplication) ? "" : webApplication.Trim('/') + "/"));
            m_listener.Prefixes.Add(Address.ToString());
        }

        public Uri Address { get; private set; }

        public void Start()
        {
            m_listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "QuadriServer" }.Start();
        }

        public void Dispose()
        {
            m_listener.Close();
        }

        /// <param name="epsg">The EPSG code of the coordinate system the schema's model is kept in.</param>
        /// <param name="comments">What the server says of the schema.</param>
        public void AddSchema(string schema, string modelName, int epsg, string comments)
        {
            lock (m_lock)
            {
                m_schemas[schema] = new[] { modelName, Guid.NewGuid().ToString(), epsg.ToString(CultureInfo.InvariantCulture), comments };
            }
        }

        /// <summary>The feature catalogue (type registry) the schema's model is made with.</summary>
        public void SetFeatureCatalogue(string schema, int id, string name, string standard, string version, DateTime date)
        {
            lock (m_lock)
            {
                m_featureCatalogues[schema] = new[] { id.ToString(CultureInfo.InvariantCulture), name, standard, version, date.ToString("o", CultureInfo.InvariantCulture) };
            }
        }

        /// <summary>The user administers the server (the other users only work in its projects).</summary>
        public void AddAdministrator(string userName)
        {
            lock (m_lock)
            {
                m_administrators.Add(userName);
            }
        }

        /// <summary>The project's objects, in the model database's XML form, that a workset downloads.</summary>
        public void SetProjectObjects(int projectId, string quadriXml)
        {
            lock (m_lock)
            {
                m_projects.First(project => project.Id == projectId).Objects = quadriXml;
            }
        }

        /// <summary>A change set shared to the project by the user.</summary>
        /// <param name="changes">One a change: of a task (name TAB change) or of an object ("feature" or "netelement" TAB
        /// type TAB id TAB change), the change being Add, Update or Delete.</param>
        /// <returns>The number of change sets the project has.</returns>
        public int Share(int projectId, string user, string description, IEnumerable<string> changes)
        {
            lock (m_lock)
            {
                Project project = m_projects.First(candidate => candidate.Id == projectId);
                project.ChangeSets.Add(new[] { DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture), user, description }.Concat(changes).ToArray());
                return project.ChangeSets.Count;
            }
        }

        /// <param name="description">What the project is for.</param>
        /// <returns>The new project's id.</returns>
        public int AddProject(string schema, string name, string description)
        {
            lock (m_lock)
            {
                var project = new Project { Id = m_projects.Count + 1, Name = name, Description = description, Schema = schema };
                m_projects.Add(project);
                return project.Id;
            }
        }

        /// <summary>
        /// Takes the objects a workset shares into the project's: a feature new to the project is added (numbered by the
        /// server), one that changed replaces the project's, and one deleted is removed; each makes a change line
        /// ("feature" TAB type TAB id TAB change TAB GUID).
        /// </summary>
        private static void TakeObjects(Project project, XmlDocument shared, List<string> deleted, List<string> changes)
        {
            if (shared == null && deleted.Count == 0)
                return;
            var objects = new XmlDocument();
            objects.LoadXml(project.Objects ?? "<Project nextFeatureId=\"1\" nextNetElementId=\"1\" />");
            XmlElement root = objects.DocumentElement;
            int nextId = int.Parse(root.GetAttribute("nextFeatureId").Length > 0 ? root.GetAttribute("nextFeatureId") : "1", CultureInfo.InvariantCulture);
            foreach (XmlElement feature in shared == null ? new XmlElement[0] : shared.DocumentElement.SelectNodes("Feature").Cast<XmlElement>())
            {
                string guid = feature.GetAttribute("guid");
                var known = (XmlElement)root.SelectSingleNode("Feature[@guid='" + guid + "']");
                var taken = (XmlElement)objects.ImportNode(feature, true);
                foreach (string local in new[] { "tasks", "dirty", "saved" })
                    taken.RemoveAttribute(local);
                taken.SetAttribute("id", known != null ? known.GetAttribute("id") : (nextId++).ToString(CultureInfo.InvariantCulture));
                if (known != null && Content(known) == Content(taken))
                    continue;
                if (known != null)
                    root.ReplaceChild(taken, known);
                else
                    root.AppendChild(taken);
                changes.Add("feature\t" + taken.GetAttribute("type") + "\t" + taken.GetAttribute("id") + "\t" + (known != null ? "Update" : "Add") + "\t" + guid);
            }
            foreach (string guid in deleted)
            {
                var known = (XmlElement)root.SelectSingleNode("Feature[@guid='" + guid + "']");
                if (known == null)
                    continue;
                root.RemoveChild(known);
                changes.Add("feature\t" + known.GetAttribute("type") + "\t" + known.GetAttribute("id") + "\tDelete\t" + guid);
            }
            root.SetAttribute("nextFeatureId", nextId.ToString(CultureInfo.InvariantCulture));
            project.Objects = objects.OuterXml;
        }

        /// <summary>A feature as it compares: without the tasks that made it in a workset.</summary>
        private static string Content(XmlElement feature)
        {
            var copy = (XmlElement)feature.CloneNode(true);
            copy.RemoveAttribute("tasks");
            return copy.OuterXml;
        }

        private void Serve()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch (Exception ex) when (ex is HttpListenerException || ex is ObjectDisposedException || ex is InvalidOperationException)
                {
                    return;
                }

                try
                {
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    {
                        body = reader.ReadToEnd();
                    }
                    HttpStatusCode status;
                    string answer = Answer(context.Request, body, out status);
                    context.Response.StatusCode = (int)status;
                    byte[] bytes = Encoding.UTF8.GetBytes(answer);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        private string Answer(HttpListenerRequest request, string body, out HttpStatusCode status)
        {
            status = HttpStatusCode.OK;
            string operation = request.Url.AbsolutePath.Substring(Address.AbsolutePath.Length).Trim('/');
            lock (m_lock)
            {
                if (operation == "logon")
                {
                    string[] credentials = body.Split('\n');
                    if (credentials[0].Trim().Length == 0)
                    {
                        status = HttpStatusCode.Unauthorized;
                        return "No user name";
                    }
                    string session = Guid.NewGuid().ToString("N");
                    m_sessions[session] = credentials[0].Trim();
                    return session;
                }

                string user;
                if (!m_sessions.TryGetValue(request.Headers["Session"] ?? "", out user))
                {
                    status = HttpStatusCode.Unauthorized;
                    return "Not logged on";
                }

                switch (operation)
                {
                    case "logoff":
                        m_sessions.Remove(request.Headers["Session"]);
                        return "";
                    case "instance":
                        // about text, whether some of a workset's tasks can be shared, whether the user administers the server
                        return "Model server at " + Address + "\t" + bool.TrueString + "\t" + m_administrators.Contains(user);
                    case "schemas":
                        return string.Join("\n", m_schemas.Select(schema => schema.Key + "\t" + schema.Value[0] + "\t" + schema.Value[3]));
                    case "archive":
                        // the model of a schema: its GUID and name
                        string[] model;
                        if (!m_schemas.TryGetValue(request.QueryString["schema"] ?? "", out model))
                        {
                            status = HttpStatusCode.NotFound;
                            return "No such model schema";
                        }
                        return model[1] + "\t" + model[0] + "\t" + model[2];
                    case "projects":
                        // the projects of a schema, ordered by name: id, name, the server's GUID and description
                        return string.Join("\n", m_projects.Where(project => project.Schema == request.QueryString["schema"])
                            .OrderBy(project => project.Name, StringComparer.CurrentCultureIgnoreCase)
                            .Select(project => project.Id.ToString(CultureInfo.InvariantCulture) + "\t" + project.Name + "\t" + m_guid + "\t" + project.Description));
                    case "typeregistry":
                        string[] catalogue;
                        if (!m_featureCatalogues.TryGetValue(request.QueryString["schema"] ?? "", out catalogue))
                        {
                            status = HttpStatusCode.NotFound;
                            return "No feature catalogue";
                        }
                        return string.Join("\t", catalogue);
                }

                Project target = m_projects.FirstOrDefault(project => project.Id.ToString(CultureInfo.InvariantCulture) == request.QueryString["project"]);
                if (target == null)
                {
                    status = HttpStatusCode.NotFound;
                    return "No such project";
                }

                switch (operation)
                {
                    case "tasktype":
                        // id, name, the server's GUID, description and the project's users
                        return target.Id.ToString(CultureInfo.InvariantCulture) + "\t" + target.Name + "\t" + m_guid + "\t" + target.Description + "\t" + string.Join(",", target.Users);
                    case "tasktypeupdate":
                        // the project's users, one a line
                        target.Users.Clear();
                        target.Users.AddRange(body.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
                        return "";
                    case "download":
                        // a new workset of the project: its id, then the project's objects (as every change set so far left them)
                        m_received[target.Id + "/" + (++m_lastWorksetId).ToString(CultureInfo.InvariantCulture)] = target.ChangeSets.Count;
                        return m_lastWorksetId.ToString(CultureInfo.InvariantCulture) + "\n" + (target.Objects ?? "");
                    case "objects":
                        // the project's objects, without a workset
                        return target.Objects ?? "";
                    case "locks":
                        // one line a reservation: workset id, who holds it and its tasks
                        return string.Join("\n", target.Locks.Select(workset => workset.Key.ToString(CultureInfo.InvariantCulture) + "\t" +
                            target.LockHolders[workset.Key] + "\t" + string.Join(",", workset.Value)));
                    case "reserve":
                        // the tasks (one id a line) for the workset (a new one when 0); refused with the tasks others hold
                        // (one line a task: the holding workset, who holds it, the task)
                        int reservingWorkset = int.Parse(request.QueryString["workset"] ?? "0", CultureInfo.InvariantCulture);
                        List<int> tasks = body.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(task => int.Parse(task, CultureInfo.InvariantCulture)).ToList();
                        List<string> heldByOthers = target.Locks.Where(workset => workset.Key != reservingWorkset)
                            .SelectMany(workset => workset.Value.Intersect(tasks).Select(task => workset.Key.ToString(CultureInfo.InvariantCulture) + "\t" +
                                target.LockHolders[workset.Key] + "\t" + task.ToString(CultureInfo.InvariantCulture))).ToList();
                        if (heldByOthers.Count > 0)
                        {
                            status = HttpStatusCode.Conflict;
                            return string.Join("\n", heldByOthers);
                        }
                        if (reservingWorkset == 0)
                        {
                            reservingWorkset = ++m_lastWorksetId;
                        }
                        List<int> held;
                        if (!target.Locks.TryGetValue(reservingWorkset, out held))
                        {
                            held = target.Locks[reservingWorkset] = new List<int>();
                        }
                        held.AddRange(tasks.Except(held));
                        target.LockHolders[reservingWorkset] = user;
                        return reservingWorkset.ToString(CultureInfo.InvariantCulture);
                    case "release":
                        // the tasks (one id a line) the workset no longer holds
                        int releasingWorkset = int.Parse(request.QueryString["workset"] ?? "0", CultureInfo.InvariantCulture);
                        List<int> released;
                        if (target.Locks.TryGetValue(releasingWorkset, out released))
                        {
                            released.RemoveAll(task => body.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Contains(task.ToString(CultureInfo.InvariantCulture)));
                        }
                        return "";
                    case "unlock":
                        int unlockedWorkset = int.Parse(request.QueryString["workset"] ?? "0", CultureInfo.InvariantCulture);
                        target.Locks.Remove(unlockedWorkset);
                        target.LockHolders.Remove(unlockedWorkset);
                        return "";
                    case "share":
                        // first line: description; then one line a change: of a task (name TAB change) or of an object
                        // ("feature" or "netelement" TAB type TAB id TAB change); a workset sends each task it shares as
                        // "task" TAB GUID TAB state TAB name (TAB its folder's GUID TAB the task as the task file holds it,
                        // handed on to the worksets that receive it), taken as added when new to the project, as updated
                        // when its state changed, and left out when the project holds it as it is; the objects it shares as
                        // "objects" TAB the model database's XML form (base64), those it deleted as "deleted" TAB GUID
                        string[] lines = body.Split('\n');
                        var changes = new List<string>();
                        XmlDocument sharedObjects = null;
                        var deletedObjects = new List<string>();
                        foreach (string[] change in lines.Skip(1).Where(line => line.Length > 0).Select(line => line.Split('\t')))
                        {
                            string known;
                            if (change[0] == "objects")
                            {
                                sharedObjects = new XmlDocument();
                                sharedObjects.LoadXml(Encoding.UTF8.GetString(Convert.FromBase64String(change[1])));
                            }
                            else if (change[0] == "deleted")
                                deletedObjects.Add(change[1]);
                            else if (change[0] != "task")
                                changes.Add(string.Join("\t", change));
                            else if (!target.Tasks.TryGetValue(change[1], out known) || known != change[2])
                                changes.Add(change[3] + "\t" + (known == null ? "Add" : "Update") + (change.Length > 5 ? "\t" + change[4] + "\t" + change[5] : ""));
                            if (change[0] == "task")
                                target.Tasks[change[1]] = change[2];
                        }
                        TakeObjects(target, sharedObjects, deletedObjects, changes);
                        // a workset that had received every change set before has its own as well
                        string sharing = target.Id + "/" + request.QueryString["workset"];
                        int seen;
                        m_received.TryGetValue(sharing, out seen);
                        int count = Share(target.Id, user, lines[0], changes);
                        if (seen == count - 1)
                            m_received[sharing] = count;
                        return count.ToString(CultureInfo.InvariantCulture);
                    case "receive":
                        // the change sets this workset has not received yet: one a block, blocks split by a line "--"
                        string workset = target.Id + "/" + request.QueryString["workset"];
                        int received;
                        m_received.TryGetValue(workset, out received);
                        m_received[workset] = target.ChangeSets.Count;
                        return string.Join("\n--\n", target.ChangeSets.Skip(received).Select(changeSet => string.Join("\n", changeSet)));
                }

                status = HttpStatusCode.NotFound;
                return "Unknown operation";
            }
        }
    }
}

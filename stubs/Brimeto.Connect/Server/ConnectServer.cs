// Stand-in for the Brimeto Connect server. It runs on this machine (loopback), at the address the program's
// settings name (BrimetoConnectApiUrl), and keeps its projects (with their members and the saved views of
// their topics), folders and files in memory; the client library (BrimetoConnectClient) talks to it over HTTP with JSON. Any access token that is
// not empty is a user: the same token, the same user.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Brimeto.Connect.Client.Models;
using Newtonsoft.Json;

namespace Brimeto.Connect.Server
{
    /// <summary>The Connect server: projects, their folders and their files' versions.</summary>
    public class ConnectServer : IDisposable
    {
        private class Entry
        {
            public string ProjectId;
            public string ParentId;
            public FolderItem Item;
            public byte[] Content;
        }

        private readonly object m_lock = new object();
        private readonly List<Project> m_projects = new List<Project>();
        private readonly Dictionary<string, List<ProjectMember>> m_members = new Dictionary<string, List<ProjectMember>>();
        private readonly Dictionary<string, List<View>> m_views = new Dictionary<string, List<View>>();
        private readonly List<Entry> m_entries = new List<Entry>();
        private readonly Dictionary<string, User> m_users = new Dictionary<string, User>();
        private readonly HttpListener m_listener = new HttpListener();

        /// <param name="address">The API address on this machine, e.g. http://localhost:8095/connect/api/.</param>
        public ConnectServer(Uri address)
        {
            Address = address.AbsoluteUri.EndsWith("/") ? address : new Uri(address.AbsoluteUri + "/");
            m_listener.Prefixes.Add(Address.AbsoluteUri);
        }

        public Uri Address { get; private set; }

        public void Start()
        {
            m_listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "ConnectServer" }.Start();
        }

        public void Dispose()
        {
            m_listener.Close();
        }

        /// <returns>The new project, with its identifier and root folder.</returns>
        public Project AddProject(string name, string location)
        {
            lock (m_lock)
            {
                return NewProject(new Project { Name = name, Location = location });
            }
        }

        /// <summary>Makes a person a member of a project.</summary>
        public void AddMember(string projectId, ProjectMember member)
        {
            lock (m_lock)
            {
                m_members[projectId].Add(member);
            }
        }

        /// <summary>Saves a view (a topic's viewpoint) in a project.</summary>
        /// <returns>The view as saved, with its identifier.</returns>
        public View AddView(string projectId, string name, Camera camera)
        {
            lock (m_lock)
            {
                var view = new View { Identifier = NewId(), Name = name, Camera = camera };
                m_views[projectId].Add(view);
                return view;
            }
        }

        private Project NewProject(Project project)
        {
            project.Identifier = NewId();
            m_members[project.Identifier] = new List<ProjectMember>();
            m_views[project.Identifier] = new List<View>();
            Entry root = NewEntry(project.Identifier, null, "FOLDER", project.Name, null);
            project.RootFolderIdentifier = root.Item.Identifier;
            m_projects.Add(project);
            return project;
        }

        private Entry NewEntry(string projectId, string parentId, string type, string name, User user)
        {
            DateTimeOffset now = DateTimeOffset.Now;
            var entry = new Entry
            {
                ProjectId = projectId,
                ParentId = parentId,
                Item = new FolderItem { Type = type, Identifier = NewId(), VersionIdentifier = NewId(), Name = name, CreatedOn = now, ModifiedOn = now, ModifiedBy = user }
            };
            m_entries.Add(entry);
            return entry;
        }

        private static string NewId()
        {
            return Guid.NewGuid().ToString("N");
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
                    byte[] body;
                    using (var buffer = new MemoryStream())
                    {
                        context.Request.InputStream.CopyTo(buffer);
                        body = buffer.ToArray();
                    }
                    HttpStatusCode status = HttpStatusCode.OK;
                    byte[] answer;
                    try
                    {
                        answer = Answer(context.Request, body, ref status);
                    }
                    catch (Exception ex)
                    {
                        status = HttpStatusCode.BadRequest;
                        answer = Encoding.UTF8.GetBytes(ex.Message);
                    }
                    context.Response.StatusCode = (int)status;
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        private byte[] Answer(HttpListenerRequest request, byte[] body, ref HttpStatusCode status)
        {
            string[] path = request.Url.AbsolutePath.Substring(Address.AbsolutePath.Length).Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
            string method = request.HttpMethod;
            lock (m_lock)
            {
                string authorization = request.Headers["Authorization"] ?? "";
                string token = authorization.StartsWith("Bearer ") ? authorization.Substring(7).Trim() : "";
                if (token.Length == 0)
                {
                    status = HttpStatusCode.Unauthorized;
                    return Text("No access token");
                }
                User user;
                if (!m_users.TryGetValue(token, out user))
                {
                    user = new User { Identifier = NewId(), FirstName = "", LastName = "" };
                    m_users[token] = user;
                }

                if (path.Length == 2 && path[0] == "users" && path[1] == "me" && method == "GET")
                {
                    return Json(user);
                }
                if (path.Length == 1 && path[0] == "projects")
                {
                    if (method == "GET") return Json(m_projects);
                    if (method == "POST")
                    {
                        // The user who makes a project is its first member.
                        Project made = NewProject(JsonConvert.DeserializeObject<Project>(Encoding.UTF8.GetString(body)));
                        m_members[made.Identifier].Add(new ProjectMember { Identifier = user.Identifier, FirstName = user.FirstName, LastName = user.LastName, Role = "ADMIN" });
                        return Json(made);
                    }
                }

                Project project = path.Length >= 3 && path[0] == "projects" ? m_projects.FirstOrDefault(p => p.Identifier == path[1]) : null;
                if (project == null)
                {
                    status = HttpStatusCode.NotFound;
                    return Text("No such project");
                }
                if (path.Length == 3 && path[2] == "members" && method == "GET")
                {
                    return Json(m_members[project.Identifier]);
                }
                if (path.Length == 4 && path[2] == "views" && method == "GET")
                {
                    View view = m_views[project.Identifier].FirstOrDefault(v => v.Identifier == path[3]);
                    if (view != null) return Json(view);
                }
                List<Entry> entries = m_entries.Where(e => e.ProjectId == project.Identifier).ToList();
                string name = request.QueryString["name"];

                if (path[2] == "folders" && path.Length == 5)
                {
                    Entry folder = entries.FirstOrDefault(e => e.Item.Type == "FOLDER" && e.Item.Identifier == path[3]);
                    if (folder == null)
                    {
                        status = HttpStatusCode.NotFound;
                        return Text("No such folder");
                    }
                    if (path[4] == "items" && method == "GET")
                    {
                        return Json(entries.Where(e => e.ParentId == folder.Item.Identifier).Select(e => e.Item));
                    }
                    if (path[4] == "folders" && method == "POST" && !string.IsNullOrEmpty(name))
                    {
                        return Json(NewEntry(project.Identifier, folder.Item.Identifier, "FOLDER", name, user).Item);
                    }
                    if (path[4] == "files" && method == "POST" && !string.IsNullOrEmpty(name))
                    {
                        Entry file = entries.FirstOrDefault(e => e.ParentId == folder.Item.Identifier && e.Item.Type == "FILE" && e.Item.Name == name);
                        if (file == null)
                        {
                            file = NewEntry(project.Identifier, folder.Item.Identifier, "FILE", name, user);
                            file.Item.Revision = 1;
                        }
                        else
                        {
                            file.Item.VersionIdentifier = NewId();
                            file.Item.Revision = file.Item.Revision + 1;
                            file.Item.ModifiedOn = DateTimeOffset.Now;
                            file.Item.ModifiedBy = user;
                        }
                        file.Content = body;
                        file.Item.Size = body.Length;
                        return Json(file.Item);
                    }
                }
                if (path[2] == "folders" && path.Length == 4 && method == "DELETE")
                {
                    Entry folder = entries.FirstOrDefault(e => e.Item.Type == "FOLDER" && e.Item.VersionIdentifier == path[3] && e.ParentId != null);
                    if (folder != null)
                    {
                        Remove(folder);
                        return Text("");
                    }
                }
                if (path[2] == "files" && path.Length == 5 && path[4] == "content" && method == "GET")
                {
                    Entry file = entries.FirstOrDefault(e => e.Item.Type == "FILE" && e.Item.Identifier == path[3]);
                    if (file != null) return file.Content;
                }
                if (path[2] == "files" && path.Length == 4 && method == "DELETE")
                {
                    Entry file = entries.FirstOrDefault(e => e.Item.Type == "FILE" && e.Item.VersionIdentifier == path[3]);
                    if (file != null)
                    {
                        m_entries.Remove(file);
                        return Text("");
                    }
                }
                status = HttpStatusCode.NotFound;
                return Text("No such item");
            }
        }

        private void Remove(Entry entry)
        {
            foreach (Entry child in m_entries.Where(e => e.ParentId == entry.Item.Identifier).ToList())
            {
                Remove(child);
            }
            m_entries.Remove(entry);
        }

        private static byte[] Json(object value)
        {
            return Text(JsonConvert.SerializeObject(value));
        }

        private static byte[] Text(string text)
        {
            return Encoding.UTF8.GetBytes(text);
        }
    }
}

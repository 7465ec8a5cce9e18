// Stand-in for the Brimeto Connect client library: the members of one Connect project.
using System.Collections.Generic;
using System.Threading.Tasks;
using Brimeto.Connect.Client.Models;

namespace Brimeto.Connect.Client
{
    public class MembersClient
    {
        private readonly ConnectHttp m_Http;
        private readonly string m_Project;

        internal MembersClient(ConnectHttp http, string projectPath)
        {
            m_Http = http;
            m_Project = projectPath;
        }

        public Task<List<ProjectMember>> GetAllAsync()
        {
            return m_Http.GetAsync<List<ProjectMember>>(m_Project + "members");
        }
    }
}

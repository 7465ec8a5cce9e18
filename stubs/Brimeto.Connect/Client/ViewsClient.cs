// Stand-in for the Brimeto Connect client library: the saved views of one Connect project.
using System;
using System.Threading.Tasks;
using Brimeto.Connect.Client.Models;

namespace Brimeto.Connect.Client
{
    public class ViewsClient
    {
        private readonly ConnectHttp m_Http;
        private readonly string m_Project;

        internal ViewsClient(ConnectHttp http, string projectPath)
        {
            m_Http = http;
            m_Project = projectPath;
        }

        public Task<View> GetAsync(string viewId)
        {
            return m_Http.GetAsync<View>(m_Project + "views/" + Uri.EscapeDataString(viewId));
        }
    }
}

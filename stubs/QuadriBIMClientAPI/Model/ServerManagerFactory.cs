// Stand-in for the model server client library (QuadriBIMClientAPI): the one connection of the program.
namespace QuadriBIMClientAPI.Model
{
    public static class ServerManagerFactory
    {
        private static readonly ServerManager m_Instance = new ServerManager();

        public static ServerManager Instance()
        {
            return m_Instance;
        }
    }
}

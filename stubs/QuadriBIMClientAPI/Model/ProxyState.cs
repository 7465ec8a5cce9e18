// Stand-in for the model server client library (QuadriBIMClientAPI): how the client reaches the server.
namespace QuadriBIMClientAPI.Model
{
    /// <summary>Whether requests go through a proxy.</summary>
    public enum ProxyState
    {
        NoProxy = 0,
        SystemProxy = 1,
        ManualProxy = 2
    }
}
